/*
 * Describes the one local member of an offline session. It reports itself as local and as server
 * at index 1, with full state already received. It uses the fixed user ID "Offline" both from
 * GetUserId and in its lobby member data. Serialize and Deserialize do nothing, so the member
 * sends no state over the wire.
 */
using System;

public class OfflineNetworkLobbyMember : INetworkLobbyMember, ISerializationCallbackReceiver
{
    public NetworkConnectionStatus Status { get; set; }
    public double LastReceivedPacketTime { get; set; }
    public double Ping { get; set; }


    public byte Index { get; set; } = 1;
    public bool IsServer { get; set; } = true;
    public bool IsLocal { get; } = true;
    public bool HasFullStateReceived { get; set; } = true;

    public void Serialize(ByteBufferWriter writer)
    {
        return;
    }

    public void Deserialize(ByteBufferReader reader)
    {
        return;
    }

    public string GetUserId()
    {
        return "Offline";
    }

    public NetworkLobbyMemberData GetNetworkLobbyMemberData()
    {
        return new NetworkLobbyMemberData()
        {
            UserId = "Offline",
            Index = Index
        };
    }

    public override string ToString()
    {
        return "OfflineNetworkLobbyMember";
    }
}
