/// <summary>
/// Cosmetic slot kinds; None is zero, so it is the default.
/// </summary>
public enum CosmeticSlotType
{
	None = 0,
	Hat = 1,
	Nose = 2,
	Teeth = 3,
	Ears = 4,
	Eyebrows = 5,
	Eyelids = 6,
	Eyes = 7,
	Shirt = 8,
	Pickaxe = 9,
}
