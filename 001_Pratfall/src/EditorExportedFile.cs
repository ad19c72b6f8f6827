/// <summary>
/// Pairs a file path with its size as a 64-bit long.
/// </summary>
public struct EditorExportedFile
{
	public string Path;
	public long   Size;
}
