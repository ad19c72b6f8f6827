/// <summary>
/// Connection backend None, Steam or Eos, with Offline set apart at 100.
/// </summary>
public enum NetworkConnectionBackendType
{
	None    = 0,
	Steam   = 1,
	Eos     = 2,
	Offline = 100,
}
