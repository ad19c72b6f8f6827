using Godot;

/// <summary>
/// Holds an biome file and associated depths.
/// Depth 0 represents biome with depth range -15 to 15.
/// Depth 1 represents biome with depth range -45 to -15.
/// Depth 2 represents biome with depth range -75 to -45.
/// and so on.
/// By default, the depth maps the same with SurfaceHeight and DeepestHeight,
/// and max depth value is infinity.
/// </summary>
[GlobalClass]
public partial class BiomeDepthMapping : Resource
{
	/// <summary>
	/// Index of the depth band, not a world depth; the band width comes from the summary above, for
	/// example depth 2 spans -75 to -45.
	/// </summary>
	[Export]
	public int Depth;
	[Export]
	public BiomeConfig Biome;
	[Export]
	public bool IsMarkedAsBiome = true;
	[Export]
	public bool ScaleWithCustomGame = true;
	[Export]
	public bool CountInTotalDepth = true;
	[Export]
	public bool DisableInInfiniteMode = false;

	// Calculated at runtime when initializing BiomeHandler.
	public int MinWorldDepth, MaxWorldDepth;
	// A modified version of the depth based from game custom mining amount.
	public int ModifiedDepth;
}
