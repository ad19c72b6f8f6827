/*
 * Sets up a single-biome mode with crowd control off, where seed and biome both come from
 * Helper.GetCalendarWeekAndYear, and runs start and end through SpeedrunManager.
 */
using Godot;

[GlobalClass]
public partial class GameModeSpeedrunConfig : GameModeBaseConfig {

	[Export]
	public BiomeGenerationConfig[] BiomeGenerationConfigs;

	public override void OnRunStart() {
		SpeedrunManager.Instance.StartRun();
	}

	public override void OnRunEnd(bool success) {
		if (success) {
			// The win event is sent only on success, and before EndRun is called.
			GameEventBus.Instance.SendEvent<GameEvent>(GameplayTags.Challenge_Win, new GameEvent());
		}
		SpeedrunManager.Instance.EndRun(success, null);
	}

	public override int GetWorldSeed() {
		int week = Helper.GetCalendarWeekAndYear();
		// For example, a returned value of 10 gives seed 676.
		return 666 + week;
	}

	public override BiomeGenerationConfig GetBiomeGenerationConfig() {
		int i = Helper.GetCalendarWeekAndYear() - 2;
		// For example, a value of 10 with three configs gives index 8 % 3 = 2.
		return BiomeGenerationConfigs[i % BiomeGenerationConfigs.Length];
	}

	public override bool GetAllowCrowdControl() {
		return false;
	}

	public override bool GetIsSingleBiomeRun() {
		return true;
	}

	public override string ToString() {
		return "Speedrun";
	}

}
