/*
 * Makes ground of one material crumble under a player's feet. On the authority, _PhysicsProcess
 * watches grounding changes and walked distance and calls ApplyGround. ApplyGround broadcasts a
 * start event and plays the warning clip, then after Delay broadcasts an end event and carves the
 * sphere. Other peers mirror both stages through OnNetworkEventReceived, which is subscribed in
 * OnStart and removed in OnDestroy.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
/// <summary>
/// Player boot effect. While the local player walks on
/// <see cref="Material"/>, every time the player lands, leaves the ground or
/// has moved <see cref="Radius"/>/2 units from their last spawn spot, plays
/// <see cref="PreCrumbleClip"/> and after <see cref="Delay"/> seconds
/// adds a <see cref="Radius"/> voxel sphere at the player's feet so the
/// cave crumbles under their feet as they walk.
/// </summary>
public partial class PlayerCrumbleBootComponent : Node3D, IComponent, ILifecycleHandler
{
    [Export] public bool Enabled = true;
    [Export] public MaterialConfig Material;
    [Export] public float Radius = 1.5f;
    [Export] public float Delay = 3.0f;
    [Export] public AudioClip PreCrumbleClip;
    [Export] public AudioClip CrumbleClip;
    
    /// <summary>
    /// Registered with the network in OnReady; IsEnabled reads it, while _PhysicsProcess checks the
    /// exported Enabled field.
    /// </summary>
    NetworkVarBool _enabled = new NetworkVarBool(false);

    /// <summary>
    /// Feet position of the last distance-triggered crumble; only the grounded branch of
    /// _PhysicsProcess updates it.
    /// </summary>
    private Vector3 _lastPosition;
    /// <summary>
    /// Grounded state from the previous frame, so a landing or take-off calls ApplyGround once.
    /// </summary>
    private bool _wasGrounded;

    public bool IsEnabled => _enabled.Value;

    public void OnReady()
    {
        this.Entity.NetworkComponent.RegisterVar(_enabled);

        _enabled.OnValueChanged += (b) =>
        {
        };
    }
    
    public void OnStart()
    {
        Entity.NetworkComponent.OnNetworkEventReceived += this.OnNetworkEventReceived;
    }
    
    public void OnDestroy()
    {
        Entity.NetworkComponent.OnNetworkEventReceived -= this.OnNetworkEventReceived;
    }

    /// <summary>
    /// Remote side: the start event plays only the warning clip and the end event carves the
    /// sphere, with no material check or delay here.
    /// </summary>
    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdCrumbleDestroyStart)
        {
            var e = eventData.GetEvent<NetworkEventVector3>();
            this.PreCrumbleClip.Play(e.Value);
        }

        if (eventId == Constants.EventIdCrumbleDestroyEnd)
        {
            var e = eventData.GetEvent<NetworkEventVector3>();
            this.Crumble(e.Value);
        }
    }

    public override void _PhysicsProcess(double delta)
    {
       var entity = this.GetEntity<RigidBody3DEntity>();
       // Only the authority detects steps; other peers act on received events.
       if (!Entity.NetworkComponent.HasAuthority()) return;
       if (Entity.DeathComponent.IsDead()) return;
       if (!Enabled) return;
        
        var grounded = Entity.FirstPersonMovementComponent.IsGrounded;

        if (_wasGrounded != grounded)
        {
            _wasGrounded = grounded;
            ApplyGround(entity.GlobalPosition);
        }


        // With Radius 1.5 the limit is 2.25 / 4 = 0.5625, so a crumble fires after moving more
        // than 0.75 units. A landing far from _lastPosition fires both branches in one frame.
        if (grounded && this._lastPosition.DistanceSquaredTo(entity.GlobalPosition) > Radius * Radius / 4)
        {
            this._lastPosition = entity.GlobalPosition;
            ApplyGround(entity.GlobalPosition);
        }
    }

    private void ApplyGround(Vector3 pos)
    {
        if (!ProceduralCaveComponent.Instance.IsValid() || ProceduralCaveComponent.Instance.VoxelField == null) return;
        if (Entity.FirstPersonMovementComponent.CurrentGroundMaterial != this.Material) return;

        if (Entity.NetworkComponent.HasAuthority())
        {
            var e = new NetworkEventVector3(pos);
            Entity.NetworkComponent.SendEvent(Constants.EventIdCrumbleDestroyStart, e, NetworkMessageSendOption.Reliable, "Constants.EventIdCrumbleDestroyStart");
        }
    
        this.PreCrumbleClip.Play(pos);
        // The job captures pos, so the sphere lands where the step was. IsValid skips the job if
        // this node was freed during Delay.
        WaitJob.Create(j =>
        {
            if (this.IsValid())
            {
                var e = new NetworkEventVector3(pos);
                Entity.NetworkComponent.SendEvent(Constants.EventIdCrumbleDestroyEnd, e, NetworkMessageSendOption.Reliable, "Constants.EventIdCrumbleDestroyEnd");
                this.Crumble(pos);
            }
        }, this.Delay);
    }

    void Crumble(Vector3 pos)
    {
        this.CrumbleClip.Play(pos);
        ProceduralCaveComponent.Instance.VoxelField.AddSphere(pos, Radius, null);
    }
}
