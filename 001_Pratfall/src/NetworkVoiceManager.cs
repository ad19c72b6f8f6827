/*
 * Coordinates voice chat: local capture through the selected recorder, sending captured packets to
 * other members, and per-speaker playback of received packets. Update reads recorder data and
 * sends it as unreliable VoiceDataNetworkMessage packets with an increasing sequence number. It
 * then pulls each registered player's jitter buffer every 20ms and refreshes buffer delays from
 * ping every 5s, while FixedUpdate separately lets the recorder gather data. Incoming messages are
 * either copied into pooled arrays and queued in a per-speaker jitter buffer, or decoded and
 * played at once when the jitter buffer is off. Pooled arrays are returned to the pool after each
 * pull.
 */
using System;
using System.Collections.Generic;
using Godot;


public class NetworkVoiceManager
{
    /// <summary>
    /// Shared by all instances and handed to every jitter buffer; arrays rented in
    /// ProcessVoiceDataMessage go back to it in CheckVoiceJitterBuffer.
    /// </summary>
    public static TrackedArrayPool<byte> ArrayPool { get; } = new(null);
    
    public bool EnablePushToTalk { get; set; } = false;
    
    public NetworkVoiceSourceType SourceType { get; private set; }
    public NetworkVoiceRecorderBase Recorder { get; private set; } = null;
    
    /// <summary>
    /// The next flags pick which jitter buffer results produce audio: Starting, Buffering and
    /// PacketLost each output nothing unless their flag is set.
    /// </summary>
    public bool EnableJitterBuffer = true;
    public bool EnableStartGeneration = false;
    public bool EnableSilenceGeneration = false;
    public bool EnablePacketLossCompensation = false;
    public bool EnableDynamicJitterBufferDelay = true;
    public bool OutputSilentPackagesToSpeaker = true;
    
    public Action OnHasVoiceData = null;
    public bool IsEnabled { get; private set; }
    public bool HasVoiceData { get; private set; } = false;
    
    public bool EnableLocalVoicePlayerComponentUpdate { get; set; } = false;
    
    /// <summary>
    /// Packets whose length is at most this are neither sent nor queued; with 1, a one-byte packet
    /// is dropped.
    /// </summary>
    public int MinPackageSize = 1;
    
    
    
    public bool IsMuted { get; private set; } = false;
    
    private readonly List<INetworkVoicePlayer> _voicePlayers = new(4);
    private readonly Dictionary<byte, NetworkVoiceJitterBuffer> _voiceBuffers = new(4);
    
    /// <summary>
    /// Static, so the static Decompress and GetSampleRate use this one recorder whichever manager
    /// instance received the data.
    /// </summary>
    private static readonly NetworkSteamVoiceRecorder SteamRecorder = new();
    /// <summary>
    /// All zeros; played directly as silence, or fed through Decompress for lost packets.
    /// </summary>
    private static readonly byte[] SilenceBuffer = new byte[1920];
    
    private double _voiceTickAccumulator = 0.0;
    private double _voicePlaybackAccumulator = 0.0;
    private double _pingCheckAccumulator = 0.0;
    
    /// <summary>
    /// Each elapsed interval pulls one item per speaker: a delta of 0.05 runs two pulls and carries
    /// 0.01 to the next Update.
    /// </summary>
    private const double VoicePlaybackInterval = 0.02; // 20ms
    /// <summary>
    /// The ping accumulator is reset to 0 rather than reduced, so time beyond 5s is discarded.
    /// </summary>
    private const double PingCheckInterval = 5.0;      // 5 seconds
    
    private bool _isRecording = false;
    /// <summary>
    /// Pre-incremented before each send, so the first message carries 1; after 65535 it wraps to 0.
    /// </summary>
    private ushort _sequenceNumber = 0;
    
    public void Cleanup()
    {
        // Runs before players are cleared so they still receive SetEnabled(false).
        StopRecording();
        
        _sequenceNumber = 0;
        _voiceBuffers.Clear();
        IsMuted = false;
        _voicePlayers.Clear();
    }
    
    public void Mute(bool mute)
    {
        IsMuted = mute;
    }
    
