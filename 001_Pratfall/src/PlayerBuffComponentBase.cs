/*
 * Runs timed player buffs that are shared over the network. On the authority, a request sets the
 * effect flag, waits ActivationDelay, then turns the buff on, records its duration and schedules
 * its end. Callers without authority send the request as a reliable event holding a node path and
 * the seconds, and the authority matches it back to this component. Change handlers on the
 * replicated flags play sound and particles and call the OnEffectStart/OnEffectEnd hooks, while
 * _Process counts down the whole seconds left. RegisterNetworkVars must run before RegisterEvents,
 * because RegisterEvents dereferences the stored entity.
 */
using Godot;

[GlobalClass, ScriptPath("res://scripts/gameplay/components/PlayerBuffComponentBase.cs")]
public abstract partial class PlayerBuffComponentBase : Node3D
{
    [Export]
    public PlayerBuffType BuffType;

    [Export]
    public bool DisableOnGameRestart = true;
    [Export]
    public bool ShowCooldownInBuffBar = true;
    [Export]
    public Texture2D? Icon;
    [Export]
    public Color IconColor;
    [Export]
    public GpuParticles3D? Particles;

    [Export]
    public PackedScene? BeanParticles;
    [Export]
    public AudioClip? BeanAteClip;
    [Export]
    public Node3D? BeanParticleTarget;
    [Export]
    public AudioClip? OnEnabledClip;
    [Export]
    public AudioClip? OnDisabledClip;
    [Export]
    public float ActivationDelay = 1f;

    /// <summary>
    /// Holds the pending expiry job, while the next field holds the delayed activation job; both
    /// are cancelled on restart and on re-enable so an older timer cannot switch off a newer buff.
    /// </summary>
    JobHandle _jobHandle;
    JobHandle _jobActivationHandle;

    NetworkVarBool _enabled = new(false);
    NetworkVarBool _enabledEffect = new(false);

    /// <summary>
    /// Total seconds as a float, next to the whole seconds remaining; PercentageLeft divides the
    /// second by the first.
    /// </summary>
    NetworkVarFloat _duration = new(0);
    NetworkVarInt _durationLeft = new(0);

    /// <summary>
    /// Frame time gathered toward the next whole-second tick.
    /// </summary>
    float _localTime = 0;

    IEntity? _entity = null;


    /// <summary>
    /// Runtime only
    /// Is the effect enabled
    /// </summary>
    public bool IsEnabled => _enabled.Value;
    /// <summary>
    /// Runtime only
    /// Percentage left of time for the current duration
    /// </summary>
    public float PercentageLeft
    {
        get
        {
            // A zero duration means no buff is running, and this also avoids dividing by zero;
            // with a duration of 10 and 4 left the result is 0.4.
            if(_duration.Value == 0) return 0f;
            return _durationLeft.Value / (float)_duration.Value;
        }
    }

    /// <summary>
    /// Set variable local/remote authority
    /// </summary>
    /// <param name="entity"></param>
    public void RegisterNetworkVars(IEntity entity)
    {
        _entity = entity;
        entity.NetworkComponent.RegisterVar(_enabled, NetworkMessageSendOption.Reliable);
        entity.NetworkComponent.RegisterVar(_enabledEffect, NetworkMessageSendOption.Reliable);
        entity.NetworkComponent.RegisterVar(_duration, NetworkMessageSendOption.Reliable);
        entity.NetworkComponent.RegisterVar(_durationLeft, NetworkMessageSendOption.Reliable);

        // This flag turns true as soon as the request is made, before the activation delay, so the
        // bean particles and the eating sound come first and the enabled flag follows
        // ActivationDelay later.
        _enabledEffect.OnValueChanged += b =>
        {
            if (b)
            {
                        // do bean particles
                        if (BeanParticles.IsValid())
                        {
                            var particles = BeanParticles.Instantiate() as GpuParticles3D;
                            AddChild(particles);
                            particles!.GlobalPosition = BeanParticleTarget!.GetGlobalPosition();
                            particles.SetEmitting(true);

                            // Frees the spawned particle node one second after its lifetime, if it
                            // still exists.
                            WaitJob.Create(j =>
                            {
                                if (particles.IsValid())
                            {
                                particles.QueueFree();
                            }
                        }, particles.Lifetime + 1);
                }

                // sound
                BeanAteClip.Play((entity as RigidBody3D)!.GlobalPosition);
            }
        };
        _enabled.OnValueChanged += b =>
        {
            // sound
            var ent = entity as RigidBody3D;
            if (b)
                OnEnabledClip.Play(ent!.GlobalPosition);
            else
                OnDisabledClip.Play(ent!.GlobalPosition);

            // particles
            if (Particles.IsValid())
            {
                // Emission is toggled only when it differs from the new state.
                if(b && !Particles.IsEmitting())
                {
                    Particles.Emitting = true;
                }
                else if(!b && Particles.IsEmitting())
                {
                    Particles.Emitting = false;
                }
            }

            if(b)
            {
                OnEffectStart();
            }
            else
            {
                OnEffectEnd();
            }
        };
    }
    public void RegisterEvents()
    {
        _entity!.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
        GameEventBus.OnGameEventReceived += OnGameEventReceived;
    }
    public void UnregisterEvents()
    {
        _entity!.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
        GameEventBus.OnGameEventReceived -= OnGameEventReceived;
    }

