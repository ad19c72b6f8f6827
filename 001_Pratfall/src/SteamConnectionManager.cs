/*
 * Wraps one outgoing Steam relay connection to the lobby member held in Server. It tracks the
 * connection's status from the connecting, connected and disconnected callbacks. Each state change
 * becomes a connection-issue signal and is then passed to OnConnectionChange. Outgoing data and
 * incoming messages are both copied through the shared ArrayPool, and each rented array is
 * returned before its method ends. Shutdown closes the connection and drops Server and every
 * subscriber, so later state changes reach no handler.
 */
using System;
using System.Buffers;
using System.Collections.Generic;

using Steamworks.Data;
using Steamworks;


public class SteamConnectionManager : ConnectionManager
{
    public NetworkConnectionStatus ConnectionStatus { get; private set; }
    
    /// <summary>
    /// One static pool serves every connection, for both sending and receiving.
    /// </summary>
    public static TrackedArrayPool<byte> ArrayPool { get; } = new TrackedArrayPool<byte>();

    public SteamNetworkLobbyMember Server { get; set; }
    public Action<SteamNetworkLobbyMember, Connection, ConnectionInfo> OnConnectionChange;

    public void Shutdown()
    {
        Close(false, 0, "Closing Connection");

        ConnectionStatus = NetworkConnectionStatus.NotConnected;
        Server = null;
        OnConnectionChange = null;
    }

    public void SendData(ReadOnlyMemory<byte> data, SendType sendType)
    {
        if (!SteamClient.IsValid)
            return;

        byte[] pooledBytes = ArrayPool.Rent(data.Length);
        data.Span.CopyTo(pooledBytes);
        // The count is passed explicitly, so only data.Length bytes are sent even if the rented
        // array is longer.
        var result = Connection.SendMessage(pooledBytes, 0, data.Length, sendType);
        if (result != Result.OK)
        {
            Log.Always($"Send data failed with result: {result}.\nMessage size: {data.Length} (Connection: {Connection.Id})", Log.LogLevel.Warning, "[color=brown]Steam[/color]");
        }
        ArrayPool.Return(pooledBytes);
    }
    public override void OnConnectionChanged(ConnectionInfo info)
    {
        base.OnConnectionChanged(info);

        Log.Always($"SteamConnectionManager connection changed: {info.Identity.SteamId} ({info.State})", Log.LogLevel.Info);

        // Every other state, including a close by the peer, publishes ConnectionIssueResolved, so
        // each change raises exactly one of the two signals.
        if (info.State == ConnectionState.ProblemDetectedLocally)
        {
            Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.ConnectionIssueDetected));
        }
        else
        {
            Network.SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.ConnectionIssueResolved));
        }

        // Server is null after Shutdown, and handlers must accept that.
        OnConnectionChange?.Invoke(Server, Connection, info);
    }
    public override void OnConnecting(ConnectionInfo info)
    {
        base.OnConnecting(info);
        ConnectionStatus = NetworkConnectionStatus.Connecting;
    }
    public override void OnConnected(ConnectionInfo info)
    {
        base.OnConnected(info);
        ConnectionStatus = NetworkConnectionStatus.Connected;
    }
    public override void OnDisconnected(ConnectionInfo info)
    {
        base.OnDisconnected(info);
        ConnectionStatus = NetworkConnectionStatus.NotConnected;
    }

    public override void OnMessage(IntPtr data, int size, long messageNum, long recvTime, int channel)
    {
        base.OnMessage(data, size, messageNum, recvTime, channel);

        byte[] pooledData = ArrayPool.Rent(size);
        System.Runtime.InteropServices.Marshal.Copy(data, pooledData, 0, size);
        // The message is tagged with Server as its sender. The memory is valid only during this
        // call because the array goes back to the pool on the next line, so a consumer that keeps
        // the data must copy it.
        Network.MessageManager.ReceivedMessage(Server, new ReadOnlyMemory<byte>(pooledData, 0, size));
        ArrayPool.Return(pooledData);
    }
}
