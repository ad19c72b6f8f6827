using Godot;

/// <summary>
/// Icons of the game platforms, set in the inspector, e.g. for the rows of the blocked-players list.
/// </summary>
[GlobalClass]
public partial class PlatformIconManager : Node {
	/// <summary>
	/// The last node to become ready replaces Instance.
	/// </summary>
	public static PlatformIconManager Instance;

	[ExportGroup("Mappings")]
	[Export]
	public Godot.Collections.Dictionary<GamePlatformType, Texture2D> PlatformIcons = new();

	public override void _Ready() {
		Instance = this;
	}

	/// <summary>
	/// Null for a platform without an icon.
	/// </summary>
	public Texture2D GetIconForPlatform(GamePlatformType platformType) {
		return PlatformIcons.TryGetValue(platformType, out Texture2D icon) ? icon : null;
	}
}
