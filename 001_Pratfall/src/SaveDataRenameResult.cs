/// <summary>
/// Rename result: Success at zero and GenericError at one.
/// </summary>
public enum SaveDataRenameResult : int
{
	Success      = 0,
	GenericError = 1
}
