/*
 * Describes one preset setting as a Godot resource, pairing an exported setting identifier with an
 * integer value, and declares a nested enum that numbers the settings in grouped ranges.
 */
using Godot;

[GlobalClass]
public partial class CustomGamePresetEntry : Resource
{
    /// <summary>
    /// The global:: prefix resolves this to a top-level CustomGameSettings type, not to the enum
    /// nested below.
    /// </summary>
    [Export] public global::CustomGameSettings Setting;
    [Export] public int Value;

    /// <summary>
    /// Members are numbered in blocks: general options run from 0 to 31, hazards and plants from
    /// 101, foods from 200, items from 300 and materials from 400.
    /// </summary>
    public enum CustomGameSettings
    {
        None,
        BiomeLength,
        Reverse,
        LowGravity,
        CheckpointAtHydrant,
        DisableDirectRevive,
        DisableHydrantRevive,
        ExplosionRadius,
        ExplosionDamage,
        SingleBiome,
        FixedSeed,
        FallDamage,
        FallRagdoll,
        HighSpeedPickaxe,
        DiggingStrength,
        PackageSpawnRate,
        SnackBoxSpawnRate,
        ReviveSpawnRate,

        InfiniteAmmo,
        WormSpawnFrequency,
        BatKickSpawnFrequency,
        BatBombSpawnFrequency,
        BatEatSpawnFrequency,

        HealthDrain,
        DisableRagdollWhenHitByItems,
        DisableJump,
        DisableGlowsticks,
        DisablePickaxe,

        UseFixedSeed,
        SelectedPreset,
        SelectedDifficulty,
        ClodChance,

        /// <summary>
        /// Godot saves exported enums as integers, so inserting or reordering members within a
        /// block renumbers every later member and changes what saved resources mean.
        /// </summary>
        HazardMine = 101,
        HazardDiggingTrap,
        HazardBonkShroom,
        HazardLavaBubble,
        PlantCucumber,
        PlantWildMint,
        PlantSplashberry,
        ItemFoodHam = 200,
        ItemFoodCannedTuna,
        ItemFoodMilk,
        ItemFoodFreezePop,
        ItemFoodGrapeJuice,
        ItemFoodDeepDishPizza,
        ItemFoodSqueakers,
        ItemDingus = 300,
        ItemArchBean,
        ItemTrineBean,
        ItemSproutPod,
        ItemFoamJar,
        ItemCheeseBomb,
        ItemCloudBomb,
        /// <summary>
        /// Setting this to 308 leaves 307 without a member, because ItemCloudBomb ends at 306.
        /// </summary>
        ItemBomb = 308,
        ItemBeachBomb,
        ItemBoomStick,
        ItemTimeBomb,
        ItemPopFrog,
        ItemLongRangeWarp,
        ItemExtractor,
        ItemMegaphone,
        ItemFlareGun,
        ItemDrillLauncher,
        ItemFoamCannon,
        ItemBeamBlaster,
        ItemZiplineLauncher,
        ItemThumper,
        ItemBatHorn,
        MaterialStone = 400,
        MaterialCrystals,
        MaterialRockHard,
        MaterialRockSoft,
        MaterialIce,
        MaterialFoam,
        MaterialRubber,
        MaterialBridge,
        MaterialLava,
        MaterialObsidian,
        MaterialTasty,
        MaterialExplosive,
        MaterialSnow,
        MaterialClouds,
        MaterialCarpet,
        MaterialIceHard,
        MaterialRockAsh,
    }
}
