/*
 * Represents one lobby participant identified by a ProductUserId, together with its connection
 * status, index and timing values. Serialization writes only the user id string, and reading
 * rebuilds UserId from that string, so no other field is carried. Equality and hashing use UserId
 * alone. As a result, two instances for the same user compare equal, and == and != route through
 * the same Equals override.
 */
using Epic.OnlineServices;
using System;

public class EosNetworkLobbyMember : INetworkLobbyMember, ISerializationCallbackReceiver
{
    private string _cachedUserId;
    public ProductUserId UserId { get; set; }
    public NetworkConnectionStatus Status { get; set; }
    public byte Index { get; set; }
    public bool IsServer { get; set; }
    public bool IsLocal { get; set; }
    public double LastReceivedPacketTime { get; set; }
    public double Ping { get; set; }

    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(GetUserId());
    }

    public void Deserialize(ByteBufferReader reader)
    {
        string id = reader.ReadString();
        UserId = ProductUserId.FromString(id);
    }

    public string GetUserId()
    {
        if (string.IsNullOrEmpty(_cachedUserId))
        {
            _cachedUserId = UserId.ToString();
        }
        return _cachedUserId;
    }

    public NetworkLobbyMemberData GetNetworkLobbyMemberData()
    {
        return new NetworkLobbyMemberData()
        {
            UserId = GetUserId(),
            Index = Index,
        };
    }

    public override string ToString() => $"EosNetworkLobbyMember: {UserId}";

    public override bool Equals(object? obj)
    {
        if ((object)this == obj) return true;
        if (obj is null || obj.GetType() != GetType()) return false;

        var member = (EosNetworkLobbyMember)obj;
        // Two members with null ids compare equal.
        if (UserId is null && member.UserId is null) return true;
        if (UserId is null || member.UserId is null) return false;

        return UserId.Equals(member.UserId);
    }

    public override int GetHashCode()
    {
        // A null id hashes to 0, which agrees with Equals treating two null ids as equal.
        return UserId?.GetHashCode() ?? 0;
    }


    /// <summary>
    /// The static object.Equals handles null operands and otherwise calls the override above.
    /// </summary>
    public static bool operator ==(EosNetworkLobbyMember? left, EosNetworkLobbyMember? right) =>
        Equals(left, right);

    public static bool operator !=(EosNetworkLobbyMember? left, EosNetworkLobbyMember? right) =>
        !Equals(left, right);
}
