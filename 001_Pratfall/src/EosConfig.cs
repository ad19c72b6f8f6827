using Epic.OnlineServices.Logging;

/// <summary>
/// Configuration for Epic Online Services networking.
/// </summary>
public class EosConfig
{
    /// <summary>
    /// Credentials.
    /// </summary>
    public string ProductId { get; init; }
    /// <summary>
    /// All options are init-only, so a config can't change after it is built. Options without an
    /// initializer default to false, zero or null, e.g. ForceRelay, IsRtcEnabled and UseSteamLogin.
    /// P2P and the lobby default to on. A default 1000-byte chunk plus the reassembler's 3-byte
    /// header is 1003 bytes, which fits the 1024 default.
    /// </summary>
    public string SandboxId { get; init; }
    public string DeploymentId { get; init; }
    public string ClientId { get; init; }
    public string ClientSecret { get; init; }

    /// <summary>
    /// Logging level.
    /// </summary>
    public LogLevel LogLevel { get; init; }

    /// <summary>
    /// Forces packet relaying through Epic Online Services.
    /// </summary>
    public bool ForceRelay { get; init; }

    /// <summary>
    /// Resets the device id.
    /// </summary>
    public bool ResetDeviceId { get; init; }

    /// <summary>
    /// Enable or disable peer to peer connections.
    /// </summary>
    public bool IsP2PEnabled { get; init; } = true;

    /// <summary>
    /// Enable or disable the lobby.
    /// </summary>
    public bool IsLobbyEnabled { get; init; } = true;

    /// <summary>
    /// Enable or disable voice chat through the lobby's RTC room.
    /// </summary>
    public bool IsRtcEnabled { get; init; }

    /// <summary>
    /// Lets the game render the RTC room's received audio itself instead of the RTC output device.
    /// </summary>
    public bool RtcUseManualAudioOutput { get; init; }

    /// <summary>
    /// Maximum number of login attempts.
    /// </summary>
    public int MaxLoginAttempts { get; init; } = 3;

    /// <summary>
    /// Enable or disable steam login integration.
    /// </summary>
    public bool UseSteamLogin { get; init; }

    /// <summary>
    /// Maximum data size per packet.
    /// </summary>
    public uint MaxDataSizePerPacket { get; init; } = 1024;

    /// <summary>
    /// Packet chunk size for reassembly.
    /// </summary>
    public int PacketChunkSize { get; init; } = 1000;

    /// <summary>
    /// Maximum reassembly buffer size.
    /// </summary>
    public int BufferSize { get; init; } = 32768;

    /// <summary>
    /// Connection or socket name.
    /// </summary>
    public string SocketName { get; init; } = "TddEosSocket";

    /// <summary>
    /// Steam network identity.
    /// </summary>
    public string SteamIdentity { get; init; } = "epiconlineservices";
}
