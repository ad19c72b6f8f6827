using System;
using System.Collections.Generic;
using Godot;
using Godot.Collections;
using MemoryPack;

[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class InteractableHolderComponent : Node3D, IComponent
{
    #region Exported Fields

    /// <summary>
    /// Transform where to attach held object. If there are no additional transforms
    /// added for the individual interactable types, then this transform is used.
    /// </summary>
    [Export]
    public Node3D HoldTransform;
    [Export]
    public bool SnapToTransform = true;
    [Export]
    public bool HasCollisionForHoldingObjects = true;
    
    [Export]
    public NodePath InteractableSlot_RightHand;
    [Export]
    public NodePath InteractableSlot_LeftHand;

    [Export]
    public AudioClip ThrowItemSound;

    #endregion
    #region MemberVariables
    
    /// <summary>
    /// Currently held interaction component. Object this component is attached to can only hold one interaction object at a time.
    /// This is networked, so this is synced between all clients.
    /// </summary>
    public InteractableComponent CurrentlyHeldInteractable => _currentlyHeldInteractable.Value;
    private NetworkVarNode<InteractableComponent> _currentlyHeldInteractable = new NetworkVarNode<InteractableComponent>(null);
    public bool IsHoldingItem => CurrentlyHeldInteractable.IsValid();

    /// <summary>
    /// Gets called when an interactable object is held or dropped.
    /// </summary>
    public Action<InteractableHolderComponent, InteractableComponent, InteractableComponent> OnHeldInteractableChanged;
    /// <summary>
    /// Gets called when an interactable object is dropped.
    /// </summary>
    public Action<InteractableHolderComponent, InteractableComponent> OnDroppedInteractable;
    /// <summary>
    /// Gets called when an interactable object is picked up.
    /// </summary>
    public Action<InteractableHolderComponent, InteractableComponent> OnBeforePickupInteractable;
    
    private InteractableComponent _previousHeldInteractable;
    private static readonly StringName IgnoreInteractCollisionName = "ignore_interact_collision";

    #endregion

    public void OnReady()
    {
        // Registered as reliable so every client sees each pickup and drop in order.
        Entity.NetworkComponent.RegisterVar(_currentlyHeldInteractable, NetworkMessageSendOption.Reliable);

        // Need to handle changes ourselves because we need to perform these actions on both server/client
        _currentlyHeldInteractable.OnValueChanged += (interactable) =>
        {
            // The previous value is cached here because the callback only gets the new value; the
            // first change reports null as previous.
            InteractableComponent previous = _previousHeldInteractable;
            _previousHeldInteractable = interactable;
            OnHeldInteractableChanged?.Invoke(this, previous, interactable);
        };
    }

    /// <summary>
    /// Use this method to override which interactable component is currently held to, for instance,
    /// mimic holding an item when you are not actually holding an item but want to display holding the item on another player.
    /// This is intentionally not syncing to network to allow the character handler component to override the interaction holder
    /// so the visual representation is the same, but actually interacting does not interact with the created item.
    /// </summary>
    /// <param name="interactableComponent"></param>
    public void OverrideCurrentlyHeldInteractable(InteractableComponent interactableComponent)
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            // The old item is disabled before the swap and the new one enabled after, so at most
            // one item is enabled at a time.
            if (CurrentlyHeldInteractable.IsValid())
            {
                CurrentlyHeldInteractable.TriggerOnDisabled(this);
            }

            // The referenced network component is set before the value, and cleared to null when
            // nothing is held.
            _currentlyHeldInteractable.ReferenceNetworkComponent =
                interactableComponent.IsValid() ? interactableComponent.Entity.NetworkComponent : null;
            _currentlyHeldInteractable.Value = interactableComponent;

            if (interactableComponent.IsValid())
            {
                CurrentlyHeldInteractable.TriggerOnEnabled(this);
            }
        }
    }
    
    /// <summary>
    /// Drops currently help interactable component so it is no longer held by this component. This will call
    /// <see cref="InteractableComponent.SetCurrentInteractableHolder"/> on held interaction component with null so the interaction component internally handles the
    /// reset.
    /// </summary>
    public void DropCurrentlyHeldInteractable(float throwPower = 0)
    {
        InteractableComponent interactable = CurrentlyHeldInteractable;
        // Only the peer with authority over the held item runs the drop; otherwise nothing
        // happens.
        if (interactable.IsValid() && interactable.Entity.NetworkComponent.HasAuthority()
        && interactable.IsValid())
        {
            // The holder is cleared first, with the throw power passed along; the physics changes
            // below run afterwards.
            interactable.SetCurrentInteractableHolder(null, throwPower);

            if (interactable.Entity is RigidBody3D rBody)
            {
                // The item inherits the holder's velocity so a drop while moving does not leave it
                // at rest.
                rBody.LinearVelocity = GetEntity<RigidBody3D>().LinearVelocity;

                if (throwPower > 0)
                {
                    ThrowItemSound.Play(HoldTransform.GlobalPosition);
                    // The impulse is scaled by mass, so throwPower acts as a speed change along
                    // the hold transform's Z axis whatever the item weighs.
                    rBody.ApplyCentralImpulseSafe(HoldTransform.GlobalTransform.Basis.Z * throwPower * rBody.Mass);

                    // Fixes the issue of the object trying to force its previous position when the player throws it
                    // which causes it to fling across the world in really random positions
                    if (HoldTransform.GlobalPosition.IsFinite())
                        rBody.GlobalPosition = HoldTransform.GlobalPosition;
                    
                    // Physics interpolation is reset after the teleport so the item does not
                    // visibly slide from its old pose.
                    rBody.ResetPhysicsInterpolation();
                    rBody.LookAtSafe(HoldTransform.GlobalPosition - HoldTransform.GlobalTransform.Basis.Z, Vector3.Up);
                    
                    if (rBody is RigidBody3DEntity rb)
                        rb.IgnoreNextIntegrateForces = true;

                    // The thrower is ignored for IgnoreCollisionOnThrowDuration seconds; the
                    // delayed job removes the exception only if both nodes still exist.
                    rBody.AddCollisionExceptionWith(GetEntity<Node3D>());
                    WaitJob.Create((j) =>
                    {
                        if (rBody.IsValid() && this.IsValid())
                        {
                            rBody.RemoveCollisionExceptionWith(GetEntity<Node3D>());
                        }
                    }, interactable.IgnoreCollisionOnThrowDuration);
                    
                    // Briefly shrink the colliders so the thrown object does not collide right in front of us
                    if (interactable.BrieflyShrinkColliderOnThrow)
                    {
                        // Original scales are recorded so they can be restored after 0.5 seconds;
                        // shapes freed in the meantime are skipped.
                        List<(CollisionShape3D, Vector3)> shapesShrunk = new();
                        interactable.GetEntity<Node3D>().IterateChildrenRecursively<CollisionShape3D>((node) => false, (node) =>
                        {
                            shapesShrunk.Add((node, node.Scale));
                            node.Scale = Vector3.One * 0.1f;
                        });
                        WaitJob.Create((j) =>
                        {
                            if (interactable.IsValid())
                            {
                                foreach ((CollisionShape3D, Vector3) p in shapesShrunk)
                                {
                                    CollisionShape3D shape = p.Item1;
                                    if (shape.IsValid())
                                        shape.Scale = p.Item2;
                                }
                            }
                        }, 0.5);
                    }

                    // Only throw actual object if we have enough power to throw
                    Entity.PlayerAnimationComponent.PlayThrowItem();
                }
            }
        }
    }

    /// <summary>
    /// Picks up interactable, handling logic to ref count entity disabling.
    /// </summary>
    public void PickupInteractable(InteractableComponent interactable)
    {
        if (interactable.Entity.NetworkComponent.HasAuthority())
        {
            interactable.SetCurrentInteractableHolder(this);
        }
    }

    /// <summary>
    /// Manually drops interactable, you should not call this! Use <see cref="DropCurrentlyHeldInteractable"/>
    /// for the networked version.
    /// </summary>
    public void InternalDropInteractable(InteractableComponent interactable)
    {
        if (interactable.IsValid())
        {
            if (interactable.Entity.NetworkTransformComponent.IsValid())
            {
                interactable.Entity.NetworkTransformComponent.Enabled = true;
            }
            
            interactable.SetCollisionEnabled(true);
            
            // Parent fallback order is the active world root, then the persistent world root for
            // persistent objects, then the game root.
            LevelManager.GetActiveWorldRoot(out Node3D root);
            Node newParent = root;
            
            if (interactable.IsPersistentObject)
            {
                newParent = LevelManager.Instance.PersistentWorldRoot;
            }
            
            if (!newParent.IsValid())
            {
                newParent = Game.RootNode;
            }
            
            
            Node3D node = interactable.GetEntity<Node3D>();
            // The reparent keeps the global transform, so the item stays where it was held.
            node.Reparent(newParent, true);
            
            // Fixes the issue of the object trying to force its previous position when the player throws it
            // which causes it to fling across the world in really random positions
            if (HoldTransform.GlobalPosition.IsFinite())
                node.GlobalPosition = HoldTransform.GlobalPosition;

            // On authority, the networked value is cleared only if it still points at this item;
            // any other item dropped here only raises OnDroppedInteractable.
            if (Entity.NetworkComponent.HasAuthority())
            {
                if (ReferenceEquals(_currentlyHeldInteractable.Value, interactable))
                {
                    _currentlyHeldInteractable.ReferenceNetworkComponent = null;
                    _currentlyHeldInteractable.Value = null;
                }
                else
                {
                    OnDroppedInteractable?.Invoke(this, interactable);
                }
            }
        }
    }
    
    /// <summary>
    /// Manually picks up interactable, you should not call this! Use <see cref="PickupInteractable"/>
    /// for the networked version.
    /// </summary>
    public void InternalPickupInteractable(InteractableComponent interactable)
    {
        if (interactable.IsValid())
        {
            // Raised before collision is disabled and the item is reparented, so listeners still
            // see its state from before the pickup.
            OnBeforePickupInteractable?.Invoke(this, interactable);
        }
        
        // Since we are visually handling this, just disable its collision
        
        interactable.SetCollisionEnabled(false);

        if (interactable.IsValid())
        {
            if (interactable.Entity.NetworkTransformComponent.IsValid())
            {
                // Network transform sync is turned off while held; the item follows the hold
                // transform through its parent instead.
                interactable.Entity.NetworkTransformComponent.Enabled = false;
            }
            
            Node3D node = interactable.GetEntity<Node3D>();

            Node3D holdTransform = GetHoldTransformForSlotType(interactable.SlotType);
            node.Reparent(holdTransform, true);

            if (SnapToTransform)
            {
                if (interactable.SocketTransform.IsValid())
                {
                    // The socket's pose relative to the item root; inverting it and applying it to
                    // the hold transform puts the socket, not the item origin, on the hold point.
                    Transform3D relativeTransform = node.GlobalTransform.AffineInverse() * interactable.SocketTransform.GlobalTransform;
                    Transform3D t = holdTransform.GlobalTransform * relativeTransform.AffineInverse();
                    
                    // Non-finite results are skipped, so a degenerate transform never overwrites
                    // the item's pose.
                    if (t.IsFinite())
                        node.GlobalTransform = t;
                }
                else
                {
                    // Without a socket, the item's origin is placed on the hold transform with no
                    // rotation.
                    node.Position = Vector3.Zero;
                    node.Rotation = Vector3.Zero;                    
                }
            }
            
            // Create colliders so it can still bump into other objects but just not us. We need to create the colliders
            // ourselves since it is hard to cleanup the virtual-rigidbodies Godot creates on our rigidbody retroactively
            List<InteractableColliderTrackingComponent> colliderTrackers = new List<InteractableColliderTrackingComponent>();
            List<InteractableColliderTrackingComponent> allTrackers = new List<InteractableColliderTrackingComponent>();
            
            Node3D root = this.GetParentOfType<Node3D>();
            // Collision objects are not descended into, so shapes belonging to nested physics
            // bodies are not copied.
            node.IterateChildrenRecursively<CollisionShape3D>((node) => !(node is CollisionObject3D), (shape) =>
            {
                InteractableColliderTrackingComponent t = CreateColliderCopyAndTracker(interactable, shape, root);
                colliderTrackers.Add(t);
                allTrackers.Add(t);
            });
            
            // Find parents that are rigidbodies and copy the same colliders, which would indicate this object is child of another rigidbody
            // (e.g. a hat is held by a characterbody, this object's direct parent is not a rigidbody, so logic above would not pickup
            // the characterbody's colliders)
            node.GetParent().IterateParentsRecursively((node) => true, (node) =>
            {
                InteractableComponent childInteractable = node.GetChildOfType<InteractableComponent>();
                if (childInteractable.IsValid() && childInteractable.CurrentInteractableHolder.IsValid())
                {
                    PhysicsBody3D body = childInteractable.CurrentInteractableHolder.GetParentOfType<PhysicsBody3D>();
                    foreach (InteractableColliderTrackingComponent t in colliderTrackers)
                    {
                        InteractableColliderTrackingComponent childTracker = CreateColliderCopyAndTracker(
                            childInteractable, t.ShapeCopy, body);
                        allTrackers.Add(childTracker);
                    }
                }
            });

            foreach (InteractableColliderTrackingComponent t in allTrackers)
            {
                // HasCollisionForHoldingObjects only enables or disables the copies; they are
                // created either way.
                t.ShapeCopy.Disabled = !HasCollisionForHoldingObjects;
            }

            // Only authority writes the networked value; other peers receive it through the
            // registered variable.
            if (Entity.NetworkComponent.HasAuthority())
            {
                _currentlyHeldInteractable.ReferenceNetworkComponent = interactable.Entity.NetworkComponent;
                _currentlyHeldInteractable.Value = interactable;
            }
        }
    }

    /// <summary>
    /// Gets hold transform for a given slot type. If type does not have a transform, <see cref="HoldTransform"/> is returned.
    /// </summary>
    public Node3D GetHoldTransformForSlotType(InteractableSlotType slotType)
    {
        // A slot path that is not set or does not resolve falls back to HoldTransform.
        if (slotType == InteractableSlotType.LeftHand && InteractableSlot_LeftHand != null)
        {
            Node3D node = GetNode<Node3D>(InteractableSlot_LeftHand);
            if (node.IsValid())
                return node;
        }

        if (slotType == InteractableSlotType.RightHand && InteractableSlot_RightHand != null)
        {
            Node3D node = GetNode<Node3D>(InteractableSlot_RightHand);
            if (node.IsValid())
                return node;
        }

        return HoldTransform;
    }

    private InteractableColliderTrackingComponent CreateColliderCopyAndTracker(InteractableComponent interactable, CollisionShape3D shape, Node3D root)
    {
        // The copy is added under the holder's parent, so it moves with the holder and not with
        // the held item.
        CollisionShape3D copy = (CollisionShape3D)shape.Duplicate();
        root.AddChild(copy);
        
        // Set initial transform of the copy
        if (shape.GlobalTransform.IsFinite())
            copy.GlobalTransform = shape.GlobalTransform;
        
        // Group tag that marks the copies so interaction checks can skip them.
        copy.AddToGroup(IgnoreInteractCollisionName);

        // The shape could itself be a copy made by another tracker.
        // In that case, we keep the original shape and interactable of that tracker
        InteractableColliderTrackingComponent p = shape.GetParent().GetChildOfType<InteractableColliderTrackingComponent>(
            t => t.ShapeCopy == shape);
        // The tracker keeps the first-level original shape and interactable, so copies of copies
        // still point back to the real collider on the held item.
        InteractableColliderTrackingComponent t2 = new InteractableColliderTrackingComponent
        {
            OriginalShape = shape,
            OriginalInteractable = interactable,
            ShapeCopy = copy,
            CurrentInteractable = interactable,
        };
        
        if (p.IsValid())
        {
            t2.OriginalShape = p.OriginalShape;
            t2.OriginalInteractable = p.OriginalInteractable;
        }
        
        // Track the original parent node of the tracked shape.
        t2.SimulatedParentNode = t2.OriginalShape.GetParent() as Node3D;
        // Stores the copy's pose relative to the original shape's parent, so it can be placed as
        // if it were still attached there.
        t2.SimulatedLocalTransform = t2.SimulatedParentNode.GlobalTransform.AffineInverse() * shape.GlobalTransform;
        // Added under the same root as the copy, so both sit under the same parent.
        t2.SetupDropCallback();
        
        root.AddChild(t2);
        
        return t2;
    }
}
