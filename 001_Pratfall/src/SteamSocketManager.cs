/*
 * Steam sockets listener that accepts every incoming connection and tracks open connections by the
 * remote Steam id. On send, data is copied into a pooled buffer and sent on the recipient's
 * connection. On receive, native message memory is copied into a pooled buffer and handed to
 * MessageManager together with the sending lobby member. Each state change publishes an
 * issue-detected or issue-resolved signal and is forwarded to OnConnectionChange.
 */
using Steamworks;
using Steamworks.Data;

using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;


public class SteamSocketManager : SocketManager {
    /// <summary>
    /// Static, so a single pool serves every instance, for both sends and receives.
    /// </summary>
    public static TrackedArrayPool<byte> ArrayPool { get; } = new TrackedArrayPool<byte>();

    public Action<Connection, ConnectionInfo> OnConnectionChange;
    /// <summary>
    /// Keyed by the remote Steam id's 64-bit value; entries are added in OnConnected and removed in
    /// OnDisconnected.
    /// </summary>
    private readonly Dictionary<ulong, Connection> _connections = new();
    private SteamNetworkLobbyManager _steamLobbyManager;

    public void Shutdown() {
        DisconnectAll();

        base.Close();
        _connections.Clear();
        _steamLobbyManager = null;
        OnConnectionChange = null;
    }

    public void DisconnectAll(NetworkDisconnectReason reason = NetworkDisconnectReason.Unknown) {
        if (!SteamClient.IsValid) return;
        // Closes every connection in the base Connected collection, passing the reason as the
        // close code.
        foreach (Connection connection in Connected) {
            connection.Close(false, (int)reason, "Closing Connection");
        }
        _connections.Clear();
    }

    public void SendData(SteamId userId, ReadOnlyMemory<byte> data, SendType sendType) {
        if (!SteamClient.IsValid) return;
        
        // Data for a user with no open connection is dropped without any log.
        if (!_connections.TryGetValue(userId.Value, out Connection conn)) {
            return;
        }

        // Rent a buffer from the pool so that we can pin to that buffer, not the users buffer.
        byte[] myBuffer = ArrayPool.Rent(data.Length);
        data.Span.CopyTo(myBuffer);

        // Send the data
        Result result = conn.SendMessage(myBuffer, 0, data.Length, sendType);
        // A failed send is only logged as a warning; it is not retried.
        if (result != Result.OK) {
            Log.Always($"Send data failed with result: {result}.\nMessage size: {data.Length} (Connection: {conn.Id})", Log.LogLevel.Warning, "[color=brown]Steam[/color]");
        }

        // Return the buffer back into the pool for re-use
        ArrayPool.Return(myBuffer);
    }
    
    public override void OnConnectionChanged(Connection connection, ConnectionInfo info) {
        base.OnConnectionChanged(connection, info);
        
        Log.Always($"SteamSocketManager connection changed: {info.Identity.SteamId} ({info.State})");
        // Every state other than ProblemDetectedLocally, including Connected and ClosedByPeer,
        // publishes ConnectionIssueResolved.
        if (info.State == ConnectionState.ProblemDetectedLocally) {
            Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.ConnectionIssueDetected));
        }
        else {
            Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.ConnectionIssueResolved));
        }
        OnConnectionChange?.Invoke(connection, info);
    }
    
    public override void OnConnecting(Connection connection, ConnectionInfo info) {
        base.OnConnecting(connection, info);
        // Every incoming connection is accepted without a check.
        connection.Accept();
    }

    public override void OnConnected(Connection connection, ConnectionInfo info) {
        base.OnConnected(connection, info);
        _connections[info.Identity.SteamId.Value] = connection;
    }

    public override void OnDisconnected(Connection connection, ConnectionInfo info) {
        base.OnDisconnected(connection, info);
        _connections.Remove(info.Identity.SteamId.Value);
    }

    public override void OnMessage(Connection connection, NetIdentity identity, IntPtr data, int size, long messageNum, long recvTime, int channel) {
        base.OnMessage(connection, identity, data, size, messageNum, recvTime, channel);
        
        byte[] buffer = ArrayPool.Rent(size);
        Marshal.Copy(data, buffer, 0, size);
        Network.MessageManager.ReceivedMessage(GetSender(identity), new ReadOnlyMemory<byte>(buffer, 0, size));
        // The buffer goes back to the pool as soon as ReceivedMessage returns, so the receiver
        // must finish with the memory, or copy it, within that call.
        ArrayPool.Return(buffer);
    }

    private SteamNetworkLobbyMember GetSender(NetIdentity identity) {
        // Cached on first use; assumes the active lobby manager is a SteamNetworkLobbyManager. The
        // result is null when the sender is not in LobbyMembers.
        _steamLobbyManager ??= (SteamNetworkLobbyManager)Network.LobbyManager;
        return _steamLobbyManager.GetMember(identity.SteamId);
    }
}
