/*
 * Plays one player's received voice through a 3D audio player and measures how loud it is.
 * Incoming frames enter ProcessData, pass through the pitch shifter with the current gain, and
 * feed a peak envelope follower that yields NormalizedVoiceLevel. When speaker output is
 * requested, the frames are also queued in a stereo ring buffer that _PhysicsProcess drains into
 * the generator playback. The owner sets the voice effect, audio bus and megaphone state through
 * network variables, and remote copies apply the synchronised bus and effect with force. _Ready
 * has to run first, because it caches the player's initial range and volume and creates _busIndex,
 * which SetAudioBus writes.
 */
#define INCLUDE_LOGGING

using System;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class NetworkVoicePlayerComponent
    : Node3D,
        IComponent,
        INetworkVoicePlayer,
        ILifecycleHandler
{
    /// <summary>
    /// Upper cap on _voiceGain after SetNormalizedVoiceGain's curve; a slider value of 2 gives
    /// 2^2.5 × 1.5 ≈ 8.49, which is cut to 8.
    /// </summary>
    private const float VoiceGainMax = 8f;
    /// <summary>
    /// Linear peak a frame must exceed to take the attack path of the envelope; quieter frames only
    /// release it.
    /// </summary>
    private const float SilenceThreshold = 0.01f;
    /// <summary>
    /// Capacity of the playback ring in stereo frames; once it is full, ProcessData overwrites the
    /// oldest frames.
    /// </summary>
    private const int RingBufferSize = 4096;

    [ExportGroup("Mappings")]
    [Export]
    public NetworkComponent NetworkComponent;

    [Export]
    public AudioStreamPlayer3D AudioPlayer;

    [Export]
    public AudioListener3D AudioListener;

    [Export]
    public Node3D AudioPlayerParent;

    [ExportGroup("Voice Settings")]
    public float InitialVoiceGain = 1.5f;

    [Export]
    public StringName DefaultAudioBusName = "Voice";

    [ExportGroup("Voice Level")]
    [Export]
    public float AttackTimeMs = 10f;

    [Export]
    public float ReleaseTimeMs = 120f;

    [Export(PropertyHint.Range, "-80,0,0.1")]
    public float NoiseFloorDb = -45f;

    [Export(PropertyHint.Range, "0,24,0.1")]
    public float ExtraGainDb = 6f;

    [Export]
    public float MegaphoneMaxDistance = 100;

    [Export]
    public float MegaphoneUnitSize = 20;

    [Export]
    public float MegaphoneVolumeDb = 3;

    [Export]
    public float MegaphoneMaxDb = 3;

    [Export]
    public StringName AudioBusMegaphone = "VoiceMegaphone";

    /// <summary>
    /// Amount removed from NormalizedVoiceLevel per second in _Process, so a level of 1 reaches
    /// zero in about 0.56 s without new data.
    /// </summary>
    [Export]
    public float VoiceLevelReductionPerSecond = 1.8f;

    public bool Spatial3DEnabled = true;

    /// <summary>
    /// Reports if voice data is being received, this checks the last processed data.
    /// </summary>
    public bool HasVoiceData => NormalizedVoiceLevel > 1e-6f;

    /// <summary>
    /// Normalised loudness of the last processed voice frame (0–1, excl. voice gain).
    /// Reported as zero when nobody is speaking; only updated with new data.
    /// </summary>
    public float NormalizedVoiceLevel { get; private set; }

    private readonly NetworkVarByte _effectType = new(0);
    private readonly NetworkVarBool _megaphoneActive = new NetworkVarBool(false);
    /// <summary>
    /// True when this peer had authority at _Ready; it selects the local-player path for the
    /// listener and for recording.
    /// </summary>
    private bool _isLocal;

    // Metadata
    private byte _ownerIndex;
    private bool _isEnabled = true;
    private NetworkVarByte _busIndex;

    // Playback internal state
    private double _passedTime;
    private AudioStreamGeneratorPlayback _playback;
    private readonly Vector2[] _ringBuffer = new Vector2[RingBufferSize];
    private int _writePos;
    private int _readPos;
    /// <summary>
    /// Frames written but not yet pushed, kept within 0..RingBufferSize; _readPos trails _writePos
    /// by this count modulo the size.
    /// </summary>
    private int _available;
    /// <summary>
    /// Mix rate of the current generator stream; it stays zero until a nonzero rate reaches
    /// UpdateSampleRate.
    /// </summary>
    private uint _sampleRate;

    private readonly RealtimePitchShifter _pitchShifter = new(960 * 100);

    private float _voiceGain;

    /// <summary>
    /// Peak envelope in linear amplitude, smoothed across frames by the per-sample attack and
    /// release coefficients.
    /// </summary>
    private float _envelope;
    /// <summary>
    /// Set in UpdateSampleRate; while they are zero, (1 − 0)^n is 1 and the envelope does not move.
    /// </summary>
    private float _attackLerp;
    private float _releaseLerp;
    private Vector2 _lastOutputSample = Vector2.Zero;
    /// <summary>
    /// Pending timed resets of the effect and the bus; each new timed call cancels the previous
    /// one.
    /// </summary>
    private JobHandle _voicePitchJob;
    private JobHandle _voiceModifierJob;
    private float _initialAudioMaxDistance = default;
    private float _initialAudioUnitSize = default;
    private float _initialAudioVolumeDb = default;
    private float _initialAudioMaxDb = default;

    public override void _Ready()
    {
        base._Ready();
        _pitchShifter.Pitch = 1f;
        _voiceGain = InitialVoiceGain;
        // Cached before SetupNetwork registers the megaphone handler, which overwrites these
        // player properties and later restores them from here.
        _initialAudioMaxDistance = AudioPlayer.MaxDistance;
        _initialAudioUnitSize = AudioPlayer.UnitSize;
        _initialAudioVolumeDb = AudioPlayer.VolumeDb;
        _initialAudioMaxDb = AudioPlayer.MaxDb;

        _isLocal = NetworkComponent.HasAuthority();
        _ownerIndex = NetworkComponent.OwnerIndex.Value;
        SetupNetwork();
        // Only the authority player keeps the listener, which _Process toggles when 3D audio is
        // off.
        if (!_isLocal && AudioListener.IsValid())
        {
            AudioListener.QueueFree(); // don't need the component on a regular player
        }
        if (_isLocal)
        {
            // The local player re-applies its recording settings on every save, and once now.
            SettingsManager.OnSettingsSaved += UpdatePlayerVoiceRecording;
            UpdatePlayerVoiceRecording();
        }
    }

    public override void _ExitTree()
    {
        base._ExitTree();
        // Drops this owner's jitter buffer and the ring, so no queued audio of this player
        // remains.
        Network.VoiceManager.ClearJitterBuffer(_ownerIndex);
        ClearAudioQueue();
    }

    public void OnDestroy()
    {
        // Only the local player subscribed to settings and drove recording, so only it undoes
        // them.
        if (_isLocal)
        {
            SettingsManager.OnSettingsSaved -= UpdatePlayerVoiceRecording;
            ResetPlayerVoiceRecording();
        }
        Network.VoiceManager.UnregisterVoicePlayer(this);
        Job.Cancel(ref _voiceModifierJob);
        Job.Cancel(ref _voicePitchJob);
    }

    private void SetupNetwork()
    {
        Network.VoiceManager.RegisterVoicePlayer(this);

        // Seeded with the index of the bus the player uses at setup, cast to a byte.
        _busIndex = new NetworkVarByte((byte)AudioServer.GetBusIndex(AudioPlayer.Bus));
        NetworkComponent.RegisterVar(_busIndex);
        // Applied with force because the receiving peer lacks authority, and SetAudioBus would
        // otherwise ignore the value.
        _busIndex.OnRemoteValueChanged += _ =>
        {
            // this will be synchronized or it will be overwritten once
            // set back to normal voice effect through megaphone SetAudioBus or ResetAudioBus
            // basically, let others set the normal
            SetAudioBus((int)_busIndex.Value, force: true);
        };

        NetworkComponent.RegisterVar(_effectType);
        _effectType.OnRemoteValueChanged += _ =>
        {
            SetVoiceEffect((VoiceEffectType)_effectType.Value, force: true);
        };

        NetworkComponent.RegisterVar(_megaphoneActive);
        // Unlike the handlers above, this subscribes to OnValueChanged; true swaps in the
        // megaphone range, unit size and volumes, and false restores the values cached in _Ready.
        _megaphoneActive.OnValueChanged += b =>
        {
            AudioPlayer.MaxDistance = (b ? MegaphoneMaxDistance : _initialAudioMaxDistance);
            AudioPlayer.UnitSize = (b ? MegaphoneUnitSize : _initialAudioUnitSize);
            AudioPlayer.VolumeDb = (b ? MegaphoneVolumeDb : _initialAudioVolumeDb);
            AudioPlayer.MaxDb = (b ? MegaphoneMaxDb : _initialAudioMaxDb);
            Network.VoiceManager.EnableLocalVoicePlayerComponentUpdate = b;
            // The bus switch is not forced, so it takes effect only where there is authority;
            // other peers receive the bus through _busIndex.
            if (b)
                SetAudioBus(AudioBusMegaphone);
            else
                ResetAudioBus();
        };
    }

    private void UpdatePlayerVoiceRecording()
    {
        // With multiplayer support, push-to-talk and the capture source follow the saved audio
        // settings (NAudio when native voice is on, Steam otherwise); without it, recording stops.
        if (Network.LobbyManager.IsSupportingMultiplayer())
        {
            Network.VoiceManager.EnablePushToTalk = SettingsManager.Current.Audio.EnablePushToTalk;
            Network.VoiceManager.SetVoiceSourceType(SettingsManager.Current.Audio.EnableNativeVoice ? NetworkVoiceSourceType.NAudio : NetworkVoiceSourceType.Steam);
        }
        else
        {
            ResetPlayerVoiceRecording();
        }
    }

    private void ResetPlayerVoiceRecording()
    {
        Network.VoiceManager.StopRecording();
    }

    public override void _Process(double delta)
    {
        // With 3D audio off, the player parent is pinned to the world origin every frame.
        if (!Spatial3DEnabled && AudioPlayerParent.IsValid())
        {
            AudioPlayerParent.GlobalPosition = Vector3.Zero; // temp: disable spacial 3D audio
        }

        // For the authority player, its own listener is current only while 3D audio is off;
        // clearing it hands listening back to Godot's default, the current camera.
        if (Entity.NetworkComponent.HasAuthority() && AudioListener.IsValid())
        {
            // disable spacial 3D audio
            if (Spatial3DEnabled && AudioListener.IsCurrent())
                AudioListener.ClearCurrent();
            if (!Spatial3DEnabled && !AudioListener.IsCurrent())
                AudioListener.MakeCurrent();
        }

        // Linear decay between frames; the next ProcessData call overwrites the level.
        NormalizedVoiceLevel -= VoiceLevelReductionPerSecond * (float)delta;
        if (NormalizedVoiceLevel < 0f)
            NormalizedVoiceLevel = 0;
    }

    public override void _PhysicsProcess(double delta)
    {
        ProcessAudioQueue();
    }

    private void ProcessAudioQueue()
    {
        // While disabled, or before a nonzero sample rate has created playback, pending frames are
        // dropped rather than kept.
        if (!_isEnabled || _playback == null)
        {
            ClearAudioQueue();
            return;
        }

        // Free space in the generator in frames; nothing beyond this is pushed.
        var framesAvailable = _playback.GetFramesAvailable();

        if (framesAvailable <= 0)
            return;

        // The static buffer only grows and is shared by all instances; its contents are pushed
        // before the method returns.
        if (framesAvailable > _audioBuffer.Length)
            _audioBuffer = new Vector2[framesAvailable];

        // Example: the generator has room for 800 frames and the ring holds 300, so 300 are
        // copied; with 2000 queued, 800 are copied and 1200 wait.
        var toRead = Math.Min(framesAvailable, _available);
        for (var i = 0; i < toRead; i++)
        {
            _audioBuffer[i] = _ringBuffer[_readPos];
            _readPos = (_readPos + 1) % RingBufferSize;
        }

        _available -= toRead;

        if (toRead > 0)
            _playback.PushBuffer(_audioBuffer.AsSpan(0, toRead));
    }

    // Should return the connection ID
    public byte GetOwnerIndex()
    {
        // Zero counts as unknown, so the index is read again from the NetworkComponent on later
        // calls.
        if (_ownerIndex == 0)
        {
            _ownerIndex = NetworkComponent.OwnerIndex.Value;
        }

        return _ownerIndex;
    }

    public void SetEnabled(bool enabled)
    {
        _isEnabled = enabled;
    }

    public bool IsEnabled()
    {
        return _isEnabled;
    }

    public void SetNormalizedVoiceGain(float voiceGain)
    {
        // Power curve on the slider value: with InitialVoiceGain 1.5, 0.5 gives 0.5^2.5 × 1.5 ≈
        // 0.27 and 1 gives 1.5.
        _voiceGain = Mathf.Pow(voiceGain, 2.5f) * InitialVoiceGain;
        _voiceGain = Mathf.Min(_voiceGain, VoiceGainMax);
    }

    public void SetMegaphoneActive(bool active)
    {
        // Only the authority writes the variable; its change handler then reconfigures the player.
        if (Entity.NetworkComponent.HasAuthority())
            _megaphoneActive.Value = active;
    }

    public float GetVoiceGain()
    {
        return _voiceGain;
    }

    public void SetAudioPosition(Vector3 pos, bool local, Basis basis)
    {
        // A non-finite position or basis is logged and ignored, so the audio node keeps its last
        // transform.
        if(!pos.IsFinite() || !basis.IsFinite())
        {
            Log.Error($"Invalid audio position for player\n {pos} {local} {basis}");
            return;
        }
        if (Spatial3DEnabled && AudioPlayerParent.IsValid())
        {
            // local sets the transform relative to the parent node; otherwise it is set in world
            // space.
            if(local)
            {
                AudioPlayerParent.Position = pos;
                AudioPlayerParent.Basis = basis;
            }
            else
            {
                AudioPlayerParent.GlobalPosition = pos;
                AudioPlayerParent.GlobalBasis = basis;
            }
        }
    }

    static Vector2[] _audioBuffer = new Vector2[RingBufferSize];

    private void ClearAudioQueue()
    {
        _available = 0;
        _readPos = 0;
        _writePos = 0;
    }

    private void UpdateSampleRate(uint sampleRate)
    {
        // A zero or unchanged rate returns early, so the stream is rebuilt only on a real rate
        // change.
        if (sampleRate == 0 || sampleRate == _sampleRate)
            return;

        _sampleRate = sampleRate;

        // On a change, the owner's jitter buffer is dropped and a generator with half a second of
        // buffer replaces the stream; Play() must run before GetStreamPlayback yields the new
        // handle.
        Network.VoiceManager.ClearJitterBuffer(_ownerIndex);

        AudioPlayer.Stream = new AudioStreamGenerator
        {
            MixRate = _sampleRate,
            BufferLength = 0.5f,
        };
        AudioPlayer.Play();

        _playback = (AudioStreamGeneratorPlayback)AudioPlayer.GetStreamPlayback();

        // Cache these so we don't need to recalculate them every time.
        var attackSec = Mathf.Max(AttackTimeMs, 0.1f) / 1000f;
        var releaseSec = Mathf.Max(ReleaseTimeMs, 0.1f) / 1000f;
        // Example: 10 ms at 48000 Hz spans 480 samples, so _attackLerp = 1 − e^(−1/480) ≈ 0.00208,
        // and 120 ms gives ≈ 0.000174. Times below 0.1 ms are clamped.
        _attackLerp = 1f - Mathf.Exp(-1f / (attackSec * _sampleRate));
        _releaseLerp = 1f - Mathf.Exp(-1f / (releaseSec * _sampleRate));
    }

    /// <summary>
    /// Shared scratch output of the pitch shifter; the ring-writing loop stops at its length.
    /// </summary>
    private static readonly float[] TempBuffer = new float[16 * 1024];

    public void SetVoiceEffect(VoiceEffectType effectType, bool force = false, float duration = -1f)
    {
        // Without authority, a change is applied only with force, as the _effectType handler does.
        if ((NetworkComponent.HasAuthority() || force) && AudioPlayer.IsValid())
        {
            // A positive duration schedules a reset to Normal; the job checks IsValid, so it does
            // nothing once the node is freed.
            if (duration > 0f)
            {
                Job.Cancel(ref _voicePitchJob);
                _voicePitchJob = WaitJob.Create(_ =>
                {
                    if (this.IsValid())
                        ResetVoiceEffect();
                }, duration);
            }
            // Pitch is applied locally and the byte is synchronised; with force on a remote peer,
            // this writes back the value just received.
            _pitchShifter.Pitch = GetVoiceEffectPitchValue(effectType);
            _effectType.Value = (byte)effectType;
        }
    }

    public void ResetVoiceEffect()
    {
        Job.Cancel(ref _voicePitchJob);
        SetVoiceEffect(VoiceEffectType.Normal);
    }

    [Pure]
    private static float GetVoiceEffectPitchValue(VoiceEffectType effectType)
    {
        return effectType switch
        {
            VoiceEffectType.High => 1.2f,
            VoiceEffectType.Low => 0.8f,
            _ => 1f
        };
    }

    public void SetAudioBus(StringName busName, bool force = false, float duration = -1f)
    {
        if ((NetworkComponent.HasAuthority() || force) && AudioPlayer.IsValid())
        {
            if (duration > 0f)
            {
                Job.Cancel(ref _voiceModifierJob);
                _voiceModifierJob = WaitJob.Create(_ =>
                {
                    if (this.IsValid())
                        ResetAudioBus();
                }, duration);
            }

            // When voice modifiers are off in multiplayer, the bus stays unchanged, but the index
            // is still written to the network variable.
            if(CanApplyVoiceEffect())
                AudioPlayer.SetBus(busName);

            var idx = AudioServer.GetBusIndex(busName);
            _busIndex.Value = (byte)idx;
        }
    }

    /// <summary>
    /// Overload used by the _busIndex handler; it resolves the name from the AudioServer.
    /// </summary>
    public void SetAudioBus(int busIndex, bool force = false)
    {
        if ((NetworkComponent.HasAuthority() || force) && AudioPlayer.IsValid())
        {
            var busName = AudioServer.GetBusName(busIndex);
            if(CanApplyVoiceEffect())
                AudioPlayer.SetBus(busName);
            _busIndex.Value = (byte)busIndex;
        }
    }

    public void ResetAudioBus()
    {
        // Cancels any pending timed reset, then returns to DefaultAudioBusName.
        Job.Cancel(ref _voiceModifierJob);
        SetAudioBus(DefaultAudioBusName);
    }

    public string GetCurrentAudioBus()
    {
        return AudioPlayer.GetBus();
    }

    private bool CanApplyVoiceEffect()
    {
        // Outside multiplayer, modifiers always apply; in multiplayer, only when the setting is
        // on.
        return SettingsManager.Current.Audio.EnableVoiceModifier || !Network.LobbyManager.IsSupportingMultiplayer();
    }

    public void ProcessData(ReadOnlySpan<byte> data, bool outputToSpeaker, uint sampleRate)
    {
        try
        {
            // Set to zero first, so a disabled component or an empty frame reports silence.
            NormalizedVoiceLevel = 0; // report as zero when no data has been recorded
            if (!_isEnabled)
                return;

            if (data.Length > 0)
            {
                UpdateSampleRate(sampleRate);
                _pitchShifter.Gain = _voiceGain;

                // Speaker output and the modifier setting together decide what the pitch shifter
                // is told to send to playback.
                var sendToPlayback = outputToSpeaker && CanApplyVoiceEffect();
                var num_samples = _pitchShifter.Process(data, data.Length, TempBuffer, sendToPlayback);
                // The peak absolute sample of the processed block drives the envelope.
                var peak = 0f;

                // preprocess to calculate volume levels (rms like NVC wouldn't work here)
                for (var i = 0; i < num_samples; i++)
                {
                    var sample = Mathf.Abs(TempBuffer[i]);
                    if (sample > peak)
                        peak = sample;
                }

                if(peak > SilenceThreshold && peak > _envelope)
                {
                    // using Lerp is an expensive operation, if we have large frame buffers, we need to do maths over it
                    var lerpWeight = Mathf.Pow(1f - _attackLerp, num_samples);
                    _envelope = Mathf.Lerp(_envelope, peak, 1f - lerpWeight);
                }
                else
                {
                    // With a release of ≈ 0.000174 over 960 samples, the weight is ≈ e^(−1/6) ≈
                    // 0.85, so the envelope falls about 15% per frame.
                    var lerpWeight = Mathf.Pow(1f - _releaseLerp, num_samples);
                    _envelope = Mathf.Lerp(_envelope, 0f, 1f - lerpWeight);
                }

                // Only speaker output enters the ring; the level is computed either way.
                if (outputToSpeaker)
                {
                    var tempLength = TempBuffer.Length;

                    for (var i = 0; i < num_samples; i++)
                    {
                        if (i >= tempLength)
                            break;

                        var sample = TempBuffer[i];

                        // The mono sample is copied to both channels of the stereo frame.
                        _ringBuffer[_writePos] = new Vector2(sample, sample);
                        _writePos = (_writePos + 1) % RingBufferSize;
                        // When the ring is full the oldest frame is overwritten, so the read
                        // position moves on with it.
                        if (_available >= RingBufferSize)
                            _readPos = (_readPos + 1) % RingBufferSize;
                        else
                            _available++;
                    }
                }


                // convert to decibels
                var envelopeDb = Mathf.LinearToDb(
                    Mathf.Max(_envelope * Mathf.DbToLinear(ExtraGainDb), 1e-6f)
                );

                // Maps NoiseFloorDb..0 dB onto 0..1. With the defaults, an envelope of 0.1 plus 6
                // dB is about −14 dB, giving (−14 + 45)/45 ≈ 0.69; the 1e-6 floor (−120 dB) clamps
                // to 0.
                var normalizedLevel = (envelopeDb - NoiseFloorDb) / (0f - NoiseFloorDb);

                NormalizedVoiceLevel = Mathf.Clamp(normalizedLevel, 0f, 1f);
            }
        }
        catch
        {
        }
    }
}
