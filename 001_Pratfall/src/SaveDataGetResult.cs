/// <summary>
/// Get result: Success at zero and GenericError at one.
/// </summary>
public enum SaveDataGetResult : int 
{
	Success      = 0, 
	GenericError = 1,
}
