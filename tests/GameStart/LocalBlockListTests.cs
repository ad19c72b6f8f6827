/*
 * Checks how LocalBlockListManager reads its list from the JSON file at FilePath, writes unblocks
 * back to it, and hands out the list. Each test writes its file, if it needs one, into its own
 * temporary directory and then points the static FilePath there. Dispose releases that directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Tests.SharedCode;
using Xunit;

namespace Tests.GameStart
{
    /// <summary>
    /// The block list file of LocalBlockListManager. BlockPlayer takes the id from a lobby member,
    /// which asks the running network backend for it, so the lists here start from a file as
    /// BlockPlayer writes it.
    /// </summary>
    [Collection(GameStartStaticStateCollection.Name)]
    public class LocalBlockListTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own TempDirectory.
        /// </summary>
        private readonly TempDirectory _temp = new();
        private readonly string _listPath;

        public LocalBlockListTests()
        {
            _listPath = _temp.Combine("user_data", "blocked_players.json");
        }

        public void Dispose()
        {
            _temp.Dispose();
        }

        [Fact]
        public void BlockedPlayers_AreKeptAcrossAReload()
        {
            // PlatformType is stored as a number; 1 comes back as GamePlatformType.Desktop in the
            // asserts below.
            _temp.WriteFile(Path.Combine("user_data", "blocked_players.json"),
                "[ { \"PlayerId\": \"111\", \"PlayerName\": \"Ann\", \"PlatformType\": 2 }," +
                "  { \"PlayerId\": \"222\", \"PlayerName\": \"Bob\", \"PlatformType\": 1 } ]");
            // FilePath is set after the file is written, so the first lookup reads both entries.
            LocalBlockListManager.FilePath = _listPath;

            Assert.True(LocalBlockListManager.IsPlayerBlocked("111"));
            LocalBlockListManager.UnblockPlayer("111");

            // Setting the path again drops the list in memory, so the next use reads the file.
            LocalBlockListManager.FilePath = _listPath;

            // 111 is still gone after the reload, which shows that UnblockPlayer rewrote the file.
            Assert.False(LocalBlockListManager.IsPlayerBlocked("111"));
            Assert.True(LocalBlockListManager.IsPlayerBlocked("222"));
            LocalBlockListEntry entry = Assert.Single(LocalBlockListManager.GetBlockedPlayers());
            Assert.Equal("Bob", entry.PlayerName);
            Assert.Equal(GamePlatformType.Desktop, entry.PlatformType);
        }

        [Fact]
        public void WithoutAFile_NobodyIsBlocked_AndUnblockingWritesNothing()
        {
            LocalBlockListManager.FilePath = _listPath;

            Assert.Empty(LocalBlockListManager.GetBlockedPlayers());
            Assert.False(LocalBlockListManager.IsPlayerBlocked("111"));

            LocalBlockListManager.UnblockPlayer("111");

            // An unblock that finds nobody to remove does not create the file.
            Assert.False(File.Exists(_listPath));
        }

        [Fact]
        public void GetBlockedPlayers_IsACopy_ThatUnblockingLeavesAlone()
        {
            _temp.WriteFile(Path.Combine("user_data", "blocked_players.json"),
                "[ { \"PlayerId\": \"111\", \"PlayerName\": \"Ann\", \"PlatformType\": 2 } ]");
            LocalBlockListManager.FilePath = _listPath;

            List<LocalBlockListEntry> shown = LocalBlockListManager.GetBlockedPlayers();
            LocalBlockListManager.UnblockPlayer("111");

            // shown still holds Ann after the unblock, so the returned list is separate from the
            // manager's own.
            Assert.Single(shown);
            Assert.Empty(LocalBlockListManager.GetBlockedPlayers());
        }
    }
}
