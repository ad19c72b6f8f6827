/// <summary>
/// Input device source, with None first and then keyboard, mouse and controller kinds, numbered
/// implicitly from zero.
/// </summary>
public enum InputSource {
	None,

	Keyboard,
	Mouse,

	Xbox,

	DualSense,
	DualShock,

	Switch,
	SteamDeck,
}
