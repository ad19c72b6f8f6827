/*
 * ChangedSavegame fills the scalar fields and adds to each collection, so every field has content
 * to compare. That savegame is round-tripped through MemoryPack and through the game's JSON
 * context, fetched by reflection. ValidateSavegame is checked on a loaded copy, and
 * VirtualFileSystemData is round-tripped with a filled and an empty file. FailedRunCount is never
 * set: the expected 7 matches RunCount 12 less SuccessfulRunCount 5.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using MemoryPack;
using Pratfall;
using Xunit;

namespace Tests.Save
{
    // The savegame and the virtual file system's data go through the formatters MemoryPack's
    // generator writes for them. SavegameManager itself is not covered: it writes through
    // SaveDataQueue, Game.Platform and WaitJob, which need the engine.
    public class SavegameTests
    {
        private static Savegame ChangedSavegame()
        {
            var savegame = new Savegame
            {
                Playtime = 123456,
                DebugPerformanceMonitorLimitSamples = false,
                DebugPerformanceMonitorMaxSamples = 90,
                PlayerColorIndex = 3,
                ShirtColorIndex = 7,
                RunCount = 12,
                SuccessfulRunCount = 5,
                TotalDeaths = 40,
                TotalWins = 5,
                DepthDescendedAmount = 2500,
                CurrentGold = 77,
                HadFirstVendingMachineRoll = true,
                TotalWormsChasedAway = 9,
            };
            // These collections are added to rather than assigned, so the method relies on a new
            // Savegame having them non-null.
            savegame.DebugPerformanceMonitorEnabledTypes.Add(PerformanceMonitorType.TimeFps);
            savegame.EquippedCosmeticConfigs.Add("hat_01");
            savegame.UnlockedStatConfigs.AddRange(new[] { "stats_win", "stats_deaths" });
            savegame.NewlyUnlockedStats.Add("stats_win");
            savegame.SavedVoiceGainLevels["player_a"] = 0.5f;
            savegame.SavedCharacterEditorPresets.Add(new List<string> { "hat_01", "shoe_02" });
            return savegame;
        }

        [Fact]
        public void Savegame_WithChangedValues_ReadsBackEqual()
        {
            var saved = ChangedSavegame();

            var loaded = MemoryPackSerializer.Deserialize<Savegame>(MemoryPackSerializer.Serialize(saved));

            Assert.Equal(saved.Playtime, loaded.Playtime);
            Assert.Equal(saved.DebugPerformanceMonitorLimitSamples, loaded.DebugPerformanceMonitorLimitSamples);
            Assert.Equal(saved.DebugPerformanceMonitorMaxSamples, loaded.DebugPerformanceMonitorMaxSamples);
            Assert.Equal(saved.DebugPerformanceMonitorEnabledTypes, loaded.DebugPerformanceMonitorEnabledTypes);
            Assert.Equal(saved.PlayerColorIndex, loaded.PlayerColorIndex);
            Assert.Equal(saved.ShirtColorIndex, loaded.ShirtColorIndex);
            Assert.Equal(saved.RunCount, loaded.RunCount);
            Assert.Equal(saved.SuccessfulRunCount, loaded.SuccessfulRunCount);
            // FailedRunCount is compared with 7 directly because the test never assigns it.
            Assert.Equal(7u, loaded.FailedRunCount);
            Assert.Equal(saved.TotalDeaths, loaded.TotalDeaths);
            Assert.Equal(saved.TotalWins, loaded.TotalWins);
            Assert.Equal(saved.DepthDescendedAmount, loaded.DepthDescendedAmount);
            Assert.Equal(saved.CurrentGold, loaded.CurrentGold);
            Assert.Equal(saved.HadFirstVendingMachineRoll, loaded.HadFirstVendingMachineRoll);
            Assert.Equal(saved.TotalWormsChasedAway, loaded.TotalWormsChasedAway);
            Assert.Equal(saved.EquippedCosmeticConfigs, loaded.EquippedCosmeticConfigs);
            Assert.Equal(saved.UnlockedStatConfigs, loaded.UnlockedStatConfigs);
            Assert.Equal(saved.NewlyUnlockedStats, loaded.NewlyUnlockedStats);
            Assert.Equal(saved.SavedVoiceGainLevels, loaded.SavedVoiceGainLevels);
            Assert.Equal(saved.SavedCharacterEditorPresets, loaded.SavedCharacterEditorPresets);
        }

        [Fact]
        public void Savegame_AsJson_ReadsBackEqual_AndIgnoresTheWrittenFailedRunCount()
        {
            // SavegameManager's text form goes through the game's internal context, reached by name.
            var context = (JsonSerializerContext)typeof(Savegame).Assembly
                .GetType("Pratfall.SavegameSourceGenerationContext", true)
                .GetProperty("Default").GetValue(null);
            var saved = ChangedSavegame();

            string json = JsonSerializer.Serialize(saved, typeof(Savegame), context);
            var loaded = (Savegame)JsonSerializer.Deserialize(json.Replace("\"FailedRunCount\": 7", "\"FailedRunCount\": 99"), typeof(Savegame), context);

            Assert.Contains("\"FailedRunCount\": 7", json);
            // Even though the JSON was changed to 99, the loaded value is still 7.
            Assert.Equal(7u, loaded.FailedRunCount);
            Assert.Equal(saved.Playtime, loaded.Playtime);
            Assert.Equal(saved.DebugPerformanceMonitorEnabledTypes, loaded.DebugPerformanceMonitorEnabledTypes);
            Assert.Equal(saved.SavedVoiceGainLevels, loaded.SavedVoiceGainLevels);
            Assert.Equal(saved.SavedCharacterEditorPresets, loaded.SavedCharacterEditorPresets);
        }

        [Fact]
        public void ValidateSavegame_ReplacesNullCollectionsAndKeepsLoadedOnes()
        {
            var saved = ChangedSavegame();
            // Null collections stay null through MemoryPack, as the next assertion shows.
            saved.EquippedCosmeticConfigs = null;
            saved.SavedVoiceGainLevels = null;
            saved.SavedCharacterEditorPresets = null;

            var loaded = MemoryPackSerializer.Deserialize<Savegame>(MemoryPackSerializer.Serialize(saved));
            Assert.Null(loaded.EquippedCosmeticConfigs);

            // ValidateSavegame swaps the null collections for empty ones and leaves the loaded
            // UnlockedStatConfigs with its two entries.
            loaded.ValidateSavegame();

            Assert.Empty(loaded.EquippedCosmeticConfigs);
            Assert.Empty(loaded.SavedVoiceGainLevels);
            Assert.Empty(loaded.SavedCharacterEditorPresets);
            Assert.Equal(new[] { "stats_win", "stats_deaths" }, loaded.UnlockedStatConfigs);
        }

        [Fact]
        public void VirtualFileSystemData_ReadsBackEveryFile()
        {
            var saved = new VirtualFileSystemData();
            saved.Data["replays/run1.bin"] = new byte[] { 1, 2, 3 };
            // A zero-length file must come back as an empty array, neither dropped nor null, so
            // the count is 2.
            saved.Data["empty.bin"] = new byte[0];

            var loaded = MemoryPackSerializer.Deserialize<VirtualFileSystemData>(MemoryPackSerializer.Serialize(saved));

            Assert.Equal(2, loaded.Data.Count);
            Assert.Equal(new byte[] { 1, 2, 3 }, loaded.Data["replays/run1.bin"]);
            Assert.Empty(loaded.Data["empty.bin"]);
        }
    }
}
