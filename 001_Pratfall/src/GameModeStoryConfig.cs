/*
 * Configures story mode just like the progression mode: random seed, one exported biome config,
 * crowd control on, runs over several biomes, and start and end hooks that do nothing.
 */
using Godot;

[GlobalClass]
public partial class GameModeStoryConfig : GameModeBaseConfig {

	[Export]
	public BiomeGenerationConfig BiomeGenerationConfig;
	[Export]
	public BiomeGenerationConfig BiomeDemoGenerationConfig;

	public override void OnRunStart() {
		return;
	}

	public override void OnRunEnd(bool success) {
		return;
	}

	public override int GetWorldSeed() {
		// Returns an integer from -10000 to 10000, both ends included.
		return GD.RandRange(-10000, 10000);
	}
	public override BiomeGenerationConfig GetBiomeGenerationConfig() {
		return BiomeGenerationConfig;
	}

	public override bool GetAllowCrowdControl() {
		return true;
	}

	public override bool GetIsSingleBiomeRun() {
		return false;
	}

	public override string ToString() {
		return "Story";
	}

}