    public void RegisterVoicePlayer(INetworkVoicePlayer playerComponent)
    {
        _voicePlayers.Add(playerComponent);
        // A new player takes the current IsEnabled (a recorder exists), not whether recording is
        // active.
        playerComponent.SetEnabled(IsEnabled);
    }
    
    public void UnregisterVoicePlayer(INetworkVoicePlayer playerComponent)
    {
        _voicePlayers.Remove(playerComponent);
        // Also drops the speaker's jitter buffer so queued packets for that owner index are
        // cleared.
        ClearJitterBuffer(playerComponent.GetOwnerIndex());
    }
    
    private const int MaxExpectedBytes = 10 * 1024;

    public void Update(double delta)
    {
        // GetVoiceReadTickRate returns -1, so the else branch reads once per Update; a positive
        // rate would read once per elapsed interval instead.
        if (GetVoiceReadTickRate(SourceType) > 0)
        {
            _voiceTickAccumulator += delta;
            double tickRate = GetVoiceReadTickRate(SourceType);
            
            while (_voiceTickAccumulator >= tickRate)
            {
                _voiceTickAccumulator -= tickRate;
                ReadLocalVoiceData();
            }
        }
        else
        {
            ReadLocalVoiceData();
        }
        
        if (EnableJitterBuffer)
        {
            _voicePlaybackAccumulator += delta;
            
            while (_voicePlaybackAccumulator >= VoicePlaybackInterval)
            {
                _voicePlaybackAccumulator -= VoicePlaybackInterval;
                ProcessAllJitterBuffer();
            }
        }
        
        if (EnableDynamicJitterBufferDelay)
        {
            _pingCheckAccumulator += delta;
            if (_pingCheckAccumulator >= PingCheckInterval)
            {
                _pingCheckAccumulator = 0.0;
                UpdateJitterBufferDelays();
            }
        }
    }
    
    public void FixedUpdate(double delta)
    {
        // The recorder gathers data here, separately from the read in Update.
        Recorder?.Update(delta);
    }
    
    public void SetVoiceSourceType(NetworkVoiceSourceType sourceType)
    {
        // Re-selecting the current type keeps the running recorder; otherwise recording stops
        // before the recorder is swapped.
        if (SourceType == sourceType && Recorder != null) return;
        
        SourceType = sourceType;
        StopRecording();
        
        if (SourceType == NetworkVoiceSourceType.Steam)
        {
            Recorder = SteamRecorder;
        }
        else
        {
            // Any type other than Steam leaves no recorder, which disables voice.
            Recorder = null;
        }
        
        IsEnabled = Recorder != null;
        
    }
    
    private void StartRecording()
    {
        // Called from every read, so this guard keeps the recorder start and player enabling to
        // the first call.
        if (_isRecording) return;
        
        _isRecording = true;
        Recorder?.StartRecording();
        
        SetAllVoicePlayerEnabled(true);
    }

    public void StopRecording()
    {
        if (!_isRecording) return;
        
        _isRecording = false;
        Recorder?.StopRecording();
        // Also discards captured but unread data so it is not sent after a restart.
        Recorder?.ResetData();
        
        SetAllVoicePlayerEnabled(false);
    }
    
    private void SetAllVoicePlayerEnabled(bool enabled)
    {
        foreach (INetworkVoicePlayer player in _voicePlayers)
        {
            // Freed players stay in the list but are skipped; every registered player must be a
            // GodotObject or the cast throws.
            if (GodotObject.IsInstanceValid((GodotObject)(object)player))
            {
                player.SetEnabled(enabled);
            }
        }
    }
    
    
    /// <summary>
    /// Returns the first live player with the matching owner index, or null.
    /// </summary>
    public INetworkVoicePlayer GetVoicePlayer(byte playerId)
    {
        foreach (INetworkVoicePlayer voicePlayer in _voicePlayers)
        {
            if (GodotObject.IsInstanceValid((GodotObject)(object)voicePlayer) && voicePlayer.GetOwnerIndex() == playerId)
            {
                return voicePlayer;
            }
        }
        return null;
    }
    
    public INetworkVoicePlayer GetLocalVoicePlayer()
    {
        // Any exception while reading the lobby member yields null.
        try
        {
            if (Network.LobbyManager.LocalLobbyMember == null)
            {
                return null;
            }
            
            return GetVoicePlayer(Network.LobbyManager.LocalLobbyMember.Index);
        }
        catch
        {
            return null;
        }
    }
    
