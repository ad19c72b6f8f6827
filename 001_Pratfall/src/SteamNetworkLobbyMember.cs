/*
 * Describes one lobby member identified by its Steam id, holding its connection, status, index and
 * ping. Only the Steam id is serialized, as a raw 64-bit value. Equality and hashing use that id
 * alone, so two instances for the same user compare equal.
 */
using Steamworks;

public class SteamNetworkLobbyMember : INetworkLobbyMember, ISerializationCallbackReceiver {
    public SteamId UserId { get; set; }
    public SteamConnectionManager Connection { get; set; }
    public NetworkConnectionStatus Status { get; set; }
    public byte Index { get; set; }
    public bool IsServer { get; set; }
    public bool IsLocal { get; set; }
    public double LastReceivedPacketTime { get; set; }
    public double Ping { get; set; }
    
    /// <summary>
    /// Set on the first GetUserId call and kept after that, even if UserId is changed later.
    /// </summary>
    private string _cachedUserId;

    #region Serialization

    public void Serialize(ByteBufferWriter writer) {
        writer.Write(UserId.Value);
    }

    public void Deserialize(ByteBufferReader reader) {
        UserId = reader.ReadUInt64();
    }

    #endregion
    
    public string GetUserId() {
        if (string.IsNullOrEmpty(_cachedUserId)) {
            _cachedUserId = UserId.ToString();
        }
        return _cachedUserId;
    }
    
    public NetworkLobbyMemberData GetNetworkLobbyMemberData() {
        return new NetworkLobbyMemberData {
            UserId = GetUserId(),
            Index = Index
        };
    }
    
    public override string ToString() {
        return $"SteamNetworkLobbyMember: {UserId}";
    }

    public override bool Equals(object obj) {
        if (ReferenceEquals(this, obj)) return true;
        // Compares exact runtime types, so an instance of a derived type never equals a base
        // instance.
        if (obj is null || obj.GetType() != GetType()) return false;
        SteamNetworkLobbyMember other = (SteamNetworkLobbyMember)obj;
        return UserId == other.UserId;
    }

    public override int GetHashCode() {
        return UserId.Value.GetHashCode();
    }

    /// <summary>
    /// Routes through static object.Equals, so two nulls compare equal and a single null compares
    /// unequal without throwing.
    /// </summary>
    public static bool operator ==(SteamNetworkLobbyMember left, SteamNetworkLobbyMember right) => Equals(left, right);
    public static bool operator !=(SteamNetworkLobbyMember left, SteamNetworkLobbyMember right) => !Equals(left, right);
}
