/*
 * Drives the network tick. Physics ticks are counted until a network frame is due; then one
 * reliable and one unreliable frame are written and sent, and queued frames from each sender are
 * applied. Each frame holds spawn, var and event sections, each prefixed by a packed count, and is
 * read back in the same order. Received payloads stay in pooled arrays inside per-sender jitter
 * buffers until ApplyFrameData or CleanupFrame returns them. A session id lets receivers ignore
 * frames from an older session.
 */
using System;
using System.Collections.Generic;
using Godot;
public class NetworkUpdateManager
{
    /// <summary>
    /// Raised at the start of every frame build, before any section is written, with whether the
    /// frame is a full frame.
    /// </summary>
    public static Action<bool> OnNetworkFrameBegin;
    
    /// <summary>
    /// Pool for copies of uncompressed incoming frames. Compressed frames use
    /// NetworkDataCompressor's pool instead, and CleanupFrame relies on that split.
    /// </summary>
    public static TrackedArrayPool<byte> ArrayPool { get; } = new(null);

    // An LZ4 block never expands to more than 255 bytes per compressed byte.
    private const int MaxLz4ExpansionRatio = 255;

    /// <summary>
    /// Physics ticks per network frame, by integer division: 60 ticks at 30 updates gives 2. A
    /// result of 0 makes every tick send.
    /// </summary>
    private readonly int _targetFrames;
    
    private readonly ByteBufferWriter _writer = new(10240); // 10 KB
    private readonly ByteBufferReader _reader = new(0);

    /// <summary>
    /// Scratch list shared by the send side (vars to write) and the receive side (vars to apply).
    /// Each use clears it when done.
    /// </summary>
    private readonly List<NetworkVarBase> _tempVars = new(128);

    private readonly Dictionary<byte, NetworkFrameJitterBuffer> _reliableJitterBuffers = new();
    private readonly Dictionary<byte, NetworkFrameJitterBuffer> _unreliableJitterBuffers = new();

    private int _passedFrames;
    private double _networkDelta;

    public uint NetworkFrameCount { get; private set; }
    public double NetworkTime { get; private set; }
    public bool HasReceivedFullState { get; set; }
    public ushort SessionId { get; private set; }

    public bool IsCreatingFrame { get; private set; }
    public bool IsApplyingFrame { get; private set; }

    public NetworkUpdateManager(int updatesPerSecond = 30)
    {
        _targetFrames = Engine.GetPhysicsTicksPerSecond() / updatesPerSecond;
    }

    /// <summary>
    /// Clears every jitter buffer before dropping the dictionaries, so their pooled arrays return
    /// to the pool.
    /// </summary>
    public void Cleanup()
    {
        NetworkFrameCount = 0;
        NetworkTime = 0;
        HasReceivedFullState = false;
        SessionId = 0;

        _tempVars.Clear();

        _passedFrames = 0;
        _networkDelta = 0;

        IsCreatingFrame = false;
        IsApplyingFrame = false;

        _writer.SeekZero();
        _reader.SeekZero();

        foreach (var kv in _reliableJitterBuffers)
        {
            kv.Value.Clear();
        }
        _reliableJitterBuffers.Clear();

        foreach (var kv in _unreliableJitterBuffers)
        {
            kv.Value.Clear();
        }
        _unreliableJitterBuffers.Clear();
    }

    /// <summary>
    /// Time and delta accumulate on every tick. Pings, frame exchange and cache application run
    /// only once _passedFrames reaches _targetFrames.
    /// </summary>
    public void NetworkUpdate(double delta)
    {
        if (!Network.ConnectionManager.IsReady) return;

        Network.VoiceManager.Update(delta);

        NetworkTime += delta;

        _passedFrames++;
        _networkDelta += delta;

        if (_passedFrames < _targetFrames) return;

        // Receives the delta summed over all ticks since the last network frame.
        Network.ConnectionManager.PingAllPlayer(_networkDelta);

        UpdateNetworkFrames();
        
        // Runs after the incoming frames, including any var data they stored in the cache because
        // the target var did not exist.
        Network.CacheManager.ApplyData();
    }

