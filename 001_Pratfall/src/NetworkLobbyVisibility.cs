/// <summary>
/// Lobby visibility Public, Private, FriendsOnly at zero to two, ordered differently from
/// LobbyVisibilityMode.
/// </summary>
public enum NetworkLobbyVisibility
{
	Public      = 0,
	Private     = 1,
	FriendsOnly = 2,
}
