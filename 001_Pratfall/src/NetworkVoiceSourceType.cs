/// <summary>
/// Byte-sized tag naming the voice source, Steam or NAudio.
/// </summary>
public enum NetworkVoiceSourceType : byte
{
	Steam  = 0,
	NAudio = 1
}
