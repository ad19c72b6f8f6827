/// <summary>
/// Lists the reasons voice may be muted, keeping system and local block lists separate.
/// </summary>
public enum NetworkVoiceMuteReason
{
    PushToTalk,
    User,
    SystemBlockList,
    LocalBlockList,
}