    /// <summary>
    /// Both outgoing frames are written and sent before any received frame is applied. The phase
    /// flags tell other code which step is running. The counters reset here to start the next
    /// interval.
    /// </summary>
    private void UpdateNetworkFrames()
    {
        Network.ComponentManager.SortNetworkComponents();

        IsCreatingFrame = true;
        
        CreateAndSendNetworkFrame(NetworkFrameUpdateParams.DefaultReliable);
        // The reliable frame is written first and clears the pending spawn data, so the unreliable
        // frame normally carries none.
        CreateAndSendNetworkFrame(NetworkFrameUpdateParams.DefaultUnreliable);
        
        IsCreatingFrame = false;
        IsApplyingFrame = true;
        
        foreach (var kv in _reliableJitterBuffers)
        {
            kv.Value.ApplyFrames();
        }

        foreach (var kv in _unreliableJitterBuffers)
        {
            kv.Value.ApplyFrames();
        }
        
        Network.ComponentManager.UpdateReparentingQueue();
        
        IsApplyingFrame = false;

        _networkDelta = 0;
        _passedFrames = 0;
    }

    /// <summary>
    /// Rewinds the shared writer and writes spawns, vars and events in the order the Read methods
    /// expect. A frame with nothing in any section is not sent. The method exits early without a
    /// local lobby member, whose index the authority checks need.
    /// </summary>
    public void CreateAndSendNetworkFrame(NetworkFrameUpdateParams updateParams)
    {
        if (Network.LobbyManager.LocalLobbyMember == null) return;

        _writer.SeekZero();

        var frameData = new NetworkFrameData
        {
            IsFullFrame = updateParams.SendFullState,
            SendOption = updateParams.SendOption,
            Receiver = updateParams.TargetPlayer,
        };

        OnNetworkFrameBegin?.Invoke(frameData.IsFullFrame);

        WriteSpawnData(ref frameData);
        WriteNetworkVars(ref frameData);
        WriteNetworkEvents(ref frameData);

        if (frameData.HasData())
        {
            SendMessage(frameData);
        }
    }

    #region Spawn

    private void WriteSpawnData(ref NetworkFrameData frameData)
    {
        // Only the lobby owner sends the full spawn list, and only in a full frame. Every other
        // case sends just the pending spawns.
        var spawns = frameData.IsFullFrame && Network.LobbyManager.IsLobbyOwner
            ? Network.ComponentManager.GetFullSpawnData()
            : Network.ComponentManager.GetSpawnData();

        var spawnCount = spawns.Count;
        var sizeMarker = ByteBufferSizeMarker.Create(_writer);

        _writer.WritePackedUInt32((uint)spawnCount);

        for (var i = 0; i < spawnCount; i++)
        {
            spawns[i].Serialize(_writer);
        }

        frameData.SpawnsCount = spawnCount;
        frameData.SpawnsDataSize = sizeMarker.GetSize();

        // Full frames leave the pending spawns in place, so the next delta frame still sends them.
        if (!frameData.IsFullFrame) Network.ComponentManager.ClearSpawnData();

        // Spawns force the reliable channel. The var and event sections read SendOption
        // afterwards, so they then select reliable vars and events too.
        if (spawnCount > 0) frameData.SendOption = NetworkMessageSendOption.Reliable;
    }

    #endregion

    #region NetworkVars

