using System;
using System.Collections.Concurrent;
using Epic.OnlineServices;
using Godot;

/// <summary>
/// Voice recorder that taps the EOS C# SDK's per-RTC-room <c>OnAudioBeforeSend</c>
/// (own mic) and <c>OnAudioBeforeRender</c> (peer audio, post-mix) notifications.
/// <br/>
/// Listeners are wired up on <see cref="StartRecording"/> once the EOS lobby's RTC room name is known.
/// </summary>
public class NetworkEosVoiceRecorder : NetworkVoiceRecorderBase
{
    // Per-speaker buffers, lazily created the first time we see audio from a given participant.
    // Concurrent because OnAudioBeforeRender fires on an EOS SDK thread.
    private static readonly ConcurrentDictionary<ProductUserId, NetworkVoiceBuffer> VoiceBuffer = new();
    private static readonly ConcurrentDictionary<ProductUserId, bool> IsPlayerSpeaking = new();

    private static bool _enableDenoiser;
    public static bool EnableDenoiser
    {
        get => _enableDenoiser;
        set
        {
            _enableDenoiser = value;
            // Toggling swaps the processor immediately, even mid-session.
            UpdateSendProcessor();
        }
    }

    public static NetworkVoiceDenoiser Denoiser { get; private set; }

    private static bool _isRecording;
    private static ulong _userUpdateNotificationId;
    private static ulong _voiceParticipantStatusChanged;
    private static ulong _beforeSendNotificationId;
    private static ulong _renderNotificationId;
    private static bool _isLocalPlayerSpeaking;
    private static JobHandle _registerJobHandle;

    public NetworkEosVoiceRecorder()
    {
        // Don't allow rnnoise to crash the game
        if (Denoiser == null)
        {
            try
            {
                Denoiser = new NetworkVoiceDenoiser();
            }
            catch (Exception e)
            {
                CrashReporter.CaptureException(e);
            }

            UpdateSendProcessor();
        }
    }

    public override bool IsManuallyRecordingData() => false;

    public override void StartRecording()
    {
        _isRecording = true;
        RegisterCallback();
    }

    public override void StopRecording()
    {
        _isRecording = false;
        UnregisterCallback();
        _isLocalPlayerSpeaking = false;
        // Clearing drops whole rings; a callback still running may recreate one through GetOrAdd.
        VoiceBuffer.Clear(); // Remove any left over data that hasn't been processed
        IsPlayerSpeaking.Clear();
    }

    public override void FixedUpdate(double delta)
    {
        base.FixedUpdate(delta);

        // Drain producer-side buffers into the voice player components. This is the only thread allowed to touch
        // INetworkVoicePlayer (GodotSynthVoicePlayer.ProcessData does Godot stream buffer ops that require the main thread)
        if (Network.LobbyManager == null)
        {
            return;
        }

        // Members without an EOS id cannot match a ring and are skipped.
        foreach (var lobbyMember in Network.LobbyManager.LobbyMembers)
        {
            if (lobbyMember == null || lobbyMember.IsUserEosIdNull())
            {
                continue;
            }

            if (!VoiceBuffer.TryGetValue(lobbyMember.EosUserId, out var buffer))
            {
                continue;
            }

            // Because the drain runs to empty on each tick, a ring of 8 holds about 80 ms of 10 ms
            // callbacks between ticks.
            while (buffer.TryPeek(out var slot))
            {
                try
                {
                    // With no player for this member, continue still runs the finally, so the slot
                    // is discarded and the loop does not spin.
                    if (!Network.VoiceManager.GetVoicePlayer(lobbyMember.Index, out var player))
                    {
                        continue;
                    }

                    var bufferSpan = new ReadOnlySpan<byte>(slot.Data, 0, slot.Length);
                    player.ProcessData(bufferSpan, slot.OutputToSpeaker, slot.SampleRate, false);
                }
                finally
                {
                    buffer.Release();
                }
            }
        }
    }

