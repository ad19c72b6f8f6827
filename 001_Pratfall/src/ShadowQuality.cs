/// <summary>
/// Six ordered shadow quality levels, from VeryLow at zero to Ultra at five.
/// </summary>
public enum ShadowQuality : int
{
	VeryLow  = 0,
	Low      = 1,
	Medium   = 2,
	High     = 3,
	VeryHigh = 4,
	Ultra    = 5
}
