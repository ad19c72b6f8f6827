/// <summary>
/// Three cosmetic color slots, with PlayerColor as zero default.
/// </summary>
public enum CosmeticColorSlotType
{
	PlayerColor = 0,
	NoseColor = 1,
	ShirtColor = 2,
}
