/// <summary>
/// Game mode kinds numbered zero to three, with Invalid set apart at 99.
/// </summary>
public enum GameModeType {
	Default   = 0,
	Speedrun  = 1,
	Custom    = 2,
	Progression = 3,

	Invalid = 99,
}