    private void WriteNetworkVars(ref NetworkFrameData frameData)
    {
        var networkComponents = Network.ComponentManager.GetNetworkComponents();

        var networkComponentsCount = networkComponents.Count;
        var skipNetworkId = NetworkId.Invalid;

        var isFullFrame = frameData.IsFullFrame;
        var sendOption = frameData.SendOption;
        var localMemberIndex = Network.LobbyManager.LocalLobbyMember.Index;

        // Collect which vars we need to send
        for (var netCompsIdx = 0; netCompsIdx < networkComponentsCount; netCompsIdx++)
        {
            var networkComponent = networkComponents[netCompsIdx];
            // Invalid components, components whose id is NetworkId.Invalid, and components the
            // local member lacks authority over contribute nothing.
            if (!networkComponent.IsValid()) continue;
            if (networkComponent.NetworkId == skipNetworkId) continue;
            if (!networkComponent.HasAuthority(localMemberIndex)) continue;

            // Runs for every authoritative component, even one that is then skipped because
            // nothing is dirty.
            networkComponent.OnBeforeSerialize();

            if (!isFullFrame)
            {
                // Delta frames use a per-channel component flag as a quick filter and clear it for
                // this channel only. Full frames ignore dirtiness.
                if (!networkComponent.HasDirtyVars(sendOption)) continue;
                networkComponent.ClearHasDirtyVars(sendOption);
            }
            
            var localVars = networkComponent.Vars;
            var localVarsCount = networkComponent.VarsCount;

            for (var varIdx = 0; varIdx < localVarsCount; varIdx++)
            {
                var variable = localVars[varIdx];

                // Vars at their default value are never sent, on full frames too. Delta frames
                // also skip clean vars and vars bound to the other channel.
                if (variable.HasDefaultValue) continue;
                if (!isFullFrame && (!variable.IsDirty || variable.SendOption != sendOption)) continue;
                
                _tempVars.Add(variable);
            }
        }

        var varsCount = _tempVars.Count;
        var sizeMarker = ByteBufferSizeMarker.Create(_writer);
        
        // Write to buffer
        _writer.WritePackedUInt32((uint)varsCount);
        
        for (var i = 0; i < varsCount; i++)
        {
            var networkVar = _tempVars[i];

            // Each entry is the id, the var index, a 16-bit little-endian size and then the
            // payload. The size lets a receiver that lacks the var move the bytes into the cache.
            _writer.Write(networkVar.NetworkId);
            _writer.Write(networkVar.Index);

            var sizePosition = _writer.Position;
            // This placeholder is patched once the payload is written. A 5-byte payload at
            // position p ends at p+7, so varSize is 5, written as 0x05 then 0x00.
            _writer.Write((ushort)0);
            networkVar.Serialize(_writer);

            var varSize = (ushort)(_writer.Position - sizePosition - 2);

            _writer.Buffer.Buffer[sizePosition] = (byte)(varSize & 0xFF);
            _writer.Buffer.Buffer[sizePosition + 1] = (byte)((varSize >> 8) & 0xFF);

            if (!isFullFrame)
            {
                // Full frames leave dirty flags set, so the regular delta frames still send these
                // changes.
                networkVar.ClearDirty();
            }
        }

        frameData.VarsCount = varsCount;
        frameData.VarsDataSize = sizeMarker.GetSize();
        
        _tempVars.Clear();
    }

    #endregion

    #region NetworkEvents

    private void WriteNetworkEvents(ref NetworkFrameData frameData)
    {
        // Delta frames copy the channel's already-serialized scheduled events verbatim, then clear
        // that channel's schedule. Full frames write a zero count and leave scheduled events for
        // the next delta frame.
        if (!frameData.IsFullFrame)
        {
            var isReliable = frameData.SendOption == NetworkMessageSendOption.Reliable;
            var (events, eventsCount) = isReliable
                ? Network.EventManager.GetScheduledReliableEvents()
                : Network.EventManager.GetScheduledUnreliableEvents();
            var sizeMarker = ByteBufferSizeMarker.Create(_writer);

            _writer.WritePackedUInt32(eventsCount);
            _writer.Write(events.Buffer.ToSpan());

            frameData.EventsCount = (int)eventsCount;
            frameData.EventsDataSize = sizeMarker.GetSize();

            if (isReliable)
            {
                Network.EventManager.ClearScheduledReliableEvents();
                return;
            }

            Network.EventManager.ClearScheduledUnreliableEvents();
            return;
        }

        var markerEvents = ByteBufferSizeMarker.Create(_writer);
        _writer.WritePackedUInt32(0);
        frameData.EventsDataSize = markerEvents.GetSize();
    }

    #endregion

