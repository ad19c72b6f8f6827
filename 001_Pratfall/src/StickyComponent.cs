/*
 * Makes a physics entity stick to what it touches, optionally only after it has been thrown.
 * Contacts from the entity's contact listener set a networked stuck flag, freeze the rigid body,
 * play a sound, raise events and can kill the entity. The flag's change handler disables or
 * restores colliders on each peer that receives the value. The body that was hit is remembered
 * with a relative transform, and each update re-applies that transform so the entity follows the
 * body. Picking the entity up clears the target and, on the authority, the flag.
 */
using Godot;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class StickyComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent InteractableComponent;
    [Export] public bool AlignOnStick;
    [Export] public bool OnlyStickyAfterThrow = true;
    [Export] public bool FakeReparentToStuckObject = true;
    [Export] public bool KillOnStick = false;
    [Export] public bool DisableColliderOnStick = true;
    [Export] public AudioClip StickSound;
    [Export] public GameplayTag GameEventTagOnStick;

    public System.Action<Node3D> OnStuckToObject;
    public System.Action<StickyComponent> OnStuck;

    private NetworkVarBool _isStuck = new NetworkVarBool();
    /// <summary>
    /// Holds only the colliders this component disabled, so un-sticking leaves colliders that were
    /// already disabled as they were.
    /// </summary>
    private List<CollisionShape3D> _disabledCollisionShapes = new();

    private bool _thrown;
    /// <summary>
    /// Entity pose in the stuck body's space; for example, a body at x=2 and an entity at x=5 give
    /// an offset of 3.
    /// </summary>
    private Transform3D _localStuckTransform;
    private Node3D _stuckToObject;
    #region Lifecycle
    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(_isStuck);
        // Handler is attached in OnReady, so flag changes before that don't touch colliders.
        _isStuck.OnValueChanged += (b) =>
        {
            if (b && DisableColliderOnStick)
            {
                this.GetEntity<Node3D>().IterateChildrenRecursively<CollisionShape3D>((n) =>
                {
                    return false;
                },
                (collider) =>
                {
                    if (!collider.Disabled)
                    {
                        collider.Disabled = true;
                        _disabledCollisionShapes.Add(collider);
                    }
                });
            }
            else if (!b && DisableColliderOnStick)
            {
                foreach(var collider in _disabledCollisionShapes)
                {
                    collider.Disabled = false;
                }
                // Cleared so a later stick starts from an empty list and no collider is re-enabled
                // twice.
                _disabledCollisionShapes.Clear();
            }
        };
    }

    public void OnStart()
    {
        Entity.ContactListenerComponent.OnNewContact += OnNewContact;

        // If no interactable is assigned, _thrown never becomes true, and with
        // OnlyStickyAfterThrow set the entity never sticks.
        if (InteractableComponent.IsValid())
        {
            InteractableComponent.OnDropped += OnDropped;
            InteractableComponent.OnPickedUp += OnPickedUp;
        }
    }

    public void OnDestroy()
    {
        Entity.ContactListenerComponent.OnNewContact -= OnNewContact;

        if (InteractableComponent.IsValid())
        {
            InteractableComponent.OnDropped -= OnDropped;
            InteractableComponent.OnPickedUp -= OnPickedUp;
        }
    }

    /// <summary>
    /// Follows the stuck body: with the offset of 3 above, a body moved to x=10 puts the entity at
    /// x=13. Skipped while the body is freed or outside the tree; non-finite results are dropped so
    /// NaN or infinity never reaches the node.
    /// </summary>
    public void OnUpdate(double delta)
    {
        if (_stuckToObject.IsValid() && _stuckToObject.IsInsideTree())
        {
            var stickyNode = this.GetEntity<Node3D>();
            var finalTransform = _stuckToObject.GlobalTransform * _localStuckTransform;
            if (finalTransform.IsFinite())
            {
                stickyNode.GlobalTransform = finalTransform;
            }
        }
    }
    #endregion

    /// <summary>
    /// Records whether the last release was a throw; a plain drop resets it.
    /// </summary>
    private void OnDropped(InteractableComponent interactable, InteractableHolderComponent holder, bool wasThrown)
    {
        if (wasThrown)
        {
            _thrown = true;
        }
        else
        {
            _thrown = false;
        }
    }

    private void OnPickedUp(InteractableComponent arg1, InteractableHolderComponent arg2)
    {
        // Clearing the target lets the next contact record a new body, because the reparent step
        // only runs while no target is set.
        _stuckToObject = null;
        _thrown = false;

        if (Entity.NetworkComponent.HasAuthority())
        {
            _isStuck.Value = false;
        }
    }

    private void OnNewContact(PhysicsContact obj)
    {
        var rigidBodyEntity = this.GetEntity<RigidBody3DEntity>();
        if (OnlyStickyAfterThrow && !_thrown)
        {
            return;
        }

        // Contacts with a body whose collision layer mask equals exactly 16 are ignored; a mask
        // that merely includes that bit still sticks.
        if (obj.Body.IsValid() && obj.Body.CollisionLayer == 16u)
        {
            return;
        }

        _isStuck.Value = true;

        StickSound.Play(obj.Position, -1);

        // Alignment moves the entity to the contact point and faces it along the contact normal
        // before freezing.
        if (AlignOnStick && _thrown)
        {
            rigidBodyEntity.GlobalPosition = obj.Position;
            rigidBodyEntity.LookAtSafe(obj.Position + obj.Normal, Vector3.Up);
            rigidBodyEntity.Freeze = true;
        }
        else
        {
            rigidBodyEntity.Freeze = true;
        }

        OnStuck?.Invoke(this);

        // Only the first body is kept; later contacts while attached still set the flag and fire
        // OnStuck but don't change the target.
        if (rigidBodyEntity.Freeze && FakeReparentToStuckObject && !_stuckToObject.IsValid())
        {
            _stuckToObject = obj.Body;

            if (_stuckToObject.IsValid())
            {
                // Computed once at impact, so in OnUpdate the body transform times this offset
                // reproduces that pose.
                _localStuckTransform = _stuckToObject.GlobalTransform.AffineInverse() * rigidBodyEntity.GlobalTransform;
                OnStuckToObject?.Invoke(_stuckToObject);

                if (GameEventTagOnStick.IsValid())
                {
                    GameEventBus.Instance.SendEvent(GameEventTagOnStick, new GameEvent<IEntity, Node3D>(Entity, _stuckToObject));
                }
            }
        }

        if (KillOnStick)
        {
            // Kill comes after the events, so listeners see the stick before the death.
            Entity.DeathComponent.Kill();
        }
    }

    #region Extras
    public override void _Notification(int what) => this.ProcessNotification(what);
    #endregion

    #region Generated Code
    private IEntity __internalEntity;

    public IEntity Entity
    {
        get => EcsHelper.GetEntityRef(ref __internalEntity, this);
    }

    public T GetEntity<T>() where T : class
    {
        return EcsHelper.CastEntityTo<T>(Entity);
    }

    public ComponentType GetComponentType() => ComponentType.StickyComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent<StickyComponent>(this);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.Update;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
    #endregion
}
