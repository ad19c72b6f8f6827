/// <summary>
/// Three ordered foliage density levels, from Low at zero to High at two.
/// </summary>
public enum FoliageDensity
{
	Low    = 0,
	Medium = 1,
	High   = 2
}
