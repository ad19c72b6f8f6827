using Godot;

/// <summary>
/// Describes one stat: the id the savegame stores it under, the texts and icon the UI shows and
/// the platform achievement it unlocks. What a stat counts and when it unlocks is set by the
/// StatsRuntimeBehavior that names this config.
/// </summary>
[GlobalClass, Tool]
public partial class StatsConfig : Resource, IPersistentId
{
	[Export] public string PersistentId { get; set; }
	[Export] public string Name;
	[Export] public string Description;
	[Export] public Texture2D Icon;
	[Export] public Achievement Achievement;
	[Export] public bool ShowProgressbarIfAvailable;
	[Export] public bool ShowToastOnUnlock;
}
