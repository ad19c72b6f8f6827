using Xunit;

namespace Tests.Networking
{
    // The offline backend as far as it runs without the engine. CreateLobby and JoinLobby stop
    // here: they load prefab data through Network.PrefabManager, and Network's static setup asks
    // the engine for its physics tick rate, so the lobby status change, the Ready signal and frames
    // are not reached.
    public class OfflineLobbyTests
    {
        [Fact]
        public void OfflineLobby_LocalMemberOwnsTheLobby_AndConnectsToItself()
        {
            var lobbyManager = new OfflineNetworkLobbyManager();
            var connectionManager = new OfflineNetworkConnectionManager();

            var local = lobbyManager.LocalLobbyMember;
            Assert.NotNull(local);
            Assert.Same(local, lobbyManager.LobbyOwner);
            Assert.True(lobbyManager.IsLobbyOwner);
            Assert.Equal(new[] { local }, lobbyManager.LobbyMembers);
            Assert.NotNull(lobbyManager.CurrentLobby);
            Assert.False(lobbyManager.IsSupportingMultiplayer());
            Assert.False(lobbyManager.IsInLobby);
            Assert.True(lobbyManager.CanCreateOrJoinLobby());

            Assert.Same(local, lobbyManager.GetMemberByIndex(1));
            Assert.Null(lobbyManager.GetMemberByIndex(0));
            Assert.Null(lobbyManager.GetMemberByIndex(2));
            Assert.Same(local, lobbyManager.GetMemberByUserId("anyone"));
            // The local member already holds index 1, which it keeps.
            Assert.Equal((byte)1, lobbyManager.CreateMemberIndex(local));

            Assert.Equal(NetworkConnectionBackendType.Offline, connectionManager.GetBackendType());
            Assert.True(connectionManager.IsInitialized());
            Assert.True(connectionManager.CanHost);
            Assert.False(connectionManager.IsReady);

            bool? connected = null;
            INetworkLobbyMember connectedMember = null;
            connectionManager.Connect(local, (success, member) => { connected = success; connectedMember = member; });
            Assert.True(connected);
            Assert.Same(local, connectedMember);

            NetworkNatType? natType = null;
            connectionManager.UpdateNatType(type => natType = type);
            Assert.Equal(NetworkNatType.NotSupported, natType);
        }

        [Fact]
        public void OfflineLobby_MemberDataRoundTrips_AndCleanupRestoresTheLobby()
        {
            var lobbyManager = new OfflineNetworkLobbyManager();
            var local = lobbyManager.LocalLobbyMember;

            var writer = new ByteBufferWriter(16);
            local.GetNetworkLobbyMemberData().Serialize(writer);
            var reader = new ByteBufferReader(0);
            reader.Replace(writer.Buffer.ToMemory().ToArray());
            var data = new NetworkLobbyMemberData();
            data.Deserialize(reader);
            Assert.Equal(("Offline", (byte)1), (data.UserId, data.Index));

            // A shutdown cleans the lobby up; the offline lobby is ready for the next session.
            lobbyManager.Cleanup();
            Assert.Equal(NetworkLobbyManagerStatus.Ready, lobbyManager.Status);
            Assert.Same(local, lobbyManager.LocalLobbyMember);
            Assert.Same(local, lobbyManager.LobbyOwner);
            Assert.True(lobbyManager.IsLobbyOwner);
            Assert.Equal(new[] { local }, lobbyManager.LobbyMembers);
        }
    }
}
