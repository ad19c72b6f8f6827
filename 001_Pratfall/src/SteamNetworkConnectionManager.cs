/*
 * Runs peer-to-peer networking over Steam relay sockets. The constructor opens a relay socket,
 * which the lobby owner uses to send to members. When this side is not the owner, Connect opens
 * per-member client connections instead. Each connect attempt is watched by a Job that ends it
 * once the connection succeeds, fails or is replaced. Poll drains the socket and every connected
 * client, Flush pushes queued data out, and Cleanup shuts connections down and cancels pending
 * connect jobs. Each socket-facing entry point returns early while SteamClient is not valid, and
 * errors from single connections are swallowed so one peer cannot stop a loop.
 */
using System;
using System.Collections.Generic;

using Steamworks;

using Epic.OnlineServices.P2P;

public class SteamNetworkConnectionManager : NetworkConnectionManagerBase
{
    /// <summary>
    /// Holds only client connections that reached the connected state through Connect; Poll and
    /// Flush read this list, so pending attempts are never polled.
    /// </summary>
    private readonly List<SteamConnectionManager> _connections = new(8);
    /// <summary>
    /// Connect jobs still waiting for their connection to settle; each job removes itself when it
    /// finishes, and Cleanup cancels any left.
    /// </summary>
    private readonly List<JobHandle> _activeJobs = new List<JobHandle>();
    /// <summary>
    /// Relay socket made by StartServer; it stays null if creation failed or after StopServer, and
    /// the null-conditional calls then silently skip owner sends and socket reads.
    /// </summary>
    private SteamSocketManager _socketManager;

    public override NetworkConnectionBackendType GetBackendType()
    {
        return NetworkConnectionBackendType.Steam;
    }
    public override string GetLocalUserId()
    {
        return Steam.UserId.Value.ToString();
    }

    public override bool IsInitialized()
    {
        return true;
    }

    /// <summary>
    /// The socket is built at construction, so CanHost is known as soon as the manager exists.
    /// </summary>
    public SteamNetworkConnectionManager()
    {
        SetupDebugging();
        StartServer();
    }

    ~SteamNetworkConnectionManager()
    {
        Cleanup();
        StopServer();
    }

    public override void Cleanup()
    {
        base.Cleanup();

        if (!SteamClient.IsValid)
            return;

        // Flushing first pushes data already queued on each connection out before the connections
        // are shut down.
        Flush();

        foreach (SteamConnectionManager connection in _connections)
        {
            // Each shutdown is wrapped so one failing connection does not keep the rest from being
            // closed.
            try
            {
                connection?.Shutdown();
            }
            catch
            {

            }
        }

        _connections.Clear();

        foreach (JobHandle handle in _activeJobs)
        {
            // The copy is needed because a foreach iteration variable cannot be passed by ref.
            JobHandle handleCopy = handle;
            Job.Cancel(ref handleCopy);
        }
        _activeJobs.Clear();
    }

    public override void Poll()
    {
        base.Poll();

        if (!SteamClient.IsValid)
            return;

        // Socket receive errors are swallowed so the client connections are still read this frame.
        try
        {
            _socketManager?.Receive();
        }
        catch
        {

        }


        // Iterating backward keeps the loop from skipping or overrunning if the list shrinks while
        // a connection is being read.
        for (int i = _connections.Count - 1; i >= 0; i--)
        {
            try
            {
                SteamConnectionManager connection = _connections[i];
                // The property pattern also skips null entries as well as connections that are not
                // connected.
                if (connection is { Connected: true })
                {
                    connection.Receive();
                }
            }
            catch
            {

            }
        }
    }

    public override void Flush()
    {
        base.Flush();

        if (!SteamClient.IsValid)
            return;

        for (int i = _connections.Count - 1; i >= 0; i--)
        {
            try
            {
                SteamConnectionManager connection = _connections[i];
                if (connection is { Connected: true })
                {
                    connection.Connection.Flush();
                }
            }
            catch
            {

            }
        }
    }

    private void StartServer()
    {
        // With this guard a second call while a socket exists does nothing.
        if (!SteamClient.IsValid || _socketManager != null)
            return;

        try
        {
            _socketManager = SteamNetworkingSockets.CreateRelaySocket<SteamSocketManager>();
            // CanHost becomes true only after the socket was created; any exception from creation
            // leaves it false and logs an error.
            CanHost = true;
        }
        catch
        {
            CanHost = false;
            Log.Error($"Failed to start socket server", "[color=brown]Steam[/color]");
        }
    }

    private void StopServer()
    {
        if (!SteamClient.IsValid || _socketManager == null)
            return;

        _socketManager.Shutdown();
        _socketManager = null;
        CanHost = false;
    }

