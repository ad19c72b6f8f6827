/// <summary>
/// Lists three voice activation modes, including push-to-talk and push-to-mute.
/// </summary>
public enum NetworkVoiceActivationMode
{
    Open,
    PushToTalk,
    PushToMute,
}