    // Register EOS notification callbacks once the local user has joined an RTC room.
    // The EOS room name comes from the EOS lobby
    public static void RegisterCallback()
    {
        if (!EosManager.Config.IsRtcEnabled)
        {
            return;
        }

        var roomName = EosLobbyManager.GetRtcRoomName(EosLobbyManager.LobbyId);
        // The room may not exist yet right after joining; registration retries in three frames.
        if (roomName == null)
        {
            QueueRegisterCallback();
            return;
        }

        bool addCallbackResult = false;
        // Speaking-state notify (drives the local UI "is talking" indicator).
        if (_userUpdateNotificationId == 0)
        {
            _userUpdateNotificationId = EosManager.RegisterAddNotifyParticipantUpdated(data =>
            {
                var (productUserId, isSpeaking, _) = data;

                // Don't register local player speaking events as remote player speaking events
                if (Network.LobbyManager.LocalLobbyMember == null)
                {
                    return;
                }
                if (productUserId == Network.LobbyManager.LocalLobbyMember.EosUserId)
                {
                    _isLocalPlayerSpeaking = isSpeaking;
                    return;
                }
                IsPlayerSpeaking[productUserId] = isSpeaking;
            });
             if (_userUpdateNotificationId != 0)
            {
                addCallbackResult = true;
            }
            else
            {
                QueueRegisterCallback();
            }
        }

        // Room participant status change - Talk permission, NoAudioDevice state, etc.
        if (_voiceParticipantStatusChanged == 0)
        {
            _voiceParticipantStatusChanged = EosManager.RegisterAddNotifyParticipantStatusChanged(() =>
            {
                Network.VoiceManager.TriggerOnVoiceParticipantStatusChanged();
            });
            
            if (_voiceParticipantStatusChanged != 0)
            {
                addCallbackResult = true;
            }
            else
            {
                QueueRegisterCallback();
            }
        }

        // Mic audio
        if (_beforeSendNotificationId == 0)
        {
            _beforeSendNotificationId = EosManager.RegisterAddNotifyAudioBeforeSend(data =>
            {
                // This runs on an SDK audio thread; the static flags are read without locks.
                if (!_isRecording || !Network.VoiceManager.EnableLocalVoicePlayerComponentUpdate)
                {
                    return;
                }
                var (samples, sampleRate) = data;
                WriteSamplesToVoicePlayer(EosManager.LocalUser, sampleRate, samples, isLocalPlayer: true, outputToSpeaker: false);
            });
            if (_beforeSendNotificationId != 0)
            {
                addCallbackResult = true;
            }
            else
            {
                QueueRegisterCallback();
            }
        }

        // Render audio
        if (_renderNotificationId == 0)
        {
            _renderNotificationId = EosManager.RegisterAudioBeforeRenderNotify(
                (participant, sampleRate, samples) =>
            {
                // This fires per peer, per render interval (10ms). Copy into local participant buffer
                if (!_isRecording)
                {
                    return;
                }
                // A participant with no speaking entry yet defaults to false, so its audio is not
                // sent to the speaker.
                IsPlayerSpeaking.TryGetValue(participant, out var playerIsSpeaking);
                WriteSamplesToVoicePlayer(participant, sampleRate, samples, isLocalPlayer: false, outputToSpeaker: playerIsSpeaking);
            });
            if (_renderNotificationId != 0)
            {
                addCallbackResult = true;
            }
            else
            {
                QueueRegisterCallback();
            }
        }

        // The room's send filter dies with each mute toggle, so re-attach ours now
        // that the room name is known.
        EosRtcAudioSendFilter.Refresh();

        if (addCallbackResult)
        {
            Log.Always($"Registered EOS voice callbacks for room {roomName}");
        }
    }

