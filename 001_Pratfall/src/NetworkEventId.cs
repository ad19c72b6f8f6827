/// <summary>
/// Event ids the network layer itself handles; game events use their own ids from Constants.
/// </summary>
public enum NetworkEventId : ushort
{
    DestroyComponent = NetworkConstants.NETWORK_COMPONENT_DESTROYED_EVENT_ID,
}
