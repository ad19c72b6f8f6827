/*
 * While enabled, the authority paints voxels in a sphere under the player and sends each paint as
 * a reliable event so other peers repaint the same spot. RequestEnableForSeconds either enables
 * directly on the authority or sends a start event that the authority handles, and
 * EnableForSeconds starts a wait job that later turns it off. The replicated bool is kept apart
 * from the local Enabled field: its change handler plays the on or off clip and turns particles on
 * or off, while Enabled only gates painting in the physics update. A game restart can cancel the
 * timer and turn everything off.
 */
using Godot;
using Godot.Collections;

/// <summary>
/// While enabled, changes the voxel material in a sphere around the player as it moves on the ground.
/// </summary>
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerMaterialBootComponent : Node3D, IComponent, ILifecycleHandler
{
    [Export]
    public bool Enabled;

    [Export]
    public MaterialConfig Material;

    [Export]
    public MaterialConfig OnlyChangeMaterial;

    [Export]
    public float Radius = 1;

    [Export]
    public GameplayTag GameplayTag;

    [Export]
    public byte Identifier;

    [Export]
    public bool DisableOnGameRestart;

    [Export]
    public GpuParticles3D Particles;

    [Export]
    public AudioClip OnEnabledClip;

    [Export]
    public AudioClip OnDisabledClip;

    /// <summary>
    /// Replicated on/off state; only the authority writes it, and its change handler drives sound
    /// and particles.
    /// </summary>
    private NetworkVarBool _enabled = new NetworkVarBool(false);

    /// <summary>
    /// Position of the last distance-triggered paint; it starts at the zero vector, so the first
    /// grounded update far from the origin paints at once.
    /// </summary>
    private Vector3 _lastPosition;
    private bool _wasGrounded;

    /// <summary>
    /// Pending auto-disable job; it is cancelled before being replaced and on destroy, so only one
    /// timer is ever live.
    /// </summary>
    private JobHandle _jobHandle;

    public bool IsEnabled => _enabled.Value;

    public void OnReady()
    {
        // Registered in OnReady so the variable is networked before any peer changes it.
        Entity.NetworkComponent.RegisterVar(_enabled);

        _enabled.OnValueChanged += (b) =>
        {
            var entity = GetEntity<RigidBody3D>();
            if (b)
            {
                OnEnabledClip.Play(entity.GlobalPosition);
            }
            else
            {
                OnDisabledClip.Play(entity.GlobalPosition);
            }

            // Emission is only switched when it differs from the new value, which avoids
            // restarting particles already in that state.
            if (b && !Particles.IsEmitting())
            {
                Particles.Emitting = true;
            }
            else if (!b && Particles.IsEmitting())
            {
                Particles.Emitting = false;
            }
        };
    }

    public void OnStart()
    {
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
        GameEventBus.OnGameEventReceived += OnGameEventReceived;
    }


    public void OnDestroy()
    {
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
        GameEventBus.OnGameEventReceived -= OnGameEventReceived;
        Job.Cancel(ref _jobHandle);
    }

    private void OnGameEventReceived(GameplayTag tag, IGameEvent eventData)
    {
        if (tag == GameplayTags.Game_Restart && DisableOnGameRestart)
        {
            Job.Cancel(ref _jobHandle);
            Enabled = false;

            // Every peer clears its local Enabled, but only the authority may write the replicated
            // value.
            if (Entity.NetworkComponent.HasAuthority())
            {
                _enabled.Value = false;
            }
        }
    }

    public void RequestEnableForSeconds(float seconds)
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            EnableForSeconds(seconds);
        }
        else
        {
            // The Identifier lets the authority route the request to the component with the same
            // Identifier on its side.
            Entity.NetworkComponent.SendEvent(Constants.EventIdBootApplyStart, new NetworkEvent<byte, float>(Identifier, seconds), NetworkMessageSendOption.Reliable);
        }
    }

    public void EnableForSeconds(float seconds)
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            Enabled = true;
            _enabled.Value = true;

            // Cancelling first restarts the duration rather than stacking it: enabled for 5 s and
            // called again at 3 s with 5 s, it turns off at 8 s.
            Job.Cancel(ref _jobHandle);
            _jobHandle = WaitJob.Create((j) =>
            {
                Enabled = false;
                _enabled.Value = false;
            }, seconds);
        }
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdBootApply)
        {
            var data = eventData.GetEvent<NetworkEvent<byte, Vector3>>();
            // Filtering on Identifier lets several boot components share the same event ids.
            if (data.Value1 == Identifier)
            {
                ApplyGround(data.Value2);
            }
        }

        if (eventId == Constants.EventIdBootApplyStart)
        {
            var data = eventData.GetEvent<NetworkEvent<byte, float>>();
            if (data.Value1 == Identifier)
            {
                // This does nothing unless this peer has authority.
                EnableForSeconds(data.Value2);
            }
        }
    }

    public void OnPhysicsUpdate(double delta)
    {
        var entity = GetEntity<RigidBody3DEntity>();
        // Only the authority detects movement; other peers paint only from received BootApply
        // events.
        if (!Entity.NetworkComponent.HasAuthority())
        {
            return;
        }

        if (!Enabled)
        {
            return;
        }

        // Landing or leaving the ground paints once at the current position.
        if (_wasGrounded != Entity.FirstPersonMovementComponent.IsGrounded)
        {
            _wasGrounded = Entity.FirstPersonMovementComponent.IsGrounded;
            ApplyGround(entity.GlobalPosition);
        }

        // Squared distances avoid a square root. With a Radius of 2, the threshold is 2*2/4 = 1,
        // so moving more than 1 unit (half the radius) paints again and the spheres overlap.
        if (Entity.FirstPersonMovementComponent.IsGrounded && _lastPosition.DistanceSquaredTo(entity.GlobalPosition) > Radius * Radius / 4)
        {
            _lastPosition = entity.GlobalPosition;
            ApplyGround(entity.GlobalPosition);
        }
    }

    private void ApplyGround(Vector3 pos)
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            Entity.NetworkComponent.SendEvent(Constants.EventIdBootApply, new NetworkEvent<byte, Vector3>(Identifier, pos), NetworkMessageSendOption.Reliable);
        }

        if (ProceduralCaveComponent.Instance.IsValid() && ProceduralCaveComponent.Instance.VoxelField != null)
        {
            ProceduralCaveComponent.Instance.VoxelField.ChangeMaterialInSphere(pos, Radius, Material, (voxel) =>
            {
                // If no valid OnlyChangeMaterial is set, every voxel in the sphere changes;
                // otherwise only voxels already of that material change.
                return !OnlyChangeMaterial.IsValid() || voxel.materialId == OnlyChangeMaterial.MaterialId;
            });
        }
    }

    public override void _Notification(int what)
    {
        this.ProcessNotification(what);
    }
}
