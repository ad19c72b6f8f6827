/// <summary>
/// Leaderboard view modes Top, Player, Friends and Previous, numbered zero to three.
/// </summary>
public enum LeaderboardMode
{
	Top      = 0,
	Player   = 1,
	Friends  = 2,
	Previous = 3,
}