    /// <summary>
    /// Opens a client relay connection to a member and reports the outcome later, from a Job that
    /// runs until the attempt settles. Non-Steam members, the own ID and ID 0 return without
    /// calling onComplete. A member that already has a connection, pending or live, gets false at
    /// once.
    /// </summary>
    public override void Connect(INetworkLobbyMember member, Action<bool, INetworkLobbyMember> onComplete = null)
    {
        if (!SteamClient.IsValid)
            return;

        if (member is SteamNetworkLobbyMember steamMember)
        {
            // Ignore attempts to connect to own ID.
            if (steamMember.UserId == Steam.UserId || steamMember.UserId == 0)
                return;

            if (steamMember.Connection == null)
            {
                var userId = steamMember.UserId;
                steamMember.Connection = SteamNetworkingSockets.ConnectRelay<SteamConnectionManager>(userId);
                // Server is set at once so state changes and messages from this connection are
                // tied to the member.
                steamMember.Connection.Server = steamMember;
                // Captures this attempt, so the job can tell whether Disconnect or another path
                // has since replaced or cleared steamMember.Connection.
                SteamConnectionManager pendingConnection = steamMember.Connection;
                bool connectFailed = false;
                // Maps Steam states onto the member's Status. ClosedByPeer and
                // ProblemDetectedLocally also set connectFailed, which the job reads on its next
                // run. Any other state leaves Status as it was.
                steamMember.Connection.OnConnectionChange += (lobbyMember, connection, connectionInfo) =>
                {
                    if (connectionInfo.State == ConnectionState.Connected)
                    {
                        lobbyMember.Status = NetworkConnectionStatus.Connected;
                    }
                    else if (connectionInfo.State == ConnectionState.Connecting ||
                             connectionInfo.State == ConnectionState.FindingRoute)
                    {
                        lobbyMember.Status = NetworkConnectionStatus.Connecting;
                    }
                    else if (connectionInfo.State == ConnectionState.ClosedByPeer ||
                             connectionInfo.State == ConnectionState.ProblemDetectedLocally)
                    {
                        lobbyMember.Status = NetworkConnectionStatus.NotConnected;
                        connectFailed = true;
                    }
                };

                _activeJobs.Add(Job.Create((job, dt) =>
                {
                    // The attempt was superseded, so the job ends quietly and onComplete is never
                    // called for it.
                    if (steamMember.Connection != pendingConnection)
                    {
                        _activeJobs.Remove(job);
                        Job.Complete(ref job);
                        return;
                    }

                    if (connectFailed)
                    {
                        _activeJobs.Remove(job);
                        Job.Complete(ref job);

                        // The connection is cleared before shutdown so a later Connect can try
                        // this member again.
                        steamMember.Connection = null;
                        try
                        {
                            pendingConnection.Shutdown();
                        }
                        catch
                        {
                            //ignore already disconnected.
                        }

                        onComplete?.Invoke(false, steamMember);
                        return;
                    }

                    // Success is decided by the Steam connection's Connected flag, not by the
                    // member's Status; only now does the connection join _connections.
                    if (steamMember.Connection.Connected)
                    {
                        _activeJobs.Remove(job);
                        Job.Complete(ref job);

                        _connections.Add(steamMember.Connection);

                        onComplete?.Invoke(true, steamMember);

                        // Only a connection to the lobby owner starts a handshake; connections to
                        // other members just report success.
                        if (Equals(Network.LobbyManager.LobbyOwner, member))
                        {
                            Network.HandshakeHandler.RequestHandshake(member, ProcessHandshakeResponse);
                        }
                    }

                }));
            }
            else
            {
                onComplete?.Invoke(false, steamMember);
            }
        }
    }

    /// <summary>
    /// Removes the member's client connection from polling and then shuts it down. onComplete gets
    /// true whenever a connection existed, even if Shutdown threw, in which case Connection stays
    /// set; a member with no connection gets false.
    /// </summary>
    public override void Disconnect(INetworkLobbyMember member, Action<bool> onComplete = null)
    {
        if (!SteamClient.IsValid)
            return;

        if (member is SteamNetworkLobbyMember steamMember)
        {
            // Ignore attempts to disconnect own ID.
            if (steamMember.UserId == Steam.UserId || steamMember.UserId == 0)
                return;

            if (steamMember.Connection != null)
            {
                _connections.Remove(steamMember.Connection);

                try
                {
                    steamMember.Connection.Shutdown();
                    steamMember.Connection = null;
                }
                catch
                {
                    //ignore already disconnected.
                }

                onComplete?.Invoke(true);
            }
            else
            {
                onComplete?.Invoke(false);
            }
        }
    }