    private void SendMessage(NetworkFrameData frameData)
    {
        if (Network.MessageManager == null) return;

        // Send updates
        if (!frameData.IsFullFrame) NetworkFrameCount++;
        // Only delta frames advance the counter before it is stamped. A full frame carries the
        // latest delta's number.
        frameData.FrameCount = NetworkFrameCount;

        // Compression requires IsEnabled and at least 128 written bytes. The message also carries
        // the uncompressed size so the receiver can rent a buffer before decoding.
        if (NetworkDataCompressor.ShouldCompress((int)_writer.Position))
        {
            var rented = NetworkDataCompressor.CompressLz4(_writer.Buffer.ToSpan(), out var compressedLength);
            frameData.DataSize = (ushort)compressedLength;

            var compressedMessage = new FrameCompressedNetworkMessage
            {
                MessageId = frameData.GetCompressedMessageId(),
                FrameCount = frameData.FrameCount,
                SessionId = SessionId,
                OriginalDataSize = _writer.Position,
                Data = new ReadOnlyMemory<byte>(rented, 0, compressedLength),
            };

            Network.MessageManager.SendMessageToMemberIndex(compressedMessage, frameData.SendOption, frameData.Receiver);
            // The pooled output is handed back as soon as the send call returns.
            NetworkDataCompressor.ReturnBuffer(rented);
            
            return;
        }

        frameData.DataSize = (int)_writer.Position;

        var message = new FrameNetworkMessage
        {
            MessageId = frameData.GetMessageId(),
            FrameCount = frameData.FrameCount,
            SessionId = SessionId,
            Data = _writer.Buffer.ToMemory(),
        };

        Network.MessageManager.SendMessageToMemberIndex(message, frameData.SendOption, frameData.Receiver);
    }

    /// <summary>
    /// Answers a full-state request with a reliable full frame addressed to the requester's index.
    /// The lobby owner also sends destroyed component id events.
    /// </summary>
    public void ProcessFullFrameRequestMessage(RequestFullFrameNetworkMessage message, INetworkLobbyMember sender)
    {
        var updateParams = new NetworkFrameUpdateParams
        {
            SendOption = NetworkMessageSendOption.Reliable,
            TargetPlayer = message.SenderIndex,
            SendFullState = true,
        };
        
        CreateAndSendNetworkFrame(updateParams);

        if (Network.LobbyManager.IsLobbyOwner)
        {
            Network.SceneComponentManager.SendDestroyedComponentIdsEvents();
        }
    }

    public void ProcessNetworkFrameMessage(FrameCompressedNetworkMessage message, INetworkLobbyMember sender)
    {
        if (!CanProcessMessage(message.MessageId, sender)) return;
        
        var compressedData = message.Data.Span;
        var originalSize = (long)message.OriginalDataSize;
        // Rejects sizes that are zero or below, or larger than LZ4 can produce: 100 compressed
        // bytes allow at most 25,500 original bytes. The long math keeps the product from
        // overflowing.
        if (originalSize <= 0 || originalSize > (long)compressedData.Length * MaxLz4ExpansionRatio) return;

        var rented = NetworkDataCompressor.DecompressLz4(compressedData, (int)originalSize, out var uncompressedLength);
        // A negative length means decoding failed, so the buffer goes back to the compressor pool
        // and the frame is dropped.
        if (uncompressedLength < 0)
        {
            NetworkDataCompressor.ReturnBuffer(rented);
            return;
        }

        var isFullFrame = message.MessageId == NetworkMessageId.FullFrameCompressed;
        var isReliable = message.MessageId is NetworkMessageId.FullFrameCompressed or NetworkMessageId.ReliableFrameCompressed;
        
        AddDataToJitterBuffers(isFullFrame, isReliable, message.FrameCount, message.SessionId, sender.Index, rented, true, compressedData.Length);
    }

