/// <summary>
/// Asks the current owner of a network component to hand authority to OwnerIndex.
/// </summary>
public struct ChangeAuthorityNetworkMessage : INetworkMessage
{
    public NetworkId NetworkId;
    /// <summary>
    /// One byte on the wire, so owner indices range from 0 to 255.
    /// </summary>
    public byte OwnerIndex;

    public NetworkMessageId GetMessageId() => NetworkMessageId.ChangeAuthority;
    public NetworkTrafficType GetTrafficType() => NetworkTrafficType.GameData;
    public bool AllowSendToNotConnectedConnections() => false;
    public bool SendDirectlyToClient() => false;

    /// <summary>
    /// Fields go out as NetworkId, then OwnerIndex as a single byte, and Deserialize reads them
    /// back in that order, so a new field has to be added at the same place in both.
    /// </summary>
    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(NetworkId);
        writer.Write(OwnerIndex);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        NetworkId = reader.ReadNetworkId();
        OwnerIndex = reader.ReadByte();
    }

    public string GetDebugString() => $"ChangeAuthorityNetworkMessage, NetworkId: {NetworkId}, OwnerIndex: {OwnerIndex}";
}
