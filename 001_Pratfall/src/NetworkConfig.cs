/// <summary>
/// Values are init-only, so a config is fixed once passed to Network.SetupConfig.
/// </summary>
public class NetworkConfig
{
	public bool CheckHandshakeTimeout { get; init; }
	
	/// <summary>
	/// Milliseconds; 30000 is thirty seconds.
	/// </summary>
	public ulong HandshakeTimeout { get; init; } = 30000;
	public ulong NetworkIdBlockTimeInMs { get; init; } = 30000;
	/// <summary>
	/// Seconds between checks, unlike the millisecond timeouts above.
	/// </summary>
	public double NetworkIdBlockCheckInterval { get; init; } = 5.0;
	public ulong MaxNetVarCacheAgeInMs { get; init; } = 10000;
	public bool RemoveOutdatedNetVarsFromCache { get; init; } = true;

	// This config is for steam only
	public uint MaxLobbyMembers { get; init; }
	// This config is for epic only
	public bool EnableRoomCodes { get; init; }
	public bool EnableFrameSessionId { get; init; }
	public bool TrackBandwidth { get; init; } = true;
	
	// Whether the managed peer connection (WebRTC Direct) is used or
	// the platform specific voice manager (eg. steam voice manager) is used instead
	public bool EnableDirectVoiceConnection { get; init; }
}
