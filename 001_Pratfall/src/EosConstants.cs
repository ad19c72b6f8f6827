public static class EosConstants
{
	/// <summary>
	/// Same brown BBCode label format as SteamConstants, for EOS output.
	/// </summary>
	public const string LOG_LABEL = "[color=brown]EOS[/color]";

	/// <summary>
	/// Lobby bucket and lobby attribute keys (bucket, room code, backend and host id as EosLobbyManger names
	/// them); every client searches and reads lobbies by these names.
	/// </summary>
	public const string Bucket = "default_bucket";
	public const string RoomCodeKey = "RoomCode";
	public const string NetworkBackendKey = "NetworkBackend";
	public const string HostIdKey = "HostId";
	public const string PlatformKey = "Platform";
}