    void OnGameEventReceived(GameplayTag tag, IGameEvent eventData)
    {
        if(tag == GameplayTags.Game_Restart && DisableOnGameRestart)
        {
            // Cancels any pending activation or expiry so neither fires after the restart; only
            // the authority writes the flags, and their values then replicate.
            Job.Cancel(ref _jobHandle);
            Job.Cancel(ref _jobActivationHandle);
            if(_entity!.NetworkComponent.HasAuthority())
            {
                _enabled.Value = false;
                _enabledEffect.Value = false;
            }
        }
    }

    /// <summary>
    /// Remote available
    /// </summary>
    /// <param name="seconds"></param>
    public void RequestEnableForSeconds(float seconds)
    {
        if(_entity!.NetworkComponent.HasAuthority())
        {
            EnableForSeconds(seconds);
            return;
        }

        // The path lets the receiver find this exact component on the entity.
        _entity.NetworkComponent.SendEvent(Constants.EventIdPlayerBuffStart, new NetworkPlayerBuffStartEvent(new NetworkPath(this, _entity.NetworkComponent), seconds), NetworkMessageSendOption.Reliable);
    }
    /// <summary>
    /// HasAuthority available
    /// </summary>
    /// <param name="seconds"></param>
    public void EnableForSeconds(float seconds)
    {
        // Without authority this does nothing, which is why remote callers go through
        // RequestEnableForSeconds.
        if(_entity!.NetworkComponent.HasAuthority())
        {
            _enabledEffect.Value = true;
            // Cancelling here makes a repeated call restart the timers instead of letting an
            // earlier expiry end the new buff.
            Job.Cancel(ref _jobHandle);
            Job.Cancel(ref _jobActivationHandle);
            _jobActivationHandle = WaitJob.Create(j =>
            {
                // The node may have been freed during the delay.
                if(!this.IsValid()) return;

                _enabled.Value = true;
                _duration.Value = seconds;
                // Truncates to whole seconds: 7.5 gives 7 left while _duration keeps 7.5, so
                // PercentageLeft starts near 0.93.
                _durationLeft.Value = (int)seconds;
                _localTime = 0f;

                Job.Cancel(ref _jobHandle);
                _jobHandle = WaitJob.Create(j =>
                {
                    if(!this.IsValid()) return;

                    _enabled.Value = false;
                    _enabledEffect.Value = false;
                }, seconds);
                
                // Starts the per-frame countdown, which turns itself off once the buff is
                // disabled.
                SetProcess(true);
                OnEffectStart();
            }, ActivationDelay);
        }
    }
    public override void _Process(double delta)
    {
        base._Process(delta);

        if (IsEnabled)
        {
            _localTime += (float)delta;
            // Keeps the fraction over one second; frames summing to 1.02 leave 0.02 and remove one
            // second.
            if(_localTime >= 1f)
            {
                _localTime--;
                _durationLeft.Value--;
            }
        }
        else
        {
            // Resets both values so PercentageLeft reads 0, then stops processing until the next
            // enable.
            _durationLeft.Value = 0;
            _duration.Value = 0;
            SetProcess(false);
        }
    }

    void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdPlayerBuffStart)
        {
            var networkEvent = eventData.GetEvent<NetworkPlayerBuffStartEvent>();
            // Ignores start events meant for other buff components on the same entity.
            if (networkEvent.Path.GetNode<PlayerBuffComponentBase>() == this)
            {
                EnableForSeconds(networkEvent.Duration);
            }
        }
    }
    protected virtual void OnEffectStart() { }
    protected virtual void OnEffectEnd() { }
}

/// <summary>
/// Network payload for a buff start request. Serialize writes Path then Duration, and Deserialize
/// must read them in the same order.
/// </summary>
public struct NetworkPlayerBuffStartEvent : INetworkEvent, ISerializationCallbackReceiver
{
    public NetworkPath Path;
    public float Duration;

    public NetworkPlayerBuffStartEvent(NetworkPath path, float duration)
    {
        Path = path;
        Duration = duration;
    }

    public override string ToString()
    {
        return $"NetworkPlayerBuffStartEvent, Path: {Path}, Duration: {Duration}";
    }

    public void Serialize(ByteBufferWriter writer)
    {
        writer.Write(Path);
        writer.Write(Duration);
    }

    public void Deserialize(ByteBufferReader reader)
    {
        Path = reader.ReadNetworkPath();
        Duration = reader.ReadSingle();
    }
}
