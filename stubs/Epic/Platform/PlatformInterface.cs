// Stand-in for the Epic Online Services C# SDK (no package registry serves it): Epic.OnlineServices.Platform.PlatformInterface, the SDK's start-up and the platform that hands out every service interface.
// No EOS runtime runs on this machine: Initialize reports NotConfigured and Create yields no platform (null), so no
// PlatformInterface ever exists here. Its members are only what the game calls; the interfaces it would hand out
// report failure on every call.
using Epic.OnlineServices.Connect;
using Epic.OnlineServices.Lobby;
using Epic.OnlineServices.P2P;
using Epic.OnlineServices.Reports;
using Epic.OnlineServices.RTC;
using Epic.OnlineServices.Sanctions;

namespace Epic.OnlineServices.Platform
{
    public sealed class PlatformInterface
    {
        private readonly ConnectInterface _connectInterface = new();
        private readonly LobbyInterface _lobbyInterface = new();
        private readonly P2PInterface _p2pInterface = new();
        private readonly RTCInterface _rtcInterface = new();
        private readonly ReportsInterface _reportsInterface = new();
        private readonly SanctionsInterface _sanctionsInterface = new();

        private PlatformInterface()
        {
        }

        public static Result Initialize(ref InitializeOptions options)
        {
            return Result.NotConfigured;
        }

        public static PlatformInterface Create(ref Options options)
        {
            return null;
        }

        public void Tick()
        {
        }

        public ConnectInterface GetConnectInterface()
        {
            return _connectInterface;
        }

        public LobbyInterface GetLobbyInterface()
        {
            return _lobbyInterface;
        }

        public P2PInterface GetP2PInterface()
        {
            return _p2pInterface;
        }

        public RTCInterface GetRTCInterface()
        {
            return _rtcInterface;
        }

        public ReportsInterface GetReportsInterface()
        {
            return _reportsInterface;
        }

        public SanctionsInterface GetSanctionsInterface()
        {
            return _sanctionsInterface;
        }
    }
}
