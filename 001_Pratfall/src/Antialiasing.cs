/// <summary>
/// Antialiasing modes; None is zero, so default-initialized values select it.
/// </summary>
public enum Antialiasing
{
	None = 0,
	Fxaa = 1,
	Taa = 2,
	Msaa2X = 3,
	Msaa4X = 4,
	Msaa8X = 5,
	Snaa = 6,
}
