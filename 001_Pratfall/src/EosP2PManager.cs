/*
 * Moves byte payloads between the local user and remote peers over one EOS P2P socket, sending
 * payloads up to the configured chunk size whole on channel 0 and larger ones as headered chunks
 * on channel 1. Initialize needs EosManager logged in, since it registers connection-request and
 * close notifications for EosManager.LocalUser and accepts every incoming request. Receive is
 * polled to drain queued packets into one shared buffer; whole packets go straight to
 * OnPacketReceived, while chunks pass through a reassembler keyed by sender that raises the event
 * only once a payload is complete. Cleanup resets the packet counter and reassembler and flushes
 * remembered peers' queues.
 */
using Epic.OnlineServices;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public static class EosP2PManager
{
    public static bool IsInitialized { get; private set; }
    /// <summary>
    /// Each chunk starts with three bytes: packet number, chunk index and chunk count.
    /// </summary>
    private const int ChunkHeaderSize = 3;
    public static Action<Epic.OnlineServices.ProductUserId> OnConnectionAccepted;
    public static Action<Epic.OnlineServices.ProductUserId, Epic.OnlineServices.P2P.ConnectionClosedReason> OnConnectionClosed;
    public static Action<Epic.OnlineServices.ProductUserId, byte, Epic.OnlineServices.P2P.SocketId, ReadOnlyMemory<byte>> OnPacketReceived; // Chunked packets already reassembled

    private static readonly HashSet<Epic.OnlineServices.ProductUserId> OtherUsers = new();
    /// <summary>
    /// Reused for every received packet, so the memory passed to OnPacketReceived for a whole
    /// packet is overwritten by the next receive; listeners must copy it to keep it.
    /// </summary>
    private static ArraySegment<byte> _buffer;
    private static Epic.OnlineServices.P2P.SocketId _socketId;
    private static readonly EosChunkReassembler ChunkReassembler = new();
    /// <summary>
    /// Filled by reference by ReceivePacket with the sender of the packet just read.
    /// </summary>
    private static Epic.OnlineServices.ProductUserId _sender;
    /// <summary>
    /// Number stamped on every chunk of one chunked payload; IncrementPacketCount wraps it from 255
    /// back to 0.
    /// </summary>
    private static byte _packetCount;
    /// <summary>
    /// Set while a NAT query is in flight so GetNatType does not start a second one.
    /// </summary>
    private static bool _isCheckingNatType = false;

    public static void Initialize()
    {
        // A repeated call keeps the first buffer and socket, so later config changes are not
        // picked up.
        if (IsInitialized) return;
        IsInitialized = true;

        _buffer = new ArraySegment<byte>(new byte[EosManager.Config.BufferSize]);
        _socketId = new Epic.OnlineServices.P2P.SocketId() { SocketName = EosManager.Config.SocketName };

        // Takes effect only if EosManager is already initialized; otherwise SetRelayServerControl
        // returns without changing anything.
        SetRelayServerControl(EosManager.Config.ForceRelay ? Epic.OnlineServices.P2P.RelayControl.ForceRelays : Epic.OnlineServices.P2P.RelayControl.AllowRelays);

        SetupEvents();
    }

    private static void SetupEvents()
    {
        Epic.OnlineServices.P2P.AddNotifyPeerConnectionRequestOptions requestOptions = new()
        {
            LocalUserId = EosManager.LocalUser,
            SocketId = _socketId
        };

        EosManager.Platform.GetP2PInterface().AddNotifyPeerConnectionRequest(ref requestOptions, null, (ref Epic.OnlineServices.P2P.OnIncomingConnectionRequestInfo incoming) =>
        {
            // Only peers that requested a connection are recorded here, and Cleanup clears queues
            // for just these peers.
            OtherUsers.Add(incoming.RemoteUserId);

            Epic.OnlineServices.P2P.AcceptConnectionOptions acceptOptions = new()
            {
                LocalUserId = EosManager.LocalUser,
                RemoteUserId = incoming.RemoteUserId,
                SocketId = _socketId
            };

            EosManager.Platform.GetP2PInterface().AcceptConnection(ref acceptOptions);

            OnConnectionAccepted?.Invoke(incoming.RemoteUserId);
        });

        Epic.OnlineServices.P2P.AddNotifyPeerConnectionClosedOptions closeOptions = new()
        {
            LocalUserId = EosManager.LocalUser,
            SocketId = _socketId
        };

        EosManager.Platform.GetP2PInterface().AddNotifyPeerConnectionClosed(ref closeOptions, null, (ref Epic.OnlineServices.P2P.OnRemoteConnectionClosedInfo closed) =>
        {
            OnConnectionClosed?.Invoke(closed.RemoteUserId, closed.Reason);
        });
    }

    public static void Cleanup()
    {
        // After this reset the next chunked payload is numbered 1, because IncrementPacketCount
        // runs before its chunks are sent.
        _packetCount = 0;
        ChunkReassembler.Clear();

        foreach (var user in OtherUsers)
        {
            Epic.OnlineServices.P2P.ClearPacketQueueOptions clearOptions = new Epic.OnlineServices.P2P.ClearPacketQueueOptions()
            {
                LocalUserId = EosManager.LocalUser,
                RemoteUserId = user,
                SocketId = _socketId
            };

            EosManager.Platform.GetP2PInterface().ClearPacketQueue(ref clearOptions);
        }

        OtherUsers.Clear();
    }

    public static void Receive()
    {
        if (!IsInitialized) return;
        if (!EosManager.IsLoggedIn) return;

        ReceivePacket();
    }

    public static bool SendPackage(Epic.OnlineServices.ProductUserId target, Epic.OnlineServices.P2P.PacketReliability reliability, ReadOnlyMemory<byte> payload)
    {
        // The upper bound keeps the chunk count within a byte: with a chunk size of 1000, 254,999
        // bytes give 255 chunks and pass, while 255,000 bytes are rejected.
        if (payload.Length == 0 || payload.Length >= (EosManager.Config.PacketChunkSize * 255)) // Max chunks = 255;
        {
            Log.Error($"Invalid payload size:\n{payload.Length}", "[color=brown]EOS[/color]");
            return false;
        }

        // Get array segment from memory if possible
        if (!MemoryMarshal.TryGetArray(payload, out ArraySegment<byte> payloadSegment))
        {
            Log.Error("Failed to get array segment from memory", "[color=brown]EOS[/color]");
            return false;
        }

        int chunkSize = EosManager.Config.PacketChunkSize;

        // Send message without chunking
        if (payload.Length <= chunkSize)
        {
            Epic.OnlineServices.P2P.SendPacketOptions options = new()
            {
                LocalUserId = EosManager.LocalUser,
                RemoteUserId = target,
                SocketId = _socketId,
                Channel = 0, // 0 = Entire Packet, 1 = Chunked Packet
                Data = payloadSegment,
                Reliability = reliability,
                AllowDelayedDelivery = true
            };

            var result = EosManager.Platform.GetP2PInterface().SendPacket(ref options);
            if (result != Epic.OnlineServices.Result.Success)
                Log.Error("Failed to send single package", "[color=brown]EOS[/color]");

            return result == Epic.OnlineServices.Result.Success;
        }

        // Send message with chunking
        IncrementPacketCount();
        byte chunkIndex = 0;
        // Example: 2,500 bytes with a chunk size of 1000 give 3 chunks of 1000, 1000 and 500
        // bytes, with indices 0, 1 and 2.
        byte chunkCount = (byte)GetChunkCount(payload.Length, chunkSize);

        // Send out the chunks
        for (int i = 0; i < payload.Length;)
        {
            // Get size of the next chunk
            int nextChunkSize = Math.Min(chunkSize, payload.Length - i);

            // Create chunk header
            byte[] chunk = new byte[nextChunkSize + ChunkHeaderSize];

            // Fill chunk header [(Packet Count - Chunk Index - Chunk Count) - Chunk Data]
            chunk[0] = _packetCount;
            // The index and count let the reassembler place each piece and know when the payload
            // is complete.
            chunk[1] = chunkIndex;
            chunk[2] = chunkCount;

            // Copy data segment into data after header
            Buffer.BlockCopy(payloadSegment.ToArray(), i, chunk, ChunkHeaderSize, nextChunkSize);

            // Send this chunk
            Epic.OnlineServices.P2P.SendPacketOptions chunkOptions = new()
            {
                LocalUserId = EosManager.LocalUser,
                RemoteUserId = target,
                SocketId = _socketId,
                Channel = 1, // 0 = Entire Packet, 1 = Chunked Packet
                Data = new ArraySegment<byte>(chunk),
                Reliability = Epic.OnlineServices.P2P.PacketReliability.ReliableOrdered,
                AllowDelayedDelivery = true
            };

            if (EosManager.Platform.GetP2PInterface().SendPacket(ref chunkOptions) != Epic.OnlineServices.Result.Success)
            {
                Log.Error($"Failed to send chunk:\n{chunkIndex} of {chunkCount}", "[color=brown]EOS[/color]");
                // Stops at the first failed chunk; the chunks already sent are not recalled.
                return false;
            }

            i += nextChunkSize;
            chunkIndex++;
        }

        return true;
    }

    private static int GetChunkCount(int payloadLength, int chunkSize = 1000)
    {
        if (payloadLength <= 0) return 0;
        // Ceiling division: 2,001 bytes with a chunk size of 1000 give (2001 + 999) / 1000 = 3.
        return (payloadLength + chunkSize - 1) / chunkSize;
    }

    private static void IncrementPacketCount()
    {
        if (_packetCount == 255)
        {
            _packetCount = 0;
            return;
        }

        _packetCount++;
    }

    private static void ReceivePacket()
    {
        Epic.OnlineServices.P2P.ReceivePacketOptions options = new()
        {
            LocalUserId = EosManager.LocalUser,
            MaxDataSizeBytes = EosManager.Config.MaxDataSizePerPacket
        };

        // Starts from the local socket and is overwritten by each ReceivePacket call with the
        // socket the packet came in on.
        Epic.OnlineServices.P2P.SocketId socketIdResult = _socketId;
        // Keeps reading until ReceivePacket stops returning Success, so one call empties the whole
        // queue.
        while (EosManager.Platform.GetP2PInterface().ReceivePacket(ref options, ref _sender, ref socketIdResult, out byte channel, _buffer, out uint bytesWritten) == Epic.OnlineServices.Result.Success)
        {
            if (channel == 0) // Handle packet without chunks
            {
                OnPacketReceived?.Invoke(_sender, channel, socketIdResult, _buffer.AsMemory(0, (int)bytesWritten));
            }
            else if (channel == 1) // Handle chunked packet
            {
                // Keys by the sender's string form so chunks from different peers are rebuilt
                // separately; the event fires only when the final missing chunk arrives.
                if (ChunkReassembler.TryAddChunk(_sender.ToString(), _buffer.AsSpan(0, (int)bytesWritten), out var finalBuffer))
                {
                    OnPacketReceived?.Invoke(_sender, channel, socketIdResult, finalBuffer);
                }
            }
        }
    }

    public static void SetRelayServerControl(Epic.OnlineServices.P2P.RelayControl relayControl)
    {
        if (!EosManager.IsInitialized) return;

        Epic.OnlineServices.P2P.SetRelayControlOptions options = new()
        {
            RelayControl = relayControl
        };

        EosManager.Platform.GetP2PInterface().SetRelayControl(ref options);
    }

    public static Epic.OnlineServices.P2P.RelayControl GetRelayServerControl()
    {
        // NoRelays is returned as a placeholder when EOS is not initialized, not as a queried
        // setting.
        if (!EosManager.IsInitialized) return Epic.OnlineServices.P2P.RelayControl.NoRelays;

        Epic.OnlineServices.P2P.GetRelayControlOptions options = new();
        EosManager.Platform.GetP2PInterface().GetRelayControl(ref options, out Epic.OnlineServices.P2P.RelayControl outRelayControl);

        return outRelayControl;
    }

    public static void GetNatType(Action<Epic.OnlineServices.P2P.NATType> onComplete)
    {
        // Unknown stands for both "not initialized" and "a query is already running".
        if (!IsInitialized || _isCheckingNatType)
        {
            onComplete?.Invoke(Epic.OnlineServices.P2P.NATType.Unknown);
            return;
        }

        _isCheckingNatType = true;
        Epic.OnlineServices.P2P.QueryNATTypeOptions natTypeOptions = new();
        EosManager.Platform.GetP2PInterface().QueryNATType(ref natTypeOptions, null, (ref Epic.OnlineServices.P2P.OnQueryNATTypeCompleteInfo data) =>
        {
            // The flag is cleared before the callback runs, so the callback can start a new query.
            _isCheckingNatType = false;
            onComplete?.Invoke(data.NATType);
        });
    }
}