    public void ProcessNetworkFrameMessage(FrameNetworkMessage message, INetworkLobbyMember sender)
    {
        if (!CanProcessMessage(message.MessageId, sender)) return;
        
        var dataSize = message.Data.Length;
        var rentedBuffer = ArrayPool.Rent(dataSize);
        
        // The payload is copied into a pooled array that the jitter buffer item owns until
        // CleanupFrame returns it.
        message.Data.CopyTo(rentedBuffer);

        var isFullFrame = message.MessageId == NetworkMessageId.FullFrame;
        var isReliable = message.MessageId is NetworkMessageId.FullFrame or NetworkMessageId.ReliableFrame;
        
        AddDataToJitterBuffers(isFullFrame, isReliable, message.FrameCount, message.SessionId, sender.Index, rentedBuffer, false, dataSize);
    }

    /// <summary>
    /// Until a full frame has arrived, every other frame is refused. The first full frame,
    /// compressed or not, sets HasReceivedFullState and passes.
    /// </summary>
    private bool CanProcessMessage(NetworkMessageId messageId, INetworkLobbyMember sender)
    {
        if (sender == null) return false;
        if (!Network.ConnectionManager.IsReady) return false;

        if (!HasReceivedFullState)
        {
            if (messageId is NetworkMessageId.FullFrame or NetworkMessageId.FullFrameCompressed)
            {
                HasReceivedFullState = true;
                return true;
            }
            return false;
        }

        return true;
    }

    /// <summary>
    /// Full frames count as reliable. Reliable buffers keep every frame in arrival order, while
    /// unreliable buffers drop frames numbered at or below the last applied one.
    /// </summary>
    private void AddDataToJitterBuffers(bool isFullFrame, bool isReliable, uint frameCount, ushort sessionId, byte senderId, byte[] data, bool isCompressed, int compressedSize)
    {
        if (isReliable)
        {
            if (!_reliableJitterBuffers.TryGetValue(senderId, out var jitterBuffer))
            {
                jitterBuffer = new NetworkFrameJitterBuffer
                {
                    DropOldFrames = false,
                };
                _reliableJitterBuffers.Add(senderId, jitterBuffer);
            }

            jitterBuffer.AddFrame(new NetworkFrameJitterBufferItem
            {
                IsFullFrame = isFullFrame,
                Sender = senderId,
                FrameCount = frameCount,
                SessionId = sessionId,
                Data = data,
                DataSize = data.Length,
                IsCompressed = isCompressed,
                CompressedDataSize = compressedSize,
            });
            return;
        }

        if (!_unreliableJitterBuffers.TryGetValue(senderId, out var unreliableJitterBuffer))
        {
            unreliableJitterBuffer = new NetworkFrameJitterBuffer
            {
                DropOldFrames = true
            };
            _unreliableJitterBuffers.Add(senderId, unreliableJitterBuffer);
        }

        unreliableJitterBuffer.AddFrame(new NetworkFrameJitterBufferItem
        {
            IsFullFrame = isFullFrame,
            Sender = senderId,
            FrameCount = frameCount,
            SessionId = sessionId,
            Data = data,
            DataSize = data.Length,
            IsCompressed = isCompressed,
            CompressedDataSize = compressedSize,
        });
    }

    #region Read

    /// <summary>
    /// Frames from an older session are not read but are still cleaned up, and a newer session id
    /// is adopted. The method always releases the frame's pooled array.
    /// </summary>
    public void ApplyFrameData(NetworkFrameJitterBufferItem frameItem)
    {
        if (frameItem.SessionId >= SessionId)
        {
            _reader.SeekZero();
            _reader.Replace(frameItem.Data);

            if (frameItem.SessionId > SessionId)
            {
                SessionId = frameItem.SessionId;
            }

            ReadSpawnData();
            ReadNetworkVars();
            ReadNetworkEvents();
        }

        CleanupFrame(frameItem);
    }

    /// <summary>
    /// Spawns each prefab with its id and owner before the var section is read, so vars for new
    /// components can be found.
    /// </summary>
    private void ReadSpawnData()
    {
        var spawnCount = _reader.ReadPackedUInt32();

        for (uint i = 0; i < spawnCount; i++)
        {
            var spawnData = new NetworkSpawnData();
            spawnData.Deserialize(_reader);

            Network.ComponentManager.InternalSpawnNetworkPrefab(
                spawnData.PrefabIndex,
                spawnData.NetworkId,
                spawnData.OwnerIndex
            );
        }
    }

