public struct GameConfig
{
	/// <summary>
	/// The game name always comes from the Godot project name, so it cannot be set through an
	/// initializer.
	/// </summary>
	public GameConfig()
	{
		GameName = GodotHelper.ProjectName;
	}

	public string GameName { get; }

	/// <summary>
	/// Determines if the game should generally allow users to specify the language they are playing the game in.
	/// </summary>
	public bool AllowUserLocalization { get; init; }

	/// <summary>
	/// Determines if the auto crash report tool should be launched on game crash.
	/// </summary>
	public bool LaunchCrashReporter { get; init; }

	/// <summary>
	/// Steam settings are kept in their own struct.
	/// </summary>
	public SteamConfig Steam { get; init; }

	public override string ToString()
	{
		return $"GameConfig - Game Name: {GameName}";
	}
}
