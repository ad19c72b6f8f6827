/*
 * Custom-game settings are written and read through the game's own source-generated
 * JsonSerializerContext, fetched by reflection, so the naming and formatting options are the
 * game's. The tests check that the settings dictionary and seed round-trip, that keys are written
 * as setting names, that property names match without regard to case, that a missing Settings
 * stays null, and that an unknown setting name throws.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Xunit;

namespace Tests.Save
{
    // Custom-game settings as CustomGameManager.WriteToFile and ReadFromFile store them, through the
    // game's own source-generated context. The file access itself (Godot's FileAccess under the
    // platform's user-data path) needs the engine and is not covered.
    public class CustomGameSettingsJsonTests
    {
        // The context is internal to the game, so it is reached by name.
        private static readonly JsonSerializerContext Context = (JsonSerializerContext)typeof(CustomGameManagerJsonFormat).Assembly
            .GetType("CustomGameManagerJsonFormatSourceGenerationContext", true)
            .GetProperty("Default").GetValue(null);

        private static string Write(CustomGameManagerJsonFormat format)
        {
            return JsonSerializer.Serialize(format, typeof(CustomGameManagerJsonFormat), Context);
        }

        private static CustomGameManagerJsonFormat Read(string json)
        {
            return (CustomGameManagerJsonFormat)JsonSerializer.Deserialize(json, typeof(CustomGameManagerJsonFormat), Context);
        }

        [Fact]
        public void CustomGamePreset_WrittenToJson_ReadsBackEqual()
        {
            // The enum value is stored as its int cast, and a 0 entry is included so that zero
            // values are shown to survive.
            var saved = new CustomGameManagerJsonFormat
            {
                Settings = new Dictionary<CustomGameSettings, int>
                {
                    [CustomGameSettings.LowGravity] = 1,
                    [CustomGameSettings.BiomeLength] = (int)CustomGameSettingsBiomeLength.VeryLong,
                    [CustomGameSettings.HazardMine] = 0,
                    [CustomGameSettings.MaterialLava] = 3,
                },
                FixedSeedString = "seed-42",
            };

            var loaded = Read(Write(saved));

            Assert.Equal(saved.Settings, loaded.Settings);
            Assert.Equal("seed-42", loaded.FixedSeedString);
        }

        [Fact]
        public void Settings_AreKeyedBySettingName()
        {
            string json = Write(new CustomGameManagerJsonFormat
            {
                Settings = new Dictionary<CustomGameSettings, int> { [CustomGameSettings.DisableJump] = 1 },
                FixedSeedString = "",
            });

            // The exact text, with a space after the colon, depends on the context's formatting
            // options. A change to indentation would fail this check.
            Assert.Contains("\"DisableJump\": 1", json);
        }

        [Fact]
        public void Read_MatchesPropertyNamesWithoutCase_AndLeavesMissingSettingsNull()
        {
            var loaded = Read("{ \"settings\": { \"FallDamage\": 3 }, \"fixedseedstring\": \"abc\" }");
            Assert.Equal(3, loaded.Settings[CustomGameSettings.FallDamage]);
            Assert.Equal("abc", loaded.FixedSeedString);

            // A missing Settings comes back as null, not as an empty dictionary, so readers of the
            // format have to handle null.
            Assert.Null(Read("{ \"FixedSeedString\": \"abc\" }").Settings);
        }

        [Fact]
        public void Read_UnknownSettingName_Throws()
        {
            // ThrowsAny also accepts exceptions derived from JsonException.
            Assert.ThrowsAny<JsonException>(() => Read("{ \"Settings\": { \"NoSuchSetting\": 1 } }"));
        }
    }
}