    /// <summary>
    /// Routes by role. The lobby owner sends through the relay socket, addressed by Steam user ID,
    /// while any other peer writes on its own client connection to that member. A null Receiver
    /// broadcasts to every non-local Steam member that is connected, or to all of them when
    /// AllowSendToNotConnectedConnections is set.
    /// </summary>
    protected override void InternalSendData(NetworkMessageSendParams sendParams)
    {
        if (!SteamClient.IsValid)
            return;

        SendType sendType = GetSendType(sendParams.SendOption);

        if (sendParams.Receiver == null)
        {
            foreach (INetworkLobbyMember member in Network.LobbyManager.LobbyMembers)
            {
                if (member.Status == NetworkConnectionStatus.Connected ||
                    sendParams.AllowSendToNotConnectedConnections)
                {
                    if (!member.IsLocal)
                    {
                        if (member is SteamNetworkLobbyMember steamMember)
                        {
                            try
                            {
                                if (Network.LobbyManager.IsLobbyOwner)
                                {
                                    _socketManager?.SendData(steamMember.UserId, sendParams.Data, sendType);
                                }
                                else
                                {
                                    // When this member has no client connection, Connection is
                                    // null; the exception this raises is swallowed, so the member
                                    // is skipped.
                                    steamMember.Connection.SendData(sendParams.Data, sendType);
                                }
                            }
                            catch
                            {
                                // ignore.
                            }
                        }
                    }
                }
            }
        }
        else if (sendParams.Receiver.Status == NetworkConnectionStatus.Connected ||
                 sendParams.AllowSendToNotConnectedConnections)
        {
            if (!sendParams.Receiver.IsLocal)
            {
                if (sendParams.Receiver is SteamNetworkLobbyMember steamMember)
                {
                    try
                    {
                        if (Network.LobbyManager.IsLobbyOwner)
                        {
                            _socketManager?.SendData(steamMember.UserId, sendParams.Data, sendType);
                        }
                        else
                        {
                            steamMember.Connection.SendData(sendParams.Data, sendType);
                        }
                    }
                    catch
                    {
                        // ignore.
                    }
                }
                return;
            }
        }
    }

    private static void SetupDebugging()
    {
        // Only levels from 1 up to Everything are applied; for example 0, or a value above
        // Everything, leaves Steam's debug level and output handler untouched.
        if (Network.DebugLevel > 0 && Network.DebugLevel <= (int)NetDebugOutput.Everything)
        {
            SteamNetworkingUtils.DebugLevel = (NetDebugOutput)Network.DebugLevel;
            Log.Always($"Set Steam Networking debug level: {SteamNetworkingUtils.DebugLevel}", Log.LogLevel.Info, "[color=brown]Steam[/color]");
            SteamNetworkingUtils.OnDebugOutput += (nType, str) =>
            {
                Log.Always($"{nType}: {str}", GetLogLevel(nType), "[color=brown]Steam[/color]");
            };
        }
    }

    /// <summary>
    /// Errors and bugs log as errors, important and warning messages log as warnings, and all other
    /// output logs as info.
    /// </summary>
    private static Log.LogLevel GetLogLevel(NetDebugOutput output)
    {
        return output switch
        {
            NetDebugOutput.Error         => Log.LogLevel.Error,
            NetDebugOutput.Bug           => Log.LogLevel.Error,
            NetDebugOutput.Important     => Log.LogLevel.Warning,
            NetDebugOutput.Warning       => Log.LogLevel.Warning,
            _                            => Log.LogLevel.Info,
        };
    }

    public override void UpdateNatType(Action<NetworkNatType> onComplete = null)
    {
        // A known NAT type is returned at once. Unknown and NotSupported trigger a fresh query
        // through the EOS P2P interface, which is converted with the EOS manager's mapping before
        // it is passed to onComplete.
        if (NatType != NetworkNatType.Unknown && NatType != NetworkNatType.NotSupported)
        {
            onComplete?.Invoke(NatType);
            return;
        }

        EosP2PManager.GetNatType((natType) =>
        {
            onComplete?.Invoke(EosNetworkConnectionManager.ConvertNatType(natType));
        });
    }

    /// <summary>
    /// Only Reliable maps to reliable sends; Unreliable and any other option fall back to
    /// unreliable.
    /// </summary>
    private static SendType GetSendType(NetworkMessageSendOption sendOption)
    {
        switch (sendOption)
        {
            case NetworkMessageSendOption.Reliable:
                return SendType.Reliable;
            case NetworkMessageSendOption.Unreliable:
            default:
                return SendType.Unreliable;
        }
    }

    /// <summary>
    /// Every state other than Connecting and Connected, including FindingRoute, maps to
    /// NotConnected, whereas the Connect handler treats FindingRoute as connecting.
    /// </summary>
    public static NetworkConnectionStatus ConvertConnectionStateToStatus(ConnectionState state)
    {
        return state switch
        {
            ConnectionState.Connecting => NetworkConnectionStatus.Connecting,
            ConnectionState.Connected => NetworkConnectionStatus.Connected,
            _ => NetworkConnectionStatus.NotConnected,
        };
    }
}