    public List<INetworkVoicePlayer> GetAllVoicePlayer()
    {
        // Returns the live list, so changes by callers affect the manager.
        return _voicePlayers;
    }
    
    private bool ShouldRecordVoiceData()
    {
        if (!IsEnabled || IsMuted)
        {
            return false;
        }
        
        // Without multiplayer support, capture only continues when local playback is enabled.
        if (!Network.LobbyManager.IsSupportingMultiplayer() &&
            !EnableLocalVoicePlayerComponentUpdate)
        {
            return false;
        }
        
        return CheckPushToTalk();
    }
    
    private bool CheckPushToTalk()
    {
        // True when push-to-talk is off; IsPushToTalkActive below is instead true only when it is
        // on and held.
        return !EnablePushToTalk || Input.IsActionPressed(InputActions.PushToTalk);
    }
    
    public bool IsPushToTalkActive()
    {
        return EnablePushToTalk && Input.IsActionPressed(InputActions.PushToTalk);
    }
    
    #region Reading and Processing Records
    
    private void ReadLocalVoiceData()
    {
        // Cleared on every read so it reflects only the current tick.
        HasVoiceData = false;
        if (Recorder == null)
        {
            return;
        }
        
        StartRecording();

        (int packageFrameSize, ReadOnlyMemory<byte> packageData) = Recorder.GetData();
        
        // The recorder is read even when muted or push-to-talk is released; ResetData at the end
        // discards such data rather than letting it accumulate.
        if (packageData.Length > MinPackageSize)
        {
            if (ShouldRecordVoiceData())
            {
                HasVoiceData = true;
                OnHasVoiceData?.Invoke();
                
                if (EnableLocalVoicePlayerComponentUpdate)
                {
                    INetworkVoicePlayer player = GetLocalVoicePlayer();
                    if (GodotObject.IsInstanceValid((GodotObject)(object)player))
                    {
                        uint sampleRate = GetSampleRate(SourceType);
                        // Local playback passes false as the second argument, the slot
                        // ProcessSilence fills from OutputSilentPackagesToSpeaker.
                        player.ProcessData(Decompress(Network.LobbyManager.LocalLobbyMember.Index, SourceType, packageData, packageFrameSize), false, sampleRate);
                    }
                }
                
                // Nothing is sent, and the sequence number does not advance, without a valid
                // connection.
                if (Network.ConnectionManager.ValidConnectionCount > 0)
                {
                    _sequenceNumber++;
                    
                    VoiceDataNetworkMessage sendMessage = new VoiceDataNetworkMessage
                    {
                        SpeakerIndex = Network.LobbyManager.LocalLobbyMember.Index,
                        VoiceSourceType = SourceType,
                        SequenceNumber = _sequenceNumber,
                        Data = packageData,
                        FrameSize = (uint)packageFrameSize,
                    };
                    
                    // Oversized packets are only logged; they are still sent.
                    if (packageData.Length > MaxExpectedBytes)
                    {
                        Log.Error($"Compressed packet unexpectedly large:\n{packageData.Length} bytes");
                    }
                    
                    Network.MessageManager.SendMessageToMember(sendMessage, NetworkMessageSendOption.Unreliable);
                }
            }
        }
        
        Recorder.ResetData();
    }
    
    public void ProcessVoiceDataMessage(VoiceDataNetworkMessage message)
    {
        // Jitter Buffer
        if (EnableJitterBuffer && message.VoiceSourceType != NetworkVoiceSourceType.None)
        {
            if (message.Data.Length <= MinPackageSize)
            {
                return;
            }
            
            // Does not create a buffer: packets for a speaker whose buffer has not yet been
            // created by a playback tick are dropped.
            NetworkVoiceJitterBuffer jitterBuffer = GetJitterBuffer(message.SpeakerIndex, false);
            if (jitterBuffer == null)
            {
                return;
            }
            
            // The Data will be garbage collected when length < 65536 bytes - just rent from the pool instead of
            // relying on GC.
            byte[] data = ArrayPool.Rent(message.Data.Length);
            // Rent can return a larger array, so the real length travels separately in the item.
            message.Data.CopyTo(data);
            
            jitterBuffer.Push(message.SequenceNumber, new NetworkVoiceJitterBufferItem(message, data, message.Data.Length));
        }
        // No Jitter Buffer - Straight Playback
        else
        {
            INetworkVoicePlayer voicePlayer = GetVoicePlayer(message.SpeakerIndex);
            if (GodotObject.IsInstanceValid((GodotObject)(object)voicePlayer))
            {
                uint sampleRate = GetSampleRate(message.VoiceSourceType);
                voicePlayer.ProcessData(Decompress(message.SpeakerIndex, message.VoiceSourceType, message.Data, (int)message.FrameSize), true, sampleRate);
            }
        }
    }
    
