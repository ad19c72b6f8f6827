/// <summary>
/// Int-backed NAT type ordered from Open to Strict, with NotSupported set apart at 100.
/// </summary>
public enum NetworkNatType : int
{
	Unknown      = 0,
	Open         = 1,
	Moderate     = 2,
	Strict       = 3,
	NotSupported = 100
}
