/// <summary>
/// Byte-sized tag naming the voice source, Steam or NAudio; None marks data from no source.
/// </summary>
public enum NetworkVoiceSourceType : byte
{
	Steam  = 0,
	NAudio = 1,
	None   = 255
}