    /// <summary>
    /// An exception from any player is swallowed and ends this pass; remaining players wait for the
    /// next 20ms tick.
    /// </summary>
    private void ProcessAllJitterBuffer()
    {
        try
        {
            foreach (INetworkVoicePlayer voicePlayer in _voicePlayers)
            {
                CheckVoiceJitterBuffer(voicePlayer, voicePlayer.GetOwnerIndex());
            }
        }
        catch
        {
        }
    }
    
    private void CheckVoiceJitterBuffer(INetworkVoicePlayer voicePlayer, byte speakerIndex)
    {
        // Creates the buffer on first pull, which is what lets ProcessVoiceDataMessage start
        // queuing for this speaker.
        NetworkVoiceJitterBuffer jitterBuffer = GetJitterBuffer(speakerIndex, true);
        if (jitterBuffer == null)
        {
            return;
        }
        
        NetworkVoiceJitterBufferResult jitterBufferState = jitterBuffer.Pull(out NetworkVoiceJitterBufferItem item);
        try
        {
            switch (jitterBufferState)
            {
                // Found next expected packet. Process data
                case NetworkVoiceJitterBufferResult.Ok:
                {
                    ProcessVoiceData(voicePlayer, item);
                    return;
                }
                
                // Silence required until first Data Packet
                case NetworkVoiceJitterBufferResult.Starting:
                    if (EnableStartGeneration)
                    {
                        ProcessSilence(voicePlayer, item, OutputSilentPackagesToSpeaker);
                    }
                    break;
                
                // Jitter Buffer handling growing/shrinking lag
                case NetworkVoiceJitterBufferResult.Buffering:
                    if (EnableSilenceGeneration)
                    {
                        ProcessSilence(voicePlayer, item, OutputSilentPackagesToSpeaker);
                    }
                    break;
                
                // Code moved on and assumed packet was lost and no longer relevant
                case NetworkVoiceJitterBufferResult.PacketLost:
                    if (EnablePacketLossCompensation)
                    {
                        ProcessLostData(voicePlayer, item, OutputSilentPackagesToSpeaker);
                    }
                    break;
                
            }
        }
        finally
        {
            // The array returns to the pool whatever the result, so ProcessData must consume the
            // bytes before returning.
            if (item.Data != null)
            {
                ArrayPool.Return(item.Data);
            }
        }
    }
    
    private void ProcessVoiceData(INetworkVoicePlayer voicePlayer, NetworkVoiceJitterBufferItem item)
    {
        try
        {
            uint sampleRate = GetSampleRate(item.VoiceSourceType);
            // Bounded by DataLength because the rented array may be longer than the packet.
            ReadOnlyMemory<byte> data = new ReadOnlyMemory<byte>(item.Data, 0, item.DataLength);
            voicePlayer.ProcessData(Decompress(item.SpeakerIndex, item.VoiceSourceType, data, (int)item.FrameSize), true, sampleRate);
        }
        catch
        {
            // Player might have been freed after voice player check, just ignore
        }
    }
    
    private void ProcessLostData(INetworkVoicePlayer voicePlayer, NetworkVoiceJitterBufferItem item, bool outputToSpeaker)
    {
        try
        {
            uint sampleRate = GetSampleRate(item.VoiceSourceType);
            ReadOnlyMemory<byte> data = new ReadOnlyMemory<byte>(SilenceBuffer, 0, SilenceBuffer.Length);
            
            // 960 is an arbitrary value that works but should be read from the original packet to get an accurate length.
            // Needs playback buffer rework for this.
            voicePlayer.ProcessData(Decompress(item.SpeakerIndex, item.VoiceSourceType, data, 960), outputToSpeaker, sampleRate);
        }
        catch
        {
            // Player might have been freed after voice player check, just ignore
        }
    }
    