    public static void UnregisterCallback()
    {
        if (!EosManager.Config.IsRtcEnabled)
        {
            return;
        }
        // Cancelling first stops a pending retry from re-registering after teardown.
        Job.Cancel(ref _registerJobHandle);
        bool removeResult = false;
        if (_userUpdateNotificationId != 0)
        {
            EosManager.UnregisterAddNotifyParticipantUpdated(_userUpdateNotificationId);
            _userUpdateNotificationId = 0;
            removeResult = true;
        }

        if (_voiceParticipantStatusChanged != 0)
        {
            EosManager.UnregisterAddNotifyParticipantStatusChanged(_voiceParticipantStatusChanged);
            _voiceParticipantStatusChanged = 0;
            removeResult = true;
        }

        if (_beforeSendNotificationId != 0)
        {
            EosManager.UnregisterAddNotifyAudioBeforeSend(_beforeSendNotificationId);
            _beforeSendNotificationId = 0;
            removeResult = true;
        }

        if (_renderNotificationId != 0)
        {
            EosManager.UnregisterAudioBeforeRenderNotify(_renderNotificationId);
            _renderNotificationId = 0;
                removeResult = true;
        }

        EosRtcAudioSendFilter.Unregister();
    }

    /// <summary>
    /// Seems like the notify callbacks don't get called on the first frame they're registered in, so we wait a little longer first
    /// </summary>
    private static void QueueRegisterCallback()
    {
        // Only one retry is pending at a time; a new request replaces the old job.
        Job.Cancel(ref _registerJobHandle);
        _registerJobHandle = WaitFrameJob.Create(_ => { RegisterCallback(); }, 3);
    }

    // Volume control via EOS RTC is only supported on non-local players
    public override bool CanChangeVolume() => true;

    // Note: EOS RTC range is 0-50, we always remap to 0-100% internally.
    public override void SetVolume(NetworkLobbyMember member, float volume)
    {
        // The local member is skipped because the volume call applies only to remote participants.
        if (member == null || member == Network.LobbyManager.LocalLobbyMember)
        {
            return;
        }

        // A volume of 0 to 1 maps to 0 to 50, e.g. 0.5 becomes 25.
        EosManager.UpdateParticipantRtcVolume(member.EosUserId, Mathf.RoundToInt(volume * 50f));
    }

    public override void Mute(bool mute)
    {
        EosManager.SetPlayerRtcAudioEnabled(!mute);
    }

    public override void Mute(bool mute, NetworkLobbyMember member)
    {
        // member is not null-checked here.
        EosManager.SetPlayerRtcAudioEnabled(!mute, member.EosUserId);
    }

    public override bool IsSpeaking()
    {
        return _isLocalPlayerSpeaking;
    }

    public override bool IsSpeaking(NetworkLobbyMember member)
    {
        return IsPlayerSpeaking.TryGetValue(member.EosUserId, out bool isSpeaking) && isSpeaking;
    }

    // Producer side of NetworkVoiceBuffer: copy samples out of the EOS callback's transient
    // span into a pooled NetworkVoiceData so the main thread can consume them later.
    private static void WriteSamplesToVoicePlayer(ProductUserId participant, uint sampleRate, short[] samples,
        bool isLocalPlayer, bool outputToSpeaker)
    {
        // Look up (or create) the per-speaker ring.
        if (!VoiceBuffer.TryGetValue(participant, out var buffer))
        {
            buffer = VoiceBuffer.GetOrAdd(participant, _ => new NetworkVoiceBuffer());
        }

        // A full ring drops this callback's samples silently.
        buffer.Write(samples, sampleRate, isLocalPlayer, outputToSpeaker);
    }
    
    private static void UpdateSendProcessor()
    {
        EosRtcAudioSendFilter.SetProcessor(_enableDenoiser ? Denoiser : null);
        // When not recording, the new processor is only attached on the next registration.
        if (_isRecording)
        {
            // Re-attach on the room right away rather than waiting for the next mute toggle
            EosRtcAudioSendFilter.Refresh();
        }
    }
}
