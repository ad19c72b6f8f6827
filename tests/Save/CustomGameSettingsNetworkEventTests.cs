/*
 * RoundTrip serializes an event with ByteBufferWriter, reads the bytes into a new event through
 * ByteBufferReader, and asserts that both ended at the same position. The tests check that
 * settings and seed come back equal, and that an event built with nothing set comes back with an
 * empty dictionary and no seed.
 */
using System.Collections.Generic;
using Xunit;

namespace Tests.Save
{
    // The custom-game settings the host sends to the other players (CustomGameManager's network
    // event), written and read the way NetworkFrameEvent carries it: into a new event.
    public class CustomGameSettingsNetworkEventTests
    {
        private static CustomGameManager.CustomGameSettingsNetworkEvent RoundTrip(CustomGameManager.CustomGameSettingsNetworkEvent sent)
        {
            var writer = new ByteBufferWriter(64);
            sent.Serialize(writer);

            var reader = new ByteBufferReader(0);
            reader.Replace(writer.Buffer.ToMemory().ToArray());
            var received = new CustomGameManager.CustomGameSettingsNetworkEvent();
            received.Deserialize(reader);

            // Matching positions show that Deserialize consumed exactly the bytes Serialize wrote.
            // Any mismatch would shift every later read in the same buffer.
            Assert.Equal(writer.Position, reader.Position);
            return received;
        }

        [Fact]
        public void Settings_ReadBackEqual()
        {
            var sent = new CustomGameManager.CustomGameSettingsNetworkEvent
            {
                Settings = new Dictionary<CustomGameSettings, int>
                {
                    [CustomGameSettings.LowGravity] = 1,
                    [CustomGameSettings.SelectedDifficulty] = (int)DifficultyLevel.Difficulty3,
                    [CustomGameSettings.MaterialRockAsh] = 400,
                },
                FixedSeedString = "seed",
            };

            var received = RoundTrip(sent);

            Assert.Equal(sent.Settings, received.Settings);
            Assert.Equal("seed", received.FixedSeedString);
        }

        [Fact]
        public void NoSettings_ReadBackAsEmpty_WithoutSeed()
        {
            // The progression settings event carries no seed.
            var received = RoundTrip(new CustomGameManager.CustomGameSettingsNetworkEvent());

            // An event built with nothing set deserializes to an empty dictionary rather than
            // null, but its seed stays null.
            Assert.Empty(received.Settings);
            Assert.Null(received.FixedSeedString);
        }
    }
}
