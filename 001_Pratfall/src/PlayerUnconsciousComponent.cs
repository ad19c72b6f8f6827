/*
 * Tracks whether a networked player is knocked out, either for a timed period or on death, and
 * holds that state in a networked bool registered for reliable sending. Only the peer with
 * authority writes the flag: other peers send their requests as a network event, which the handler
 * passes to SetUnconsciousFor. Whenever the flag's value changes, InternalSetUnconscious toggles
 * the ragdoll and plays the hit sound, and on the authority it also switches movement, rotation
 * and interaction input. _Process counts the timer down and clears the flag when it runs out.
 */
using System.Runtime.CompilerServices;
using Godot;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
[RequireComponent<NetworkComponent>]
public partial class PlayerUnconsciousComponent : Node, IComponent, ILifecycleHandler
{
    /// <summary>
    /// A value of -1 means no timed knockout; only positive values are counted down in _Process.
    /// </summary>
    private float unconsciousSeconds = -1f;
    private NetworkVarBool _isUnconscious = new(false);
    [Export]
    public AudioClip HitSound;
    [Export]
    public Node3D CameraHeadNode;

    private IEntity __internalEntity;

    public bool IsUnconscious => _isUnconscious.Value;

    public override void _Ready()
    {
        base._Ready();
        
        Entity.NetworkComponent.RegisterVar(_isUnconscious, NetworkMessageSendOption.Reliable);
        Entity.DeathComponent.OnDeath += () =>
        {
            // The timer is cleared on death so a running knockout cannot expire and wake a dead
            // player.
            unconsciousSeconds = -1;
            SetUnconscious(true);
        };
        Entity.DeathComponent.OnResurrect += () =>
        {
            SetUnconscious(false);
            ResetPlayerRotation();
        };
        // Side effects are applied from the value change rather than from the setters, so each
        // peer reacts to the replicated state.
        _isUnconscious.OnValueChanged += (b) => { InternalSetUnconscious(b); };
    }
    
    public void OnStart()
    {
        // Subscribed here and removed in OnDestroy, so the handler is attached only between start
        // and destroy.
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
    }

    public void OnDestroy()
    {
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }
    
    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        switch (eventId)
        {
            case Constants.EventIdSetUnconscious:
            {
                var eventObj = eventData.GetEvent<NetworkEvent<float>>();
                SetUnconsciousFor(eventObj.Value);
                break;
            }
        }
    }

    public override void _Process(double delta)
    {
        base._Process(delta);
        
        // Example: 2 seconds at a delta of 0.016 reaches zero after about 125 frames, then the
        // flag is cleared and the timer reset to -1. A non-positive duration never counts down, so
        // that knockout lasts until something else clears it.
        if (unconsciousSeconds > 0)
        {
            unconsciousSeconds -= (float)delta;
            if (unconsciousSeconds <= 0)
            {
                SetUnconscious(false);
                unconsciousSeconds = -1;
            }
        }
    }
    
    private void ResetPlayerRotation()
    {
        var rigidBody = this.GetEntity<Node3D>();
        var rotation = rigidBody.GlobalRotation;
        // Pitch and roll are zeroed while yaw is kept, so the body stands upright facing its last
        // heading.
        rotation.X = 0;
        rotation.Z = 0;
        rigidBody.GlobalRotation = rotation;
    }
    
    public void RequestSetUnconsciousFor(float seconds)
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            SetUnconsciousFor(seconds);
        }
        else
        {
            // The peer receiving this event calls SetUnconsciousFor, whose write only takes effect
            // there if that peer has authority.
            Entity.NetworkComponent.SendEvent(Constants.EventIdSetUnconscious, new NetworkEvent<float>(seconds), NetworkMessageSendOption.Reliable);
        }
    }
            
    [DebugConsoleCommand]
    public void SetUnconsciousFor(float seconds)
    {
        // A request made while already unconscious is ignored, so a second hit neither extends nor
        // shortens the current timer.
        if (!_isUnconscious)
        {
            unconsciousSeconds = seconds; 
            SetUnconscious(true);
        }
    }
    
    public void SetUnconscious(bool unconscious)
    {
        // On peers without authority this call has no effect; they must go through
        // RequestSetUnconsciousFor.
        if (Entity.NetworkComponent.HasAuthority())
        {
            _isUnconscious.Value = unconscious;
        }
    }

    public void InternalSetUnconscious(bool unconscious)
    {
        Entity.RagdollComponent.SetRagdollEnabled(unconscious, false, true);
        
        if (unconscious)
        {
            // The sound plays at the rigid body's position on every peer that sees the change.
            HitSound.Play(this.GetEntity<RigidBody3D>().GlobalPosition);
            if (Entity.NetworkComponent.HasAuthority())
            {
                // Reports one unconscious event for this entity, sent only on the authority.
                GameEventBus.Instance.SendEvent(GameplayTags.Stats_Gameplay_Unconscious,
                    new GameEvent<IEntity, int>(this.Entity, 1));
                Entity.FirstPersonMovementComponent.ProcessMovementInput = false;
                Entity.FirstPersonMovementComponent.ProcessRotationInput = false;
                Entity.InteractionComponent.IsEnabled = false;
            }
        }
        else
        {
            Entity.InteractionComponent.IsEnabled = true;
            if (Entity.NetworkComponent.HasAuthority())
            {
                Entity.FirstPersonMovementComponent.ProcessMovementInput = true;
                Entity.FirstPersonMovementComponent.ProcessRotationInput = true;
            }
        }
    }
    
    #region Lifecycle methods
    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }

    /// <summary>
    /// Returns the <see cref="IEntity"/> that is associated with this component.
    /// </summary>
    public IEntity Entity
    {
        // The entity is looked up through the helper using the cached field passed by ref.
        get => EcsHelper.GetEntityRef(ref __internalEntity, this);
    }
    
    public T GetEntity<T>() where T : class
    {
        return EcsHelper.CastEntityTo<T>(Entity);
    }

    
    public ComponentType GetComponentType()
    {
        return ComponentType.PlayerUnconsciousComponent;
    }

    public void RegisterComponent()
    {
        EcsHelper.RegisterComponent<PlayerUnconsciousComponent>(this);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType()
    {
        return LifecycleUpdateType.None;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what)
    {
        LifecycleHelper.ProcessNotification(this, this, what);
    }
    #endregion
}
