/*
 * Holds a player's persistent data as a MemoryPack-serializable object: playtime, debug
 * performance-monitor settings, color indices and cosmetics, run and event tallies, unlocks, gold
 * and per-key voice gain levels. The explicit order indexes fix where each member sits in the
 * binary layout. Callers run ValidateSavegame after loading so that later code can use the
 * collections without null checks.
 */
using System.Collections.Generic;
using MemoryPack;

namespace Pratfall;

[MemoryPackable]
public partial class Savegame
{
    /// <summary>
    /// MemoryPack serializes members by these indexes, so renumbering or reusing one would make
    /// saves written earlier load into the wrong members.
    /// </summary>
    [MemoryPackOrder(0)]
    public ulong Playtime { get; set; }

    [MemoryPackOrder(1)]
    public bool DebugPerformanceMonitorLimitSamples { get; set; } = true;

    [MemoryPackOrder(2)]
    public int DebugPerformanceMonitorMaxSamples { get; set; } = 600;

    [MemoryPackOrder(3)]
    public List<PerformanceMonitorType> DebugPerformanceMonitorEnabledTypes { get; set; } = new ();

    [MemoryPackOrder(4)] public int PlayerColorIndex { get; set; }
    [MemoryPackOrder(5)] public int NoseColorIndex { get; set; }
    [MemoryPackOrder(6)] public int ShirtColorIndex { get; set; } = 16;
    [MemoryPackOrder(7)] public List<string> EquippedCosmeticConfigs { get; set; } = new ();
    [MemoryPackOrder(8)] public List<string> UnlockedCreatorCodes { get; set; } = new ();
    [MemoryPackOrder(9)] public List<string> NewlyUnlockedStats { get; set; } = new ();
    
    [MemoryPackOrder(10)]
    public uint RunCount { get; set; }
    
    [MemoryPackOrder(11)]
    public uint SuccessfulRunCount { get; set; }
    
    /// <summary>
    /// Derived on each read rather than stored, e.g. 10 runs with 7 successful give 3; the unsigned
    /// subtraction wraps to a huge value if SuccessfulRunCount ever exceeds RunCount.
    /// </summary>
    [MemoryPackOrder(12)]
    public uint FailedRunCount => RunCount - SuccessfulRunCount;
    
    [MemoryPackOrder(13)]
    public int FlareThrowCount { get; set; }
    
    [MemoryPackOrder(14)]
    public int PlayerCatchCount { get; set; }
    
    [MemoryPackOrder(15)]
    public int DeathByExplosionCount { get; set; }
    
    [MemoryPackOrder(16)]
    public int DirectPlayerRevivesCount { get; set; }
    
    [MemoryPackOrder(17)]
    public int IndirectRevivesCount { get; set; }
    
    [MemoryPackOrder(18)]
    public int DepthDescendedAmount { get; set; }
    
    [MemoryPackOrder(19)]
    public int TotalDeaths { get; set; }
    
    [MemoryPackOrder(20)]
    public int TotalWins { get; set; }
    
    [MemoryPackOrder(21)]
    public List<string> UnlockedStatConfigs { get; set; } = new ();

    [MemoryPackOrder(22)]
    public Dictionary<string, float> SavedVoiceGainLevels { get; set; } = new ();
    
    [MemoryPackOrder(23)]
    public int CurrentGold { get; set; }
    
    [MemoryPackOrder(24)]
    public int PantsColorIndex { get; set; } = 10;
    
    [MemoryPackOrder(25)]
    public int ShoeColorIndex { get; set; } = 33;
    
    [MemoryPackOrder(26)]
    public List<string> UnlockedVendingMachineCosmetics { get; set; } = new ();
    
    /// <summary>
    /// Each inner list holds one preset's string entries.
    /// </summary>
    [MemoryPackOrder(27)]
    public List<List<string>> SavedCharacterEditorPresets { get; set; } = new ();
    
    [MemoryPackOrder(28)]
    public bool HadFirstVendingMachineRoll { get; set; }
    
    [MemoryPackOrder(29)]
    public int TotalCollectedGold { get; set; }
    
    [MemoryPackOrder(30)]
    public int TotalWormsChasedAway { get; set; }
    
    [MemoryPackOrder(31)]
    public int AteCount { get; set; }
    
    /// <summary>
    /// Replaces each null collection with an empty one and leaves existing contents and scalar
    /// values unchanged, because a loaded save can hold null where the initializers would otherwise
    /// supply empty collections.
    /// </summary>
    public void ValidateSavegame()
    {
        if (EquippedCosmeticConfigs == null) {
            EquippedCosmeticConfigs = new List<string>();
        }
        if (UnlockedCreatorCodes == null) {
            UnlockedCreatorCodes = new List<string>();
        }
        if (NewlyUnlockedStats == null) {
            NewlyUnlockedStats = new List<string>();
        }
        if (UnlockedVendingMachineCosmetics == null) {
            UnlockedVendingMachineCosmetics = new List<string>();
        }
        if (UnlockedStatConfigs == null) {
            UnlockedStatConfigs = new List<string>();
        }
        if (SavedVoiceGainLevels == null) {
            SavedVoiceGainLevels = new Dictionary<string, float>();
        }
        // Only the outer list is checked; null inner preset lists are left as they are.
        if (SavedCharacterEditorPresets == null) {
            SavedCharacterEditorPresets = new List<List<string>>();
        }
    }
}