    private void ReadNetworkVars()
    {
        var varCount = _reader.ReadPackedUInt32();

        for (uint i = 0; i < varCount; i++)
        {
            var networkId = _reader.ReadNetworkId();
            var varIndex = _reader.ReadByte();
            var dataSize = _reader.ReadUInt16();

            var networkVar = GetNetworkVar(networkId, varIndex);

            if (networkVar != null)
            {
                networkVar.Deserialize(_reader);
                _tempVars.Add(networkVar);
            }
            else
            {
                // If no network var exists yet, add raw data to cache
                Network.CacheManager.AddNetworkVarDataToCache(networkId, varIndex, _reader.ReadBytes(dataSize));
            }
        }

        var tempVarsCount = _tempVars.Count;
        // Two passes: every var applies its data first, then OnAfterApply runs once per var. A
        // component with three updated vars is therefore called three times.
        for (var i = 0; i < tempVarsCount; i++)
        {
            _tempVars[i].ApplyData();
        }

        for (var i = 0; i < tempVarsCount; i++)
        {
            var networkComponent = Network.ComponentManager.GetNetworkComponent(_tempVars[i].NetworkId);
            if (networkComponent.IsValid())
            {
                networkComponent.OnAfterApply();
            }
        }

        _tempVars.Clear();
    }

    /// <summary>
    /// Each event is read as a target id, an event id and a sized payload, then invoked locally.
    /// </summary>
    private void ReadNetworkEvents()
    {
        var eventsCount = _reader.ReadPackedUInt32();

        for (var i = 0u; i < eventsCount; i++)
        {
            var eventItem = new NetworkFrameEvent();
            eventItem.Deserialize(_reader);
            
            Network.EventManager.InvokeEventLocallyFromNetwork(eventItem);
        }
    }

    /// <summary>
    /// Each array must go back to the pool it was rented from: compressed frames came from
    /// NetworkDataCompressor, uncompressed copies from this class's ArrayPool.
    /// </summary>
    public void CleanupFrame(NetworkFrameJitterBufferItem frameItem)
    {
        if (frameItem.IsCompressed) NetworkDataCompressor.ReturnBuffer(frameItem.Data);
        else ArrayPool.Return(frameItem.Data, false);
    }

    private NetworkVarBase GetNetworkVar(NetworkId networkId, byte index)
    {
        NetworkVarBase networkVar = null;

        var networkComp = Network.ComponentManager.GetNetworkComponent(networkId);
        if (networkComp.IsValid())
        {
            networkVar = networkComp.GetVar(index);
        }

        return networkVar;
    }

    public Dictionary<byte, NetworkFrameJitterBuffer> GetReliableJitterBuffers() => _reliableJitterBuffers;
    public Dictionary<byte, NetworkFrameJitterBuffer> GetUnreliableJitterBuffers() => _unreliableJitterBuffers;

    /// <summary>
    /// Clears the sender's buffers, returning their pooled arrays, but keeps the dictionary entries
    /// for reuse.
    /// </summary>
    public void ClearJitterBuffer(byte senderId)
    {
        if (_reliableJitterBuffers.TryGetValue(senderId, out var reliableBuffer))
        {
            reliableBuffer.Clear();
        }

        if (_unreliableJitterBuffers.TryGetValue(senderId, out var unreliableBuffer))
        {
            unreliableBuffer.Clear();
        }
    }

    public void SetNetworkTime(double time) => NetworkTime = time;

    /// <summary>
    /// Does nothing unless EnableFrameSessionId is set. The id wraps from 65535 to 0.
    /// </summary>
    public void IncrementSessionId()
    {
        if (!Network.Config.EnableFrameSessionId) return;

        if (SessionId == ushort.MaxValue)
        {
            SessionId = 0;
            return;
        }

        SessionId++;
    }

    #endregion
}