    private void ProcessSilence(INetworkVoicePlayer voicePlayer, NetworkVoiceJitterBufferItem item, bool outputToSpeaker)
    {
        uint sampleRate = GetSampleRate(item.VoiceSourceType);
        ReadOnlyMemory<byte> data = new ReadOnlyMemory<byte>(SilenceBuffer, 0, SilenceBuffer.Length);
        // Silence skips Decompress and passes the raw zero bytes.
        voicePlayer.ProcessData(data.Span, outputToSpeaker, sampleRate);
    }
    #endregion
    
    #region Jitter Buffers
    
    private NetworkVoiceJitterBuffer GetJitterBuffer(byte speakerIndex, bool createIfMissing = true)
    {
        // TryGetValue leaves jitterBuffer null when missing, so a non-creating lookup returns
        // null.
        if (!_voiceBuffers.TryGetValue(speakerIndex, out NetworkVoiceJitterBuffer jitterBuffer) && createIfMissing)
        {
            jitterBuffer = new NetworkVoiceJitterBuffer(ArrayPool);
            _voiceBuffers[speakerIndex] = jitterBuffer;
        }
        return jitterBuffer;
    }
    
    public void ClearJitterBuffer(byte speakerIndex)
    {
        NetworkVoiceJitterBuffer jitterBuffer = GetJitterBuffer(speakerIndex, false);
        if (jitterBuffer != null)
        {
            jitterBuffer.Clear();
            _voiceBuffers.Remove(speakerIndex);
        }
    }
    
    public void ClearAllJitterBuffer()
    {
        // Keys are copied because ClearJitterBuffer removes entries, and removing while
        // enumerating the dictionary would throw.
        foreach (byte player in new List<byte>(_voiceBuffers.Keys))
        {
            ClearJitterBuffer(player);
        }
    }
    
    private void UpdateJitterBufferDelays()
    {
        foreach (INetworkLobbyMember lobbyMember in Network.LobbyManager.LobbyMembers)
        {
            // Skips members that are not connected or report a negative ping.
            if (lobbyMember == null || lobbyMember.Status != NetworkConnectionStatus.Connected || lobbyMember.Ping < 0.0)
                continue;
            
            NetworkVoiceJitterBuffer jitterBuffer = GetJitterBuffer(lobbyMember.Index, false);
            if (jitterBuffer != null)
            {
                jitterBuffer.UpdatePlayoutDelay(lobbyMember.Ping);
            }
        }
    }
    
    public Dictionary<byte, NetworkVoiceJitterBuffer> GetJitterBuffers()
    {
        // Returns the live dictionary, not a copy.
        return _voiceBuffers;
    }
    
    #endregion
    
    #region Utility Functions
    
    public static ReadOnlySpan<byte> Decompress(byte speakerIndex, NetworkVoiceSourceType voiceSourceType, ReadOnlyMemory<byte> data, int frameSize)
    {
        if (voiceSourceType == NetworkVoiceSourceType.Steam)
        {
            return SteamRecorder.Decompress(speakerIndex, frameSize, data);
        }
        
        // Non-Steam data is returned undecoded.
        return data.Span;
    }
    
    public static uint GetSampleRate(NetworkVoiceSourceType sourceType)
    {
        if (sourceType == NetworkVoiceSourceType.Steam)
        {
            return NetworkSteamVoiceRecorder.GetSampleRate();
        }
        // Only Steam has a sample rate; every other type reports 0.
        return 0;
    }
    
    public static double GetVoiceReadTickRate(NetworkVoiceSourceType sourceType)
    {
        // Normally, data synchronization happens at the bottom of the physics loop - but we can only activate a recorder
        // at the beginning (inside _PhysicsProcess). If we update the recorder immediately after setting it, we'll have
        // data when it's time to read out the values at the beginning of _PhysicsProcess for the next tick.
        // Set a positive value for a lower frequency (e.g. to use less bandwidth/networking resources).
        return -1;
    }
    #endregion
}
