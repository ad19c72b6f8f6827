/// <summary>
/// The owner's answer to a ChangeAuthorityNetworkMessage.
/// </summary>
public struct ChangeAuthorityResponseNetworkMessage : INetworkMessage
{
    /// <summary>
    /// Only the NetworkId ties this answer to its request; it carries no owner index.
    /// </summary>
    public NetworkId NetworkId;
    /// <summary>
    /// True when the owner agreed to hand authority over.
    /// </summary>
    public bool IsApproved;

    public NetworkMessageId GetMessageId() => NetworkMessageId.ChangeAuthorityResponse;
    public NetworkTrafficType GetTrafficType() => NetworkTrafficType.GameData;
    public bool AllowSendToNotConnectedConnections() => false;
    public bool SendDirectlyToClient() => false;

    /// <summary>
    /// Written as NetworkId, then the bool, and Deserialize must read them in the same order.
    /// </summary>
    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(NetworkId);
        writer.Write(IsApproved);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        NetworkId = reader.ReadNetworkId();
        IsApproved = reader.ReadBoolean();
    }

    public string GetDebugString() => $"ChangeAuthorityResponseNetworkMessage, NetworkId: {NetworkId}, IsApproved: {IsApproved}";
}
