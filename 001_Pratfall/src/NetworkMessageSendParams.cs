using System;

/// <summary>
/// One serialized message handed to a backend. A null Receiver means every member.
/// </summary>
public struct NetworkMessageSendParams
{
    public INetworkLobbyMember Receiver;
    public NetworkMessageSendOption SendOption;
    public bool AllowSendToNotConnectedConnections;
    public NetworkMessageId MessageId;
    public NetworkTrafficType TrafficType;
    public ReadOnlyMemory<byte> Data;
}
