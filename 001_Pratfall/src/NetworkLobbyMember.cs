/*
 * Holds one lobby participant's identity and connection state for Steam, EOS or offline backends.
 * Each instance takes a LocalId from a static counter, which also serves as its hash code.
 * GetLobbyMemberId picks the ID string by the type of the current Network.LobbyManager, while
 * Equals and the == and != operators compare backend type and, for EOS or Native members, the
 * backend user ID.
 */
using Epic.OnlineServices;
using Steamworks;

/// <summary>
/// This is the main data class for lobby member. Members can have a different backend, controller, name, network ID (for sending messages).
/// </summary>
public class NetworkLobbyMember
{
    /// <summary>
    /// The field initializer runs on every construction, so each instance takes the next counter
    /// value: the first member gets 1, and the ushort wraps back to 0 after 65535.
    /// </summary>
    public readonly ushort LocalId = GetNextLocalId();
    private static ushort _lastMemberId;

    public SteamId SteamUserId { get; set; }
    public SteamConnectionManager SteamConnection { get; set; }

    public ProductUserId EosUserId { get; set; }
    public GamePlatformUser User { get; set; }
    public NetworkBackendType MemberType { get; set; }
    public NetworkConnectionStatus Status { get; set; }
    public byte Index { get; set; }
    public bool IsServer { get; set; }
    public bool IsLocal { get; set; }
    public double LastReceivedPacketTime { get; set; } // Set when we last got any data from this user.
    public double Ping { get; set; }

    /// <summary>
    /// This is used in place of the hash operator for lobby members in order to link them together.
    /// </summary>
    private static ushort GetNextLocalId()
    {
        _lastMemberId++;
        return _lastMemberId;
    }

    public bool IsUserEosIdNull()
    {
        return EosUserId == null;
    }
    
    /// <summary>
    /// Gets the lobby id for this member (either steam, eos, etc).
    /// </summary>
    public string GetLobbyMemberId()
    {
        // Checks run by manager type in order; an EOS manager whose member has a null EosUserId
        // falls through to the error log and returns null, while the offline manager yields an
        // empty string.
        if (Network.LobbyManager is SteamNetworkLobbyManager)
        {
            return SteamUserId.ToString();
        }
        
        if (Network.LobbyManager is EosNetworkLobbyManager && EosUserId != null)
        {
            return EosUserId.ToString();
        }

        if (Network.LobbyManager is OfflineNetworkLobbyManager)
        {
            return string.Empty;
        }

        Log.Error($"Lobby member id not found for member:\n{this}");
        return null;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj == null || obj.GetType() != GetType())
        {
            return false;
        }

        var member = (NetworkLobbyMember)obj;
        if (MemberType != member.MemberType)
        {
            return false;
        }

        // Matching backend type is already established here; two EOS members with no ID count as
        // equal, and one missing ID makes them unequal.
        if (member.MemberType == NetworkBackendType.Eos)
        {
            if (EosUserId is null && member.EosUserId is null)
            {
                return true;
            }

            if (EosUserId is null || member.EosUserId is null)
            {
                return false;
            }

            return EosUserId.Equals(member.EosUserId);
        }

        // Outside EOS, only Native members compare Steam IDs as 64-bit values; any other shared
        // backend type counts as equal.
        bool isEqualSteam = member.MemberType != NetworkBackendType.Native ||
                            (ulong)SteamUserId == (ulong)member.SteamUserId;
        return isEqualSteam;
    }

    public override int GetHashCode()
    {
        return LocalId.GetHashCode();
    }

    public static bool operator ==(NetworkLobbyMember left, NetworkLobbyMember right)
    {
        // The static object.Equals returns true for two nulls and false for one null before
        // calling the override.
        return Equals(left, right);
    }

    public static bool operator !=(NetworkLobbyMember left, NetworkLobbyMember right)
    {
        return !Equals(left, right);
    }

    public override string ToString()
    {
        return GetDebugString();
    }
    
    public string GetDebugString()
    {
        if (IsLocal)
        {
            return $"LocalId: {LocalId} EosId: {EosUserId}, " +
                $"Status: {Status}, Index: {Index}, " +
                $"IsServer: {IsServer}, " +
                $"User: {User}";
        }
        
        if (Status == NetworkConnectionStatus.Connected)
        {
            return $"LocalId: {LocalId} EosId: {EosUserId}, " +
                   $"Status: {Status}, Index: {Index}, " +
                   $"IsServer: {IsServer}, " +
                   $"User: {User}, " +
                   $"LastReceivedPacketTime: {LastReceivedPacketTime:F2}, " +
                   $"Ping: {Ping:F0} ms";
        }

        return $"LocalId: {LocalId} EosId: {EosUserId}, " +
               $"Status: {Status}, Index: {Index}, " +
               $"IsServer: {IsServer}, " +
               $"User: {User}";
    }
}
