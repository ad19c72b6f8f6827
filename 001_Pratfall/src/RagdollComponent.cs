/*
 * Switches a character between an animated pose and a physics-driven ragdoll on a Godot physical
 * bone simulator. OnStart caches every PhysicalBone3D under Skeleton, records the look-at head
 * transform, and starts with ragdoll off. SetRagdollEnabled moves the bones onto the entity root,
 * pins TargetBone to it with a joint and starts simulation. To disable, it either snaps back at
 * once when forced or fades the simulator influence before stopping. ReplaceRagdollScene swaps in
 * a new bone hierarchy and rewires the cached bones and interactables, and OnRagdollChanged is
 * raised after each call.
 */
using System.Collections.Generic;
using Godot;
using Godot.Collections;
using Array = Godot.Collections.Array;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class RagdollComponent : Node, IComponent
{
    public Node3D RagdollRoot
    {
        get { return GetParent<Node3D>(); }
    }

    [Export]
    public float TorqueStrength = 5.0f;

    [Export]
    public Node3D OriginalBody = null;

    [Export]
    public PhysicalBoneSimulator3D BoneSimulator;

    [Export]
    public Skeleton3D Skeleton;

    [Export]
    public PhysicalBone3D TargetBone;

    [Export]
    public CustomPhysicalBone3D ApplyTorqueBone;

    [Export]
    public LookAtModifier3D HeadBone;

    [Export]
    public AudioClip RagdollSound;

    [Export]
    public Curve RagdollStandUpCurve;

    [Export]
    public float RagdollStandUpDuration = 0.3f;

    [Export]
    public PackedScene RagdollScene;

    /// <summary>
    /// Millisecond ticks from Time.GetTicksMsec, written by SetRagdollEnabled on enable and on
    /// disable respectively.
    /// </summary>
    public ulong TimeOfLastRagdoll = 0;
    public ulong TimeOfLastRagdollReset = 0;

    public bool IsRagdollEnabled
    {
        get { return _isRagdollEnabled; }
    }

    public System.Action<bool> OnRagdollChanged;

    /// <summary>
    /// Filled in OnStart and rebuilt in ReplaceRagdollScene; SetRagdollEnabled shifts or resets
    /// every entry.
    /// </summary>
    private List<PhysicalBone3D> _physicalBones = new List<PhysicalBone3D>();



    private bool _isRagdollEnabled = false;
    /// <summary>
    /// Joint pinning TargetBone to the entity root; it is created on enable when none is valid and
    /// freed only once a disable completes while still disabled.
    /// </summary>
    private Generic6DofJoint3D _joint = null;
    private Transform3D _initialHeadBoneTransform;

    /// <summary>
    /// Pending stand-up fade; every SetRagdollEnabled call cancels it so a newer state wins over an
    /// unfinished fade.
    /// </summary>
    private JobHandle _standUpJob;

    public List<PhysicalBone3D> PhysicalBones { get => _physicalBones;}


    private static readonly StringName FeedInteractableName = new StringName("FeedInteractable");
    private static readonly StringName ReviveInteractableName = new StringName("ReviveInteractable");

    [LifecycleStart]
    public void OnStart()
    {
        // The filter accepts everything, so all PhysicalBone3D descendants of Skeleton are
        // collected.
        Helper.IterateChildrenRecursively<PhysicalBone3D>(Skeleton, bone => true, bone =>
        {
            _physicalBones.Add(bone);
        });

        _initialHeadBoneTransform = HeadBone.Transform;
        BoneSimulator.Active = true;
        // Without force this goes through the stand-up fade, so simulation stops and the head
        // look-at is restored after RagdollStandUpDuration.
        SetRagdollEnabled(false);
    }

    [LifecyclePhysicsUpdate]
    public void OnPhysicsUpdate(double delta)
    {
    }

    public void ApplyImpulseSafe(Vector3 impulse)
    {
        this.GetEntity<RigidBody3DEntity>().ApplyCentralImpulseSafe(impulse);
    }

    public Generic6DofJoint3D AddAttachmentJoint(Node3D attachment)
    {
        var root = this.GetEntity<RigidBody3DEntity>();
        var joint = new Generic6DofJoint3D();
        // The attachment is NodeA and TargetBone is NodeB; angular limits are off on all axes so
        // the bone can rotate freely, while the linear settings stay at their defaults.
        joint.NodeA = attachment.GetPath();
        joint.NodeB = TargetBone.GetPath();
        joint.SetFlagX(Generic6DofJoint3D.Flag.EnableAngularLimit, false);
        joint.SetFlagY(Generic6DofJoint3D.Flag.EnableAngularLimit, false);
        joint.SetFlagZ(Generic6DofJoint3D.Flag.EnableAngularLimit, false);
        // The joint is parented to the entity root, not to the attachment.
        root.AddChild(joint);
        return joint;
    }

    [DebugAction("Player")]
    void EnableRagdollWithNan()
    {
        SetRagdollEnabled(!_isRagdollEnabled);
        if (_isRagdollEnabled)
        {
            TargetBone.ApplyCentralImpulse(new Vector3(float.NaN, 0, 0));
        }
    }

    [DebugAction("Player")]
    void EnableRagdollWithNanOtherPlayer()
    {
        var players = PlayerManager.Instance.GetAllPlayer();
        // Picks the player after the local one, wrapping around: with 3 players and the local one
        // at index 2, (2+1)%3 = 0. With a single player this is the local player.
        var otherPlayer = players[(players.IndexOf(Player.LocalPlayer) + 1) % players.Count];
        otherPlayer.RagdollComponent.EnableRagdollWithNan();
    }

    [DebugAction("Player")]
    void EnableRagdoll()
    {
        SetRagdollEnabled(!_isRagdollEnabled);
    }

    public void ReplaceRagdollScene()
    {

        var head = TargetBone.GetParent();
        var headParent = head.GetParent();
        
        // Freeing TargetBone's parent removes the old bones under it; the new scene is added under
        // the same grandparent.
        head.Free();

        var ragdoll = (Node3D)RagdollScene.Instantiate();
        headParent.AddChild(ragdoll);

        // Relies on the scene's layout: child 0 is the target bone, child 1 the torque bone, and
        // the root itself is the simulator, otherwise these casts fail.
        TargetBone = ragdoll.GetChild<PhysicalBone3D>(0);
        ApplyTorqueBone = ragdoll.GetChild<CustomPhysicalBone3D>(1);
        BoneSimulator = (PhysicalBoneSimulator3D)ragdoll;

        // Rebuilt because the old bones were freed; the search still starts at Skeleton, so the
        // new scene must sit beneath it.
        _physicalBones.Clear();
        Helper.IterateChildrenRecursively<PhysicalBone3D>(Skeleton, bone => true, bone =>
        {
            _physicalBones.Add(bone);
        });

        BoneSimulator.Active = true;

        Entity.InteractableFeedFoodToPlayer.Interactable = (InteractableComponent)FindNodeWithName(FeedInteractableName);
        Entity.InteractableFeedFoodToPlayer.RegisterInteractableCallbacks();
        Entity.PlayerReviveComponent.ReviveInteractable = (InteractableComponent)FindNodeWithName(ReviveInteractableName);
        Entity.PlayerReviveComponent.RegisterInteractableCallbacks();
    }

    private Node FindNodeWithName(Godot.StringName name)
    {
        // Returns the last matching node in traversal order, or null when nothing matches.
        Node target = null;
        Helper.IterateChildrenRecursively<Node>(Skeleton, bone => true, node =>
        {
            if (node.Name == name)
            {
                target = node;
            }
        });
        return target;
    }

    public void SetRagdollEnabled(bool enabled, bool force = false, bool applyTorque = true)
    {
        _isRagdollEnabled = enabled;
        var root = this.GetEntity<RigidBody3DEntity>();
        if (enabled && applyTorque)
        {
            // Deferred one frame and rechecked, so a disable before then skips the push along the
            // root's -Z axis scaled by TorqueStrength.
            WaitFrameJob.Create(j =>
            {

                if (_isRagdollEnabled && ApplyTorqueBone.IsValid())
                {
                    ApplyTorqueBone.ApplyCentralImpulseSafe(-root.GlobalBasis.Z * TorqueStrength);
                }

            });
        }

        if (enabled)
        {
            TimeOfLastRagdoll = Time.GetTicksMsec();
        }
        else
        {
            TimeOfLastRagdollReset = Time.GetTicksMsec();
        }

        if (enabled && !_joint.IsValid())
        {
            // Shifts every bone by the same offset so TargetBone lands on the root while the pose
            // is kept: root (0,1,0) and target (0,0.5,0.2) give move (0,0.5,-0.2).
            var move = root.GlobalPosition - TargetBone.GlobalPosition;
            // A non-finite offset is logged and the bones stay put, but the sound still plays and
            // the joint is still created.
            if(move.IsFinite())
            {
                foreach (var bone in _physicalBones)
                {
                    bone.GlobalPosition += move;
                }
            }
            else
            {
                Log.Error($"Error ragdolling\n {root.GlobalPosition} {TargetBone.GlobalPosition} {move}");
            }
          
            RagdollSound.Play(root.GlobalPosition);
            _joint = AddAttachmentJoint(root);
        }

        Job.Cancel(ref _standUpJob);

        if (enabled)
        {
            BoneSimulator.PhysicalBonesStartSimulation(null);
            // Full influence hands the pose to physics; the look-at modifier is turned off so it
            // does not fight the simulation.
            BoneSimulator.Influence = 1.0f;
            HeadBone.Active = false;
        }
        else if (force)
        {
            // Forced reset: bones go to the world origin with zero velocity and influence drops to
            // 0 immediately, without the fade.
            foreach (var bone in _physicalBones)
            {
                bone.GlobalPosition = Vector3.Zero;
                bone.LinearVelocity = Vector3.Zero;
                bone.AngularVelocity = Vector3.Zero;
            }

            BoneSimulator.Influence = 0.0f;
            if (!_isRagdollEnabled && _joint.IsValid())
            {
                _joint.QueueFree();
                _joint = null;
            }
            BoneSimulator.PhysicalBonesStopSimulation();
            HeadBone.Active = true;
            HeadBone.Transform = _initialHeadBoneTransform;
        }
        else
        {
            // Influence follows RagdollStandUpCurve sampled at progress p over
            // RagdollStandUpDuration; the IsValid checks cover the component being freed mid-fade.
            _standUpJob = LerpJob.Create((j, p) =>
            {
                if (this.IsValid())
                {
                    BoneSimulator.Influence = RagdollStandUpCurve.Sample(p);
                }
            }, j =>
            {
                if (this.IsValid())
                {
                    if (!_isRagdollEnabled && _joint.IsValid())
                    {
                        _joint.QueueFree();
                        _joint = null;
                    }
                    BoneSimulator.PhysicalBonesStopSimulation();
                    HeadBone.Active = true;
                    HeadBone.Transform = _initialHeadBoneTransform;
                }
            }, RagdollStandUpDuration);
        }

        // Raised on every call, even when the state did not change.
        OnRagdollChanged?.Invoke(enabled);
    }
}
