/*
 * Implements a grapple gun that an interactable holder fires to anchor a rope at a raycast hit
 * point. The primary action queues a physics-thread raycast, and the authority's Shoot stores the
 * anchor point and a fixed rope length in network vars. It also stores the hit entity's network
 * component and a local transform, so the anchor follows that body. Each physics tick the
 * authority pulls the holder, or the gun when not held, toward the anchor once the rope is taut,
 * and whichever peer owns the stuck body pulls it back. Rope and claw visuals extend over a
 * LerpJob, and remote peers start that animation when the attached flag changes.
 */
using System.Runtime.CompilerServices;
using Godot;

[GlobalClass, RequireComponent<NetworkComponent>]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableGrappleHookComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent Interactable;

    [Export] public int Ammo = 1;
    [Export] public float InfiniteAmmoCooldown = .5f;
    [Export] public AudioClip ShootAudio;
    [Export] public AudioClip EmptyAudio;
    [Export] public AudioClip NoTargetAudio;
    [Export] public GpuParticles3D ShootParticles;

    [Export] public float ShootAnimationDuration = 1;
    
    [Export] public Node3D Rope;
    [Export] public Node3D RopeSlack;
    [Export] public Node3D RopeStraight;
    [Export] public Node3D Claw;
    [Export] public Node3D LineOrigin;
    [Export] public Node3D AmmoVisuals;
    [Export] public Node3D RopeTargetPosition;

    /// <summary>
    /// Milliseconds from Time.GetTicksMsec at the last successful shot; it is read only to throttle
    /// shots when infinite ammo is enabled.
    /// </summary>
    private double _lastShootTime;
    [Export] public Curve ShootCurve;
    [Export] public float RopePower = 1000;
    [Export] public float MaxRopeLengthForce = 2;
    [Export] public float PlayerStuckDelay = 30;
    
    [Export] public Node3D Barrel;
    [Export] public Curve BarrelRotationCurve;
    [Export] public float BarrelRotationDuration = .5f;
    
    /// <summary>
    /// Handle of the rope-extension LerpJob; while it is still queued, pulling and the per-frame
    /// rope update are skipped so the animation is not overridden.
    /// </summary>
    private JobHandle _shootJob;
    
    private NetworkVarInt _currentAmmo = new(0);
    private NetworkVarVector3 _currentTarget = new(Vector3.Zero);

    private NetworkVarBool _isAttached = new(false);
    private NetworkVarFloat _currentLength = new(0);

    private NetworkVarNetworkComponent _stuckComponent = new(null);
    private NetworkVarTransform3D _localStuckTransform = new(default(Transform3D));
    
    /// <summary>
    /// Counts whole seconds the hook has stayed in a player while the gun is not held, compared
    /// against PlayerStuckDelay.
    /// </summary>
    private NetworkVarInt _stuckToPlayerDuration = new(0);
    
    /// <summary>
    /// Accumulates fractional seconds of delta so the counter above advances once per second.
    /// </summary>
    private float _localTime;

    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(_currentAmmo);
        Entity.NetworkComponent.RegisterVar(_currentTarget);
        Entity.NetworkComponent.RegisterVar(_currentLength);
        Entity.NetworkComponent.RegisterVar(_stuckComponent);
        Entity.NetworkComponent.RegisterVar(_localStuckTransform);
        Entity.NetworkComponent.RegisterVar(_isAttached);
        Entity.NetworkComponent.RegisterVar(_stuckToPlayerDuration);

        // The handler ignores the new value, so any remote change to the attached flag replays the
        // shot animation on non-authority peers; the authority animates directly in Shoot.
        _isAttached.OnRemoteValueChanged += _ => AnimateShot();
        _currentAmmo.OnValueChanged += newValue => AmmoVisuals.Visible = newValue > 0;
    }

    public void OnDestroy()
    {
        // Rope and Claw are reparented to the world root, so they are not freed with this node and
        // must be freed here.
        Rope.QueueFree();
        Claw.QueueFree();
    }

    public void OnStart()
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            // Only the authority seeds ammo; other peers receive it through the network var.
            _currentAmmo.Value = Ammo;
        }
        
        if(LevelManager.GetActiveWorldRoot(out var activeRoot))
            Rope.Reparent(activeRoot);
        
        Interactable.OnPrimaryAction += (_, _) =>
        {
            var infiniteAmmo = CustomGameManager.GetGameSettings(CustomGameSettings.InfiniteAmmo, false);
            // With a cooldown of 0.5 the window is 500 ms: after a shot at 10000 ms, a click at
            // 10300 ms is ignored.
            if(infiniteAmmo && Time.GetTicksMsec() - _lastShootTime < InfiniteAmmoCooldown * 1000)
                return;
            
            var rb = GetEntity<RigidBody3D>();
            if (_currentAmmo.Value > 0)
            {
                // The raycast runs in the physics step, and the node may have been freed before
                // the queued action executes.
                MainThreadDispatcher.Instance.EnqueuePhysics(() =>
                {
                    if (!this.IsValid()) return;
                    if (RaycastTarget(out var pos, out var obj))
                    {
                        if (Entity.NetworkComponent.HasAuthority())
                        {
                            // Shoot raycasts again and writes the target state; ammo only drops
                            // when it reports a hit.
                            var success = Shoot();
                            if (success)
                            {
                                _lastShootTime = Time.GetTicksMsec();
                                if (!infiniteAmmo)
                                    _currentAmmo.Value--;
                            }
                        }
                    }
                    else
                    {
                        if (Entity.NetworkComponent.HasAuthority())
                        {
                            NoTargetAudio.Play(rb.GlobalPosition);
                        }
                    }
                });
            }
            else
            {
                EmptyAudio.Play(rb.GlobalPosition);
            }
        };
    }

    private void PlayShootEffect()
    {
        var rb = GetEntity<RigidBody3D>();
        ShootAudio.Play(rb.GlobalPosition);
        // Every step adds the curve sample as a further rotation, so the barrel's total turn is
        // the sum of samples over BarrelRotationDuration.
        if (ShootParticles.IsValid())
            ShootParticles.Restart();
        LerpJob.Create((j, p) =>
        {
            if (this.IsValid() && Barrel.IsValid() && BarrelRotationCurve.IsValid())
            {
                Barrel.RotateY(BarrelRotationCurve.Sample(p));
            }
        }, _ =>
        {
        }, BarrelRotationDuration);
    }

    private bool RaycastTarget(out Vector3 pos, out Node hitObj)
    {
        pos = Vector3.Zero;
        hitObj = null;
        var rb = GetEntity<RigidBody3D>();
        // A holder is required, so a gun lying loose never finds a target.
        if(!rb.IsValid() || !Interactable.IsValid() || !Interactable.CurrentInteractableHolder.IsValid())
            return false;
        var holder = Interactable.CurrentInteractableHolder.GetEntity<RigidBody3DEntity>();
        var holdTransform = Interactable.CurrentInteractableHolder.HoldTransform;
        var origin = holdTransform.GlobalPosition;
        // Aims along the hold transform's +Z axis with a fixed 100-unit range.
        var dir = holdTransform.GlobalBasis.Z;
        var target = origin + dir * 100;
        if (PhysicsHelper.RaycastGround(rb.GetWorld3D().DirectSpaceState, origin, target, out var hitPos,
                out _, out var obj))
        {
            hitObj = obj;
            pos = hitPos;
            return true;
        }

        return false;
    }
    
    private RigidBody3D GetAttachedRigidBody()
    {
        // While held, the holder's body is pulled, so the rope drags the player rather than the
        // gun.
        if(Interactable.GetIsCurrentlyBeeingHeld(true))
            return Interactable.CurrentInteractableHolder.GetEntity<RigidBody3DEntity>();
        
        return GetEntity<RigidBody3D>();
    }

    private Vector3 GetAttachedPosition()
    {
        if (Interactable.GetIsCurrentlyBeeingHeld(true))
            return Interactable.CurrentInteractableHolder.GlobalPosition;
        
        return LineOrigin.GlobalPosition;
    }

    private Vector3 GetTargetPosition()
    {
        // When stuck to an entity, the stored local transform is mapped back through that entity's
        // current transform, so the anchor moves with it; otherwise the fixed world point is used.
        if (_stuckComponent.Value.IsValid())
        {
            var rb = _stuckComponent.Value.GetEntity<Node3D>();
            var global = rb.GlobalTransform * _localStuckTransform;
            return global.Origin;
        }
        
        return _currentTarget.Value;
    }
    
    public override void _PhysicsProcess(double delta)
    {
        base._PhysicsProcess(delta);

        if (Entity.NetworkComponent.HasAuthority())
        {
            //if holder not is holder anymore, detach.
            if (_isAttached.Value && !_shootJob.IsInQueue())
            {
                // The holder has switched to another item, so the gun is dropped from its
                // inventory slot and this tick's pull is skipped.
                if (Interactable.CurrentInteractableHolder.IsValid() && Interactable.CurrentInteractableHolder.CurrentlyHeldInteractable != Interactable)
                {
                    var holder = Interactable.CurrentInteractableHolder.Entity.InventoryComponent;
                    var index = holder.GetSlotIndex(GetEntity<Node3D>());
                    holder.DropSlot(index);
                    return;
                }
                else
                {
                    //process pull
                    PullOnObject(GetAttachedRigidBody(), GetAttachedPosition(), GetTargetPosition());
                    //if target is player and is held, reset timer
                    if (_stuckComponent.Value.IsValid() && _stuckComponent.Value.Entity is Player)
                    {
                        _localTime += (float)delta;
                        if (_localTime >= 1)
                        {
                            // Subtracting 1 keeps the remainder: 0.98 plus a delta of 0.05 gives
                            // 1.03, counts one second and carries 0.03.
                            _localTime--;
                            if (Interactable.GetIsCurrentlyBeeingHeld(true))
                            {
                                // Holding the gun keeps the counter at zero; only unheld time
                                // counts.
                                _stuckToPlayerDuration.Value = 0;
                            }
                            else
                            {
                                _stuckToPlayerDuration.Value++;
                                // With the default of 30, about 30 seconds stuck in a player
                                // without being held frees the whole gun entity.
                                if (_stuckToPlayerDuration.Value >= PlayerStuckDelay)
                                {
                                    GetEntity<Node3D>().QueueFree();
                                }
                            }

                        }
                    }
                }
            }
        }
        
        //if is attached to another object we have authority over, pull that object to own.
        if(_isAttached.Value && !_shootJob.IsInQueue() && _stuckComponent.Value.IsValid() && _stuckComponent.Value.HasAuthority())
        {
            if (_stuckComponent.Value.Entity is RigidBody3D rb)
            {
                // The arguments are reversed, so the stuck body is pulled from the anchor toward
                // the gun.
                PullOnObject(rb, GetTargetPosition(), GetAttachedPosition());
            }
        }
    }

    private void PullOnObject(RigidBody3D rigidBody3D, Vector3 positionFrom, Vector3 positionTo)
    {
        var diff = positionTo - positionFrom;
        var dist = diff.Length();
        // A slack rope, no longer than the stored length, applies no force.
        if (dist > _currentLength.Value)
        {
            var offset = positionFrom - rigidBody3D.GlobalPosition;

            // With a length of 10 and a distance of 13, the excess is 3, clamped to 2 by a
            // MaxRopeLengthForce of 2, giving a force of 2000 along the rope direction.
            var dif = dist - _currentLength.Value;
            dif = Mathf.Min(MaxRopeLengthForce, dif);
            // The force is applied at positionFrom relative to the body's centre, so an off-centre
            // pull also adds torque.
            rigidBody3D.ApplyForce(diff.Normalized() * dif * 1000, offset);
        }
    }

    private bool Shoot()
    {
        if (RaycastTarget(out var pos, out var obj))
        {
            _isAttached.Value = true;
            _currentTarget.Value = pos;
            // The length is fixed when the shot is fired; pulling only stops the rope growing
            // beyond it.
            _currentLength.Value = (_currentTarget.Value - GetAttachedPosition()).Length();

            // The stuck target is cleared first so a hit on plain geometry leaves the anchor at
            // the fixed world point.
            _stuckComponent.Value = null;
            if (obj is Node3D node)
            {
                if (obj is IEntity e && e.NetworkComponent.IsValid())
                {
                    _stuckComponent.Value = e.NetworkComponent;
                    // Stores the hit point in the hit node's local space so GetTargetPosition can
                    // rebuild it later.
                    _localStuckTransform.Value = node.GlobalTransform.AffineInverse() * new Transform3D(Basis.Identity, pos);
                }
            }
            
            AnimateShot();
            return true;
        }

        return false;
    }

    public override void _Process(double delta)
    {
        base._Process(delta);
        
        // After the extension job finishes, the rope is redrawn each frame at full length so it
        // tracks both ends as they move.
        if(_isAttached.Value && !_shootJob.IsInQueue())
        {
            UpdateVisualRopeProgress(1);
        }
    }

    private void AnimateShot()
    {
        PlayShootEffect();
        if(LevelManager.GetActiveWorldRoot(out var activeRoot))
            Claw.Reparent(activeRoot);
        Claw.Visible = true;
        Rope.Visible = true;
        RopeSlack.Visible = true;
        RopeStraight.Visible = false;

        // Resets the visuals to zero extension before the job starts sampling ShootCurve.
        UpdateVisualRopeProgress(0);

        _shootJob = LerpJob.Create((j, p) =>
        {
            if (this.IsValid())
            {
                UpdateVisualRopeProgress(ShootCurve.Sample(p));
            }
        }, _ =>
        {
            if (this.IsValid())
            {
                // The final callback snaps to full extension and swaps the slack mesh for the
                // straight one.
                UpdateVisualRopeProgress(1);
                RopeSlack.Visible = false;
                RopeStraight.Visible = true;
            }
        }, ShootAnimationDuration);
    }

    private void UpdateVisualRopeProgress(float progress)
    {
        // The claw is interpolated from LineOrigin to the anchor by the progress value and faces
        // the anchor.
        Claw.GlobalPosition = LineOrigin.GlobalPosition.Lerp(GetTargetPosition(), progress);
        Claw.LookAtSafe(GetTargetPosition(), Vector3.Up);
        
        // The rope is scaled on Z to the extended length and centred at its midpoint: at a
        // distance of 8 and progress 0.5, the Z scale is 4 and the centre sits 2 units from the
        // origin.
        Rope.Scale = new Vector3(1, 1,
            (RopeTargetPosition.GlobalPosition - LineOrigin.GlobalPosition).Length() * progress);

        Rope.GlobalPosition = (LineOrigin.GlobalPosition +
                               (LineOrigin.GlobalPosition +
                                (RopeTargetPosition.GlobalPosition - LineOrigin.GlobalPosition) * progress)) / 2;
        Rope.LookAtSafe(RopeTargetPosition.GlobalPosition, Vector3.Up);
    }
    
    #region Boilerplate
    private IEntity __internalEntity;

    /// <summary>
    /// Resolves the owning entity through EcsHelper, with the reference cached in the field above.
    /// </summary>
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);

    public T GetEntity<T>() where T : class
    {
        return EcsHelper.CastEntityTo<T>(Entity);
    }
    public ComponentType GetComponentType()
    {
        return ComponentType.InteractableGrappleHookComponent;
    }
    
    public void RegisterComponent()
    {
        EcsHelper.RegisterComponent(this);
    }

    /// <summary>
    /// Forwards every engine notification to LifecycleHelper.
    /// </summary>
    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what)
    {
        LifecycleHelper.ProcessNotification(this, this, what);
    }
    #endregion
}
