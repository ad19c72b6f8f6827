using Godot;

/// <summary>
/// Resource config for Biome generation.
/// All biomes must be sorted by descending order
/// from BiomeConfigDepths using the global depth.
/// </summary>
[GlobalClass]
public partial class BiomeGenerationConfig : Resource
{
	/// <summary>
	/// Must stay in descending global depth order, because generation relies on that ordering.
	/// </summary>
	[Export]
	public BiomeDepthMapping[] BiomeConfigDepths;
	[Export]
	public float BottomDepth;
	[Export]
	public float DepthOffset;
}
