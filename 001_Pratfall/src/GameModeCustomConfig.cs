/*
 * Configures the custom game mode, whose biome config, world seed and single-biome flag come from
 * the player's custom settings held by CustomGameManager, and which always allows crowd control.
 * When a run starts, OnRunStart checks that the manager and its settings exist, then
 * GetAnalyticsPackage gathers the player count, session ids and every custom setting as integers
 * into one analytics event sent as "CustomGameStartNew". GetWorldSeed draws a fresh random seed on
 * each call unless the fixed-seed setting is on. OnRunEnd does nothing for this mode.
 */
using System;
using Godot;

[GlobalClass]
public partial class GameModeCustomConfig : GameModeBaseConfig
{
	/// <summary>
	/// Handed back unchanged by GetBiomeGenerationConfig; it is set in the editor through the
	/// Export attribute.
	/// </summary>
	[Export] public BiomeGenerationConfig BiomeGenerationConfig;
	[Export] public BiomeGenerationConfig BiomeDemoGenerationConfig;

	/// <summary>
	/// Builds the start-of-run analytics payload. Each setting is read with GetGameSettingsIntRaw,
	/// passing the setting key and an integer second argument: 2 for BiomeLength, 100 for
	/// ExplosionRadius, 0 for most toggles and items, and 0 through 16 in order for the Material
	/// entries. S307 is written as a literal 0 rather than read from a setting. Hash is assigned
	/// last, after every other field has been filled in.
	/// </summary>
	private AnalyticsCustomGameStart GetAnalyticsPackage()
	{
		// SeedString is read from CustomGameManager.Instance without its own validity check, so
		// this method relies on the caller having checked the manager first.
		var package = new AnalyticsCustomGameStart();

		package.SeedString = CustomGameManager.Instance.FixedSeedString;

		// The player count and the session ids are each filled only when their singleton is valid;
		// otherwise those fields keep whatever the new package started with.
		if (PlayerManager.Instance.IsValid())
		{
			package.PlayerNum = PlayerManager.Instance.GetAllPlayer().Count;
		}

		// GameplayId and RunId are both taken from the same GameController instance.
		if (GameController.Instance.IsValid())
		{
			package.GameplayId = GameController.Instance.SessionId_Gameplay;
		}

		if (GameController.Instance.IsValid())
		{
			package.RunId = GameController.Instance.SessionId_Run;
		}
		
		// map intValue enum back to integer they represent
		package.S1 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.BiomeLength, 2);
		package.S2 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.Reverse, 0);
		package.S3 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.LowGravity, 0);
		package.S4 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.CheckpointAtHydrant, 0);
		package.S5 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.DisableDirectRevive, 0);
		package.S6 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.DisableHydrantRevive, 0);
		package.S7 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ExplosionRadius, 100);
		package.S8 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ExplosionDamage, 100);
		package.S9 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.SingleBiome, 0);
		package.S10 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.FixedSeed, 0);
		package.S11 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.FallDamage, 2);
		package.S12 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.FallRagdoll, 1);
		package.S13 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.HighSpeedPickaxe, 0);
		package.S14 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.DiggingStrength, 100);
		package.S15 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.PackageSpawnRate, 2);
		package.S16 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.SnackBoxSpawnRate, 2);
		package.S17 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ReviveSpawnRate, 2);
		package.S18 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.InfiniteAmmo, 0);
		package.S19 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.WormSpawnFrequency, 2);
		package.S20 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.BatKickSpawnFrequency, 2);
		package.S21 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.BatBombSpawnFrequency, 2);
		package.S22 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.BatEatSpawnFrequency, 2);
		package.S23 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.HealthDrain, 0);
		package.S24 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.DisableRagdollWhenHitByItems, 0);
		package.S25 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.DisableJump, 0);
		package.S26 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.DisableGlowsticks, 0);
		package.S27 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.DisablePickaxe, 0);
		package.S28 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.UseFixedSeed, 0);
		package.S29 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.SelectedPreset, 0);
		package.S30 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.SelectedDifficulty, 2);
		package.S31 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ClodChance, 1);
		package.S101 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.HazardMine, 0);
		package.S102 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.HazardDiggingTrap, 0);
		package.S103 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.HazardBonkShroom, 0);
		package.S104 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.HazardLavaBubble, 0);
		package.S105 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.PlantCucumber, 0);
		package.S106 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.PlantWildMint, 0);
		package.S107 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.PlantSplashberry, 0);
		package.S200 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemFoodHam, 0);
		package.S201 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemFoodCannedTuna, 0);
		package.S202 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemFoodMilk, 0);
		package.S203 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemFoodFreezePop, 0);
		package.S204 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemFoodGrapeJuice, 0);
		package.S205 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemFoodDeepDishPizza, 0);
		package.S206 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemFoodSqueakers, 0);
		package.S300 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemDingus, 0);
		package.S301 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemArchBean, 0);
		package.S302 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemTrineBean, 0);
		package.S303 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemSproutPod, 0);
		package.S304 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemFoamJar, 0);
		package.S305 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemCheeseBomb, 0);
		package.S306 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemCloudBomb, 0);
		package.S307 = 0;
		package.S308 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemBomb, 0);
		package.S309 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemBeachBomb, 0);
		package.S310 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemBoomStick, 0);
		package.S311 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemTimeBomb, 0);
		package.S312 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemPopFrog, 0);
		package.S313 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemLongRangeWarp, 0);
		package.S314 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemExtractor, 0);
		package.S315 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemMegaphone, 0);
		package.S316 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemFlareGun, 0);
		package.S317 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemDrillLauncher, 0);
		package.S318 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemFoamCannon, 0);
		package.S319 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemBeamBlaster, 0);
		package.S320 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemZiplineLauncher, 0);
		package.S321 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemThumper, 0);
		package.S322 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.ItemBatHorn, 0);
		package.S400 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.MaterialStone, 0);
		package.S401 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.MaterialCrystals, 1);
		package.S402 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.MaterialRockHard, 2);
		package.S403 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.MaterialRockSoft, 3);
		package.S404 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.MaterialIce, 4);
		package.S405 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.MaterialFoam, 5);
		package.S406 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.MaterialRubber, 6);
		package.S407 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.MaterialBridge, 7);
		package.S408 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.MaterialLava, 8);
		package.S409 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.MaterialObsidian, 9);
		package.S410 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.MaterialTasty, 10);
		package.S411 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.MaterialExplosive, 11);
		package.S412 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.MaterialSnow, 12);
		package.S413 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.MaterialClouds, 13);
		package.S414 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.MaterialCarpet, 14);
		package.S415 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.MaterialIceHard, 15);
		package.S416 = CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.MaterialRockAsh, 16);
		package.Hash = package.GetHash();
		return package;
	}

	#region Implementation

    /// <summary>
    /// Sends the event once per call, and nothing at all when the manager is invalid or has no
    /// Settings; this guard also keeps GetAnalyticsPackage from reading FixedSeedString off a
    /// missing manager.
    /// </summary>
    public override void OnRunStart()
    {
		if (CustomGameManager.Instance.IsValid() == true && CustomGameManager.Instance.Settings != null)
		{
			Analytics.Track<AnalyticsCustomGameStart>("CustomGameStartNew", GetAnalyticsPackage(), false);
		}
    }

    /// <summary>
    /// Custom runs need no end-of-run handling, so success is ignored here.
    /// </summary>
    public override void OnRunEnd(bool success) { }

    /// <summary>
    /// Draws an inclusive random int in [-10000, 10000] first, then replaces it with the FixedSeed
    /// setting only when UseFixedSeed is true, passing the random draw as FixedSeed's second
    /// argument. Example: with a draw of 4217, UseFixedSeed on and FixedSeed 55, the result is 55;
    /// with UseFixedSeed off it stays 4217. The draw happens even when the fixed seed wins, so it
    /// still advances Godot's global random generator.
    /// </summary>
    public override int GetWorldSeed()
    {
	    var seed = GD.RandRange(-10000, 10000);
	    var useFixedSeed = CustomGameManager.GetGameSettings(CustomGameSettings.UseFixedSeed, false);
	    if (useFixedSeed)
	    {
		    seed = CustomGameManager.GetGameSettings(CustomGameSettings.FixedSeed, seed);
	    }

	    return seed;
	}

    public override BiomeGenerationConfig GetBiomeGenerationConfig() => BiomeGenerationConfig;

    /// <summary>
    /// Crowd control is allowed in every custom run, whatever the settings say.
    /// </summary>
    public override bool GetAllowCrowdControl() => true;

    /// <summary>
    /// Any SingleBiome value other than AllBiomes makes this a single-biome run; AllBiomes is also
    /// the second argument of the read, and that value gives false.
    /// </summary>
    public override bool GetIsSingleBiomeRun()
    {
	    var singleBiome = CustomGameManager.GetGameSettings(CustomGameSettings.SingleBiome, CustomGameSettingsSingleBiome.AllBiomes);
	    return singleBiome != CustomGameSettingsSingleBiome.AllBiomes;
    }

    /// <summary>
    /// This is the text the base GetLocalizedName returns when Name is not valid.
    /// </summary>
    public override string ToString() { return "Custom"; }

    #endregion
}
