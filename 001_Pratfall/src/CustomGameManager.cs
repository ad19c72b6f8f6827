/*
 * Holds the custom-game configuration: each CustomGameSettings value maps to an int, and a fixed
 * seed string sits beside it. Static tables give each setting its bounds, UI stepping and an array
 * of multipliers, plus one default int per setting. One node, published through Instance in
 * _Ready, owns CurrentCustomGameSettings, which starts as a copy of those defaults. ResetToEssence
 * and ImportFromJsonFormat both set the seed first, then call SetCustomGameSettings_Internal,
 * which swaps in a fresh dictionary and raises TriggeredSettingsUpdate. ExportToJsonFormat and
 * ImportFromJsonFormat convert to and from CustomGameManagerJsonFormat, which the source-generated
 * JSON context registers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Godot;

/// <summary>
/// Plain data shape for saving and loading. Neither property has an initializer, so a newly
/// constructed or partly deserialized instance can hold null in either. The JSON context reads
/// property names case-insensitively and writes indented output.
/// </summary>
public class CustomGameManagerJsonFormat
{
	public Dictionary<CustomGameSettings, int> Settings { get; set; }
	public string FixedSeedString { get; set; }
}

public partial class CustomGameManager : Node
{
    /// <summary>
    /// The two Sensible step sizes are both 0.1f, so tables built with either one come out
    /// identical. GrinderBladesCount uses the Ascend constant and the other generated tables use
    /// the Descend one, with the same values.
    /// </summary>
    public const float MultiplierStepsDescendSensible = 0.1f;
	public const float MultiplierStepsDescendExtensive = 0.01f;
	public const float MultiplierStepsAscendSensible = 0.1f;
	public const float MultiplierStepsAscendExtensive = 0.2f;

	/// <summary>
	/// Describes one setting's slider: LowerScaleBound and UpperScaleBound are its int limits,
	/// UISteppingBy is the increment between positions, and Multipiers is the table of values for
	/// that setting.
	/// </summary>
	public class ALPSensibleNonBoolRange
    {
        public int LowerScaleBound { get; set; }
        public int UpperScaleBound { get; set; }
        public int UISteppingBy { get; set; }
        public float[] Multipiers { get; set; }
    }

	/// <summary>
	/// Builds a new 20-entry table on every call using 0.5f + 0.1f*i, giving 0.5f at i=0, 1.5f at
	/// i=10 and about 2.4f at i=19. The values match
	/// GenerateMultipliersCrept(MultiplierStepsAscendSensible, 0.5f, 20), and the bounds 0..19
	/// cover exactly the table's positions.
	/// </summary>
	public ALPSensibleNonBoolRange CreateStandardRange()
	{
		float[] generatedMultipliers = new float[20];
		for (int i = 0; i < 20; i++)
		{
			generatedMultipliers[i] = 0.5f + (MultiplierStepsAscendSensible * i);
		}

		return new()
		{
			LowerScaleBound = 0,
			UpperScaleBound = 19,
			UISteppingBy = 1,
			Multipiers = generatedMultipliers,
		};
	}

    /// <summary>
    /// Each setting's selected int is an index into Multipiers, and the bounds limit that index.
    /// Several bounds don't match the array length: EnemySpawnMaxXPerRoom has 27 entries with
    /// bounds 1..27, so index 27 would be past the end; MagnetGunForceMultiplier has 12 entries but
    /// stops at 7. Check both bounds and the array when changing either.
    /// </summary>
    public static readonly IReadOnlyDictionary<CustomGameSettings, ALPSensibleNonBoolRange> NormalSensibleRanges =
        new Dictionary<CustomGameSettings, ALPSensibleNonBoolRange>()
	    {
		    {
			    CustomGameSettings.Speed,
			    new()
			    {
				    LowerScaleBound = 0,
				    UpperScaleBound = 19,
				    UISteppingBy = 1,
				    Multipiers = GenerateMultipliersCrept(MultiplierStepsDescendSensible, 0.5f, 20),
			    }
		    },
		    {
			    CustomGameSettings.EnemiesCount,
			    new()
			    {
				    LowerScaleBound = 0,
				    UpperScaleBound = 19,
				    UISteppingBy = 1,
				    Multipiers = GenerateMultipliersCrept(MultiplierStepsDescendSensible, 0.5f, 20),
			    }
		    },
		    {
			    CustomGameSettings.EnemyRespawnRate,
			    new()
			    {
				    LowerScaleBound = 0,
				    UpperScaleBound = 19,
				    UISteppingBy = 1,
				    Multipiers = GenerateMultipliersCrept(MultiplierStepsDescendSensible, 0.5f, 20),
			    }
		    },
		    {
			    CustomGameSettings.EnemySpawnMaxXPerRoom,
			    new()
			    {
				    LowerScaleBound = 1,
				    UpperScaleBound = 27,
				    UISteppingBy = 1,
				    Multipiers = [0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f, 1.6f, 1.7f, 1.8f, 1.9f, 2f, 2.3333333f, 2.6666665f, 3, 3.5f, 4, 4.5f, 5]
			    }
		    },
		    {
			    CustomGameSettings.MainGunMagazinesCount,
			    new()
			    {
				    LowerScaleBound = 1,
				    UpperScaleBound = 9,
				    UISteppingBy = 1,
				    Multipiers = [2f, 4f, 6f, 8f, 10f, 15f, 20f, 25f, 50f]
			    }
		    },
		    {
			    CustomGameSettings.MainGunAmmosPerMagazine,
			    new()
			    {
				    LowerScaleBound = 0,
				    UpperScaleBound = 29,
				    UISteppingBy = 1,
				    Multipiers = [0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f, 1.6f, 1.7f, 1.8f, 1.9f, 2f, 2.1f, 2.2f, 2.3f, 2.4f, 2.5f, 2.6f, 2.7f, 2.8f, 2.9f, 3f]
			    }
		    },
		    {
			    CustomGameSettings.MainGunSpreadMult,
			    new()
			    {
				    LowerScaleBound = 0,
				    UpperScaleBound = 19,
				    UISteppingBy = 1,
				    Multipiers = [1, 0.75f, 0.5f, 0.25f, 0, 0, 0.25f, 0.5f, 0.75f, 1, 1.25f, 1.5f, 1.75f, 2, 2.25f, 2.5f, 2.75f, 3, 3.25f, 3.5f]
			    }
		    },
		    {
			    CustomGameSettings.MainGunKick,
			    new()
			    {
				    LowerScaleBound = 0,
				    UpperScaleBound = 19,
				    UISteppingBy = 1,
				    Multipiers = GenerateMultipliersCrept(MultiplierStepsDescendSensible, 0.5f, 20),
			    }
		    },
		    {
			    CustomGameSettings.MainGunReload,
			    new()
			    {
				    LowerScaleBound = 0,
				    UpperScaleBound = 19,
				    UISteppingBy = 1,
				    Multipiers = GenerateMultipliersCrept(MultiplierStepsDescendSensible, 0.5f, 20),
			    }
		    },
		    {
			    CustomGameSettings.MainGunRange,
			    new()
			    {
				    LowerScaleBound = 0,
				    UpperScaleBound = 19,
				    UISteppingBy = 1,
				    Multipiers = GenerateMultipliersCrept(MultiplierStepsDescendSensible, 0.5f, 20),
			    }
		    },
		    {
			    CustomGameSettings.MainGunDamage,
			    new()
			    {
				    LowerScaleBound = 0,
				    UpperScaleBound = 19,
				    UISteppingBy = 1,
				    Multipiers = GenerateMultipliersCrept(MultiplierStepsDescendSensible, 0.5f, 20),
			    }
		    },
		    {
			    CustomGameSettings.ExplosiveGunMagazineCount,
			    new()
			    {
				    LowerScaleBound = 0,
				    UpperScaleBound = 2,
				    UISteppingBy = 1,
				    Multipiers = [0.5f, 1, 2]
			    }
		    },
		    {
			    CustomGameSettings.ExplosiveGunShotsPerMagazines,
			    new()
			    {
				    LowerScaleBound = 1,
				    UpperScaleBound = 16,
				    UISteppingBy = 1,
				    Multipiers = [0.5f, 1, 1.5f, 2, 2.5f, 3, 3.5f, 4, 5, 6, 7, 8, 9, 10, 15, 20]
			    }
		    },
		    {
			    CustomGameSettings.MagnetGunMagnetismAccuracy,
			    new()
			    {
				    LowerScaleBound = 0,
				    UpperScaleBound = 25,
				    UISteppingBy = 1,
				    Multipiers = [0, 1, 5, 10, 20, 30, 45, 60, 75, 90, 120, 150, 180, 210, 240, 300, 350, 400, 450, 500, 600, 700, 800, 900, 1200, 1500]
			    }
		    },
		    {
			    CustomGameSettings.MagnetGunForceMultiplier,
			    new()
			    {
				    LowerScaleBound = 1,
				    UpperScaleBound = 7,
				    UISteppingBy = 1,
				    Multipiers =
				    [
					    0.01f,
					    0.02f,
					    0.05f,
					    0.1f,
					    0.25f,
					    0.5f,
					    1,
					    1.25f,
					    1.5f,
					    2,
					    3,
					    5
				    ]
			    }
		    },
		    {
			    CustomGameSettings.MagnetGunPullForceWallDivisor,
			    new()
			    {
				    LowerScaleBound = 0,
				    UpperScaleBound = 6,
				    UISteppingBy = 1,
				    Multipiers =
				    [
					    1,
					    2,
					    5,
					    10,
					    25,
					    50,
					    100,
				    ]
			    }
		    },
		    {
			    CustomGameSettings.MagnetGunMaxAttractionVelocity,
			    new()
			    {
				    LowerScaleBound = 0,
				    UpperScaleBound = 6,
				    UISteppingBy = 1,
				    Multipiers =
				    [
					    50,
					    100,
					    200,
					    300,
					    500,
					    750,
					    1000,
				    ]
			    }
		    },
		    {
			    CustomGameSettings.HarpoonAccuracyMagnetism,
			    new()
			    {
				    LowerScaleBound = 0,
				    UpperScaleBound = 24,
				    UISteppingBy = 1,
				    Multipiers =
				    [
					    0,
					    1,
					    5,
					    10,
					    20,
					    30,
					    45,
					    60,
					    75,
					    90,
					    120,
					    150,
					    180,
					    210,
					    240,
					    300,
					    350,
					    400,
					    450,
					    500,
					    600,
					    700,
					    800,
					    900,
					    1000,
				    ]
			    }
		    },
		    {
			    CustomGameSettings.HarpoonReloadSpeed,
			    new()
			    {
				    LowerScaleBound = 0,
				    UpperScaleBound = 24,
				    UISteppingBy = 1,
				    Multipiers = [
					    0,
					    0.1f,
					    0.25f,
					    0.5f,
					    0.75f,
					    1,
					    1.25f,
					    1.5f,
					    1.75f,
					    2f,
					    3f,
					    4f,
					    5f,
					    6f,
					    8f,
					    10f,
					    15f,
					    20f,
					    25f,
					    30f,
					    35f,
					    40f,
					    50f,
					    75f,
					    100f,
				    ]
			    }
		    },
		    {
			    CustomGameSettings.HarpoonHookDistance,
			    new()
			    {
				    LowerScaleBound = 0,
				    UpperScaleBound = 24,
				    UISteppingBy = 1,
				    Multipiers = [
					    0.1f,
					    0.25f,
					    0.5f,
					    0.75f,
					    1,
					    1.1f,
					    1.2f,
					    1.3f,
					    1.4f,
					    1.5f,
					    1.6f,
					    1.7f,
					    1.8f,
					    1.9f,
					    2f,
					    2.25f,
					    2.5f,
					    2.75f,
					    3f,
					    3.5f,
					    4f,
					    5f,
					    6f,
					    8f,
					    10f,
				    ]
			    }
		    },
		    {
			    CustomGameSettings.GrinderBladesCount,
			    new()
			    {
				    LowerScaleBound = 0,
				    UpperScaleBound = 19,
				    UISteppingBy = 1,
				    Multipiers = GenerateMultipliersCrept(MultiplierStepsAscendSensible, 0.5f, 20),
			    }
		    },
		    {
			    CustomGameSettings.GrinderRotationSpeed,
			    new()
			    {
				    LowerScaleBound = 0,
				    UpperScaleBound = 19,
				    UISteppingBy = 1,
				    Multipiers = GenerateMultipliersCrept(MultiplierStepsDescendSensible, 0.5f, 20),
			    }
		    },
		    {
			    CustomGameSettings.GrinderRoomMovementSpeed,
			    new()
			    {
				    LowerScaleBound = 0,
				    UpperScaleBound = 19,
				    UISteppingBy = 1,
				    Multipiers = GenerateMultipliersCrept(MultiplierStepsDescendSensible, 0.5f, 20),
			    }
		    },
		    {
				CustomGameSettings.AbilityCooldown,
				new()
				{
					LowerScaleBound = 0,
					UpperScaleBound = 21,
					UISteppingBy = 1,
					Multipiers =
					[
						0,
						0.5f,
						1f,
						1.5f,
						1.75f,
						2f,
						2.5f,
						3f,
						4f,
						5f,
						6f,
						7f,
						8f,
						10f,
						12.5f,
						15f,
						20f,
						25f,
						30f,
						45f,
						60f,
						120f,
					]
				}
			},
		    {
				CustomGameSettings.DashCooldown,
				new()
				{
					LowerScaleBound = 0,
					UpperScaleBound = 21,
					UISteppingBy = 1,
					Multipiers =
					[
						0,
						0.5f,
						1f,
						1.5f,
						1.75f,
						2f,
						2.5f,
						3f,
						4f,
						5f,
						6f,
						7f,
						8f,
						10f,
						12.5f,
						15f,
						20f,
						25f,
						30f,
						45f,
						60f,
						120f,
					]
				}
			},
		    {
				CustomGameSettings.DashDistance,
				new()
				{
					LowerScaleBound = 0,
					UpperScaleBound = 22,
					UISteppingBy = 1,
					Multipiers =
					[
						0.25f,
						0.5f,
						1f,
						1.5f,
						1.75f,
						2f,
						2.5f,
						3f,
						4f,
						5f,
						6f,
						7f,
						8f,
						10f,
						12.5f,
						15f,
						20f,
						25f,
						30f,
						45f,
						60f,
						90f,
						180,
					]
				}
			},
		    {
				CustomGameSettings.DashDuration,
				new()
				{
					LowerScaleBound = 0,
					UpperScaleBound = 21,
					UISteppingBy = 1,
					Multipiers =
					[
						0.01f,
						0.1f,
						0.2f,
						0.3f,
						0.4f,
						0.5f,
						0.6f,
						0.7f,
						0.8f,
						0.9f,
						1f,
						1.25f,
						1.5f,
						1.75f,
						2f,
						2.5f,
						3f,
						4f,
						5f,
						6f,
						7f,
						10,
					]
				}
			},
		    {
				CustomGameSettings.WallGlideMaxDuration,
				new()
				{
					LowerScaleBound = 0,
					UpperScaleBound = 21,
					UISteppingBy = 1,
					Multipiers =
					[
						0.1f,
						0.2f,
						0.25f,
						0.3f,
						0.4f,
						0.5f,
						0.6f,
						0.75f,
						1f,
						1.25f,
						1.5f,
						2f,
						2.5f,
						3f,
						4f,
						5f,
						6f,
						7f,
						10f,
						30f,
						60f,
						120f,
					]
				}
			},
		    {
				CustomGameSettings.ShockwaveForceScale,
				new()
				{
					LowerScaleBound = 3,
					UpperScaleBound = 23,
					UISteppingBy = 2,
					Multipiers =
					[
						0.75f,
						0.75f,
						0.75f,
						1f,
						1f,
						1.33f,
						1.33f,
						1.66f,
						1.66f,
						2f,
						2.33f,
						2.66f,
						3f,
						3.5f,
						4f,
						4.5f,
						5f,
						5.5f,
						6f,
						6.5f,
						7f,
						7.5f,
						8f,
						8.5f,
						9f,
						9.5f,
						10f,
						10.5f,
						11f,
					]
				}
			},
		    {
				CustomGameSettings.ShockwaveRadiusScale,
				new()
				{
					LowerScaleBound = 3,
					UpperScaleBound = 23,
					UISteppingBy = 2,
					Multipiers =
					[
						0.1f,
						0.15f,
						0.2f,
						0.25f,
						0.3f,
						0.35f,
						0.4f,
						0.45f,
						0.5f,
						0.55f,
						0.6f,
						0.65f,
						0.7f,
						0.75f,
						0.8f,
						0.85f,
						0.9f,
						0.95f,
						1f,
						1.25f,
						1.5f,
						1.75f,
						2f,
						2.5f,
						3f,
					]
				}
			},
		    {
				CustomGameSettings.HeatWaveMaxDuration,
				new()
				{
					LowerScaleBound = 0,
					UpperScaleBound = 23,
					UISteppingBy = 1,
					Multipiers =
					[
						0.5f,
						1f,
						1.5f,
						2f,
						2.25f,
						2.5f,
						2.75f,
						3f,
						3.25f,
						3.5f,
						3.75f,
						4f,
						4.25f,
						4.5f,
						4.75f,
						5f,
						5.5f,
						6f,
						6.5f,
						7f,
						10f,
						30f,
						60f,
						120f,
					]
				}
		    },
	    };

    /// <summary>
    /// Fills count slots with baseMultiplier + stepsMultipliers*i, computing each slot from i
    /// rather than adding to the previous slot, so rounding error does not build up along the
    /// array. For example, (0.1f, 0.5f, 20) yields 0.5f, 0.6f, … up to about 2.4f. A count of 0
    /// returns an empty array, and a negative count throws at the allocation. Because it reads no
    /// static fields, NormalSensibleRanges can call it while the static fields are still being
    /// initialized.
    /// </summary>
    public static float[] GenerateMultipliersCrept(float stepsMultipliers, float baseMultiplier, int count)
    {
        float[] generatedMultipliers = new float[count];
        for (int i = 0; i < count; i++)
        {
            generatedMultipliers[i] = baseMultiplier + (stepsMultipliers * i);
        }
        return generatedMultipliers;
    }

    /// <summary>
    /// One int per setting. These are the starting values for every new
    /// CollectedCustomGameSettingsData and the values ResetToEssence restores, but
    /// ImportFromJsonFormat does not fall back to them. Its Count also sets how many keys
    /// CreateNewEmptyCustomGameSettingData produces.
    /// </summary>
    public static readonly IReadOnlyDictionary<CustomGameSettings, int> DefaultCustomGameSettings =
        new Dictionary<CustomGameSettings, int>()
	    {
		    {
				CustomGameSettings.Speed,
				10
			},
		    {
				CustomGameSettings.EnemiesCount,
				10
			},
		    {
				CustomGameSettings.EnemyRespawnRate,
				10
			},
		    {
				CustomGameSettings.EnemySpawnMaxXPerRoom,
				0
			},
		    {
				CustomGameSettings.MainGunMagazinesCount,
				1
			},
		    {
				CustomGameSettings.MainGunAmmosPerMagazine,
				5
			},
		    {
				CustomGameSettings.MainGunSpreadMult,
				0
			},
		    {
				CustomGameSettings.MainGunKick,
				10
			},
		    {
				CustomGameSettings.MainGunReload,
				10
			},
		    {
				CustomGameSettings.MainGunRange,
				10
			},
		    {
				CustomGameSettings.MainGunDamage,
				10
			},
		    {
				CustomGameSettings.ExplosiveGunMagazineCount,
				1
			},
		    {
				CustomGameSettings.ExplosiveGunShotsPerMagazines,
				5
			},
		    {
				CustomGameSettings.MagnetGunMagnetismAccuracy,
				1
			},
		    {
				CustomGameSettings.MagnetGunForceMultiplier,
				6
			},
		    {
				CustomGameSettings.MagnetGunPullForceWallDivisor,
				1
			},
		    {
				CustomGameSettings.MagnetGunMaxAttractionVelocity,
				6
			},
		    {
				CustomGameSettings.HarpoonAccuracyMagnetism,
				10
			},
		    {
				CustomGameSettings.HarpoonReloadSpeed,
				10
			},
		    {
				CustomGameSettings.HarpoonHookDistance,
				10
			},
		    {
				CustomGameSettings.GrinderBladesCount,
				10
			},
		    {
				CustomGameSettings.GrinderRotationSpeed,
				10
			},
		    {
				CustomGameSettings.GrinderRoomMovementSpeed,
				10
			},
		    {
				CustomGameSettings.AbilityCooldown,
				10
			},
		    {
				CustomGameSettings.DashCooldown,
				10
			},
		    {
				CustomGameSettings.DashDistance,
				10
			},
		    {
				CustomGameSettings.DashDuration,
				10
			},
		    {
				CustomGameSettings.WallGlideMaxDuration,
				10
			},
		    {
				CustomGameSettings.ShockwaveForceScale,
				7
			},
		    {
				CustomGameSettings.ShockwaveRadiusScale,
				12
			},
		    {
				CustomGameSettings.HeatWaveMaxDuration,
				10
			},
	    };

    /// <summary>
    /// Fifteen fixed factors. Positions 0 to 7 climb from 1f to 20f, and positions 8 to 14 mirror
    /// them as negatives going from -20f back to -1f, so position 8 holds -20f and position 14
    /// holds -1f.
    /// </summary>
    public static readonly IReadOnlyList<float> MultiplierSettingKeyedWithIndex =
        new[]
	    {
		    1f,
		    1.5f,
		    2f,
		    3f,
		    5f,
		    8f,
		    10f,
		    20f,
		    -20f,
		    -10f,
		    -5f,
		    -3f,
		    -2f,
		    -1.5f,
		    -1f,
	    };

    /// <summary>
    /// Lists the settings in the same order as DefaultCustomGameSettings. Unlike the other static
    /// tables, this field is not readonly, so the whole list can be reassigned at runtime.
    /// </summary>
    public static IReadOnlyList<CustomGameSettings> CustomGameSettingsInUIOrder =
    [
	    CustomGameSettings.Speed,
	    CustomGameSettings.EnemiesCount,
	    CustomGameSettings.EnemyRespawnRate,
	    CustomGameSettings.EnemySpawnMaxXPerRoom,
	    CustomGameSettings.MainGunMagazinesCount,
	    CustomGameSettings.MainGunAmmosPerMagazine,
	    CustomGameSettings.MainGunSpreadMult,
	    CustomGameSettings.MainGunKick,
	    CustomGameSettings.MainGunReload,
	    CustomGameSettings.MainGunRange,
	    CustomGameSettings.MainGunDamage,
	    CustomGameSettings.ExplosiveGunMagazineCount,
	    CustomGameSettings.ExplosiveGunShotsPerMagazines,
	    CustomGameSettings.MagnetGunMagnetismAccuracy,
	    CustomGameSettings.MagnetGunForceMultiplier,
	    CustomGameSettings.MagnetGunPullForceWallDivisor,
	    CustomGameSettings.MagnetGunMaxAttractionVelocity,
	    CustomGameSettings.HarpoonAccuracyMagnetism,
	    CustomGameSettings.HarpoonReloadSpeed,
	    CustomGameSettings.HarpoonHookDistance,
	    CustomGameSettings.GrinderBladesCount,
	    CustomGameSettings.GrinderRotationSpeed,
	    CustomGameSettings.GrinderRoomMovementSpeed,
	    CustomGameSettings.AbilityCooldown,
	    CustomGameSettings.DashCooldown,
	    CustomGameSettings.DashDistance,
	    CustomGameSettings.DashDuration,
	    CustomGameSettings.WallGlideMaxDuration,
	    CustomGameSettings.ShockwaveForceScale,
	    CustomGameSettings.ShockwaveRadiusScale,
	    CustomGameSettings.HeatWaveMaxDuration,
    ];

    public partial class CollectedCustomGameSettingsData : GodotObject
    {
        /// <summary>
        /// Each instance gets its own copy of DefaultCustomGameSettings, so writes to it never
        /// reach the shared static table.
        /// </summary>
        public Dictionary<CustomGameSettings, int> Settings { get; set; } = new(DefaultCustomGameSettings);
        public string FixedSeedString { get; set; } = string.Empty;
    }
    /// <summary>
    /// Raised after the settings dictionary has been replaced, and only when
    /// SetCustomGameSettings_Internal runs with triggerUpdate true, which both callers in this
    /// class use. Handlers read the new values from CurrentCustomGameSettings.
    /// </summary>
    public event Action TriggeredSettingsUpdate;

    /// <summary>
    /// Null until _Ready has run. If more than one node of this type becomes ready, the last one to
    /// do so is kept.
    /// </summary>
    public static CustomGameManager Instance { get; private set; }

    /// <summary>
    /// The holder object is created once with the node and is never replaced here. Only its
    /// Settings and FixedSeedString are swapped, so code that keeps this reference always sees the
    /// current values.
    /// </summary>
    public CollectedCustomGameSettingsData CurrentCustomGameSettings { get; private set; } = new();

    public override void _Ready()
	{
		Instance = this;
	}

    /// <summary>
    /// Copies the incoming dictionary instead of storing it, so the current settings never alias
    /// DefaultCustomGameSettings or a caller's dictionary that might change later. A null argument
    /// throws from the Dictionary constructor before anything is replaced or the event fires.
    /// </summary>
    private void SetCustomGameSettings_Internal(IReadOnlyDictionary<CustomGameSettings, int> newCustomGameSettings,
        bool triggerUpdate = true)
    {
        CurrentCustomGameSettings.Settings = new(newCustomGameSettings);
        if (triggerUpdate)
        {
            // The null-conditional call lets this run when nothing has subscribed.
            TriggeredSettingsUpdate?.Invoke();
        }
    }

    public void ResetToEssence()
    {
        // Clears the seed before swapping the settings, so TriggeredSettingsUpdate handlers see
        // the default settings and the empty seed together. In the opposite order, they would
        // still see the old seed.
        CurrentCustomGameSettings.FixedSeedString = string.Empty;
        SetCustomGameSettings_Internal(DefaultCustomGameSettings);
    }

    /// <summary>
    /// Only logs whether the current settings match the defaults; it changes no state and returns
    /// nothing.
    /// </summary>
    public void VerifyCurrentCustomGameSettingsIsStandardNormal()
    {
        GD.Print($"COMPARE       {DefaultCustomGameSettings}");
        GD.Print($"AGAINST       {CurrentCustomGameSettings.Settings}");
        // SequenceEqual walks both dictionaries pair by pair in enumeration order, so the result
        // depends on order as well as contents. Equal pairs enumerated in a different order, or
        // any extra or missing key, take the custom branch.
        if (CurrentCustomGameSettings.Settings.SequenceEqual(DefaultCustomGameSettings))
        {
            GD.Print("is standard");
            return;
        }

        GD.Print("is custom");
    }

    /// <summary>
    /// Casts the ints 0 through DefaultCustomGameSettings.Count - 1 to CustomGameSettings and gives
    /// each key defaultWriteValue; with the 31 default entries, that is keys 0 to 30. The result
    /// lines up with the real settings only when the enum's values run contiguously from 0. Every
    /// cast value is distinct, so the constructor never meets a duplicate key.
    /// </summary>
    public Dictionary<CustomGameSettings, int> CreateNewEmptyCustomGameSettingData(int defaultWriteValue)
    {
        return new(Enumerable.Range(0, DefaultCustomGameSettings.Count)
            .Select(i => new KeyValuePair<CustomGameSettings, int>((CustomGameSettings)i, defaultWriteValue))
        );
    }

	/// <summary>
	/// Returns a snapshot: the dictionary is copied, so later changes to the current settings do
	/// not alter an export already taken.
	/// </summary>
	public CustomGameManagerJsonFormat ExportToJsonFormat()
	{
		return new CustomGameManagerJsonFormat()
		{
			Settings = new Dictionary<CustomGameSettings, int>(CurrentCustomGameSettings.Settings),
			FixedSeedString = CurrentCustomGameSettings.FixedSeedString,
		};
	}

	/// <summary>
	/// format and format.Settings must both be non-null, because the loop below enumerates
	/// format.Settings directly.
	/// </summary>
	public void ImportFromJsonFormat(CustomGameManagerJsonFormat format)
	{
		// Starts every setting at 0 rather than at its default, so a setting missing from the
		// imported data ends up as 0. For example, data holding only Speed=12 leaves EnemiesCount
		// at 0, not 10.
		Dictionary<CustomGameSettings, int> newSettings = CreateNewEmptyCustomGameSettingData(0);

		foreach (var (key, value) in format.Settings)
		{
			// The indexer overwrites or adds, so keys outside the 0..Count-1 range built above are
			// kept too. Values are stored without being checked against NormalSensibleRanges.
			newSettings[key] = value;
		}

		// The seed is set before the settings swap, so the update event sees both together; a null
		// seed in the data is stored as it is.
		CurrentCustomGameSettings.FixedSeedString = format.FixedSeedString;
		SetCustomGameSettings_Internal(newSettings);
	}
}
