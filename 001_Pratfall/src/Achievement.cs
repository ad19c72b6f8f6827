/*
 * A Godot resource holding one achievement's identifiers for the Steam, PS5 and GDK platforms, but
 * its id and printed text come from the Steam identifier alone.
 */
#pragma warning disable CS0660, CS0661

using Godot;

[Tool]
[GlobalClass, ScriptPath("res://addons/landavel_shared_code/achievements/Achievement.cs")]
public partial class Achievement : Resource
{
	[Export] public string SteamAchievementId;
	[Export] public int Ps5TrophyId;
	[Export] public string GdkAchievementId;
	
	public string GetId()
	{
		return SteamAchievementId;
	}

	public override string ToString()
	{
		return $"Achievement: " + GetId();
	}
}
