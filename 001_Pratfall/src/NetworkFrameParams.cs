/// <summary>
/// Carries a single unsigned frame count.
/// </summary>
public struct NetworkFrameParams
{
	public uint FrameCount;
}
