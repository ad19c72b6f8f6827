/*
 * Moves a drill body along its forward axis, carving spheres out of the procedural cave voxel
 * field at fixed distance steps and damaging nearby non-player entities, until a time or distance
 * limit frees it. The instance with network authority runs movement and state through four
 * reliable network variables, and their change callbacks drive the light, wall particles, audio
 * and shake. Each carve is sent to peers as an explode event carrying the centre, and receivers
 * apply the same Drill call. OnReady registers the variables before OnStart subscribes to events
 * and may start drilling.
 */
using Godot;

[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
[RequireComponent<NetworkComponent>]
public partial class InteractableDrillerComponent : Node, IComponent
{
    [Export] public MaterialConfig Material;
    [Export] public bool AutoStart;
    [Export] public float RotationLerpSpeed = 1f;
    [Export] public float DrillSpeed = 4f;
    [Export] public float FlySpeed = 10f;
    [Export] public float DrillDuration = 10f;
    [Export] public float DrillRadius = 1.5f;
    /// <summary>
    /// Distance travelled between carve steps; it is compared squared against the distance moved.
    /// </summary>
    [Export] public float DrillDistance = .5f;
    /// <summary>
    /// Seconds the drill stays stopped after its tip hits a wall while flying.
    /// </summary>
    [Export] public float DrillHitWallDelay = 1f;
    [Export] public ushort DrillDamage = 50; 
    [Export] public bool LimitDistance;
    [Export] public float MaxDistance = 20f;
    [Export] public RayCast3D DrillTipCast;
    [Export] public RayCast3D FlyCheckCast;
    [Export] public Node3D DrillPosition;
    [Export] public AudioStreamPlayer3D DrillAudio;
    [Export] public AudioStreamPlayer3D DrillWallAudio;
    [Export] public AudioClip HitWallAudio;
    [Export] public SpotLight3D Light;
    [Export] public GpuParticles3D HittingWallParticles;
    [Export] public DynamicParticleSystem DynamicParticles;
    [Export] public int NumParticlesWall = 2;
    [Export] public int NumParticlesDrilling = 5;
    [Export] public int NumParticlesBreakThrough = 20;
    [Export] public float SpawnDynamicParticleInterval = .1f;
    [Export] public AudioClip BreakThroughSound;
    
    NetworkVarBool _isDrilling = new(false);
    NetworkVarBool _isFlying = new(false);
    NetworkVarBool _isHittingWall = new(false);
    NetworkVarVector3 _drillDirection = new();
    /// <summary>
    /// Valid while a wall-hit delay is pending, which keeps a second delay from starting.
    /// </summary>
    JobHandle _hitWallDelayJob = new();

    /// <summary>
    /// Centre of the next carve; it moves to the current position after each carve.
    /// </summary>
    Vector3 _lastDrillPosition;
    float _currentDrillTime;
    float _dynamicParticleTime;
    Vector3 _startPosition;

    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(_isDrilling, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_drillDirection, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_isFlying, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(_isHittingWall, NetworkMessageSendOption.Reliable);
        
        // The light is only switched on here, never off.
        _isDrilling.OnValueChanged += b =>
        {
            if (b)
            {
                Light.Visible = true;
            }
        };
        
        _isHittingWall.OnValueChanged += b =>
        {
            HittingWallParticles.Emitting = b;
            if (b)
            {
                DrillWallAudio.Play();
                HitWallAudio.Play(DrillPosition.GlobalPosition);
            }
            else
            {
                DrillWallAudio.Stop();
            }
        };
        
        _isFlying.OnValueChanged += b =>
        {
            // Shake is disabled while airborne and re-enabled once the drill is in the ground.
            Entity.ShakeComponent.Enabled = !b;
        };
    }

    public void OnStart()
    {
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
        // Captured before any AutoStart so the distance limit is measured from the spawn point.
        var rigidBody3D = this.GetEntity<Node3D>();
        _startPosition = rigidBody3D.GlobalPosition;
        if (AutoStart)
        {
            StartDrilling();
        }
    }

    public void OnDestroy()
    {
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }

    void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        // The payload is the carve centre, so receivers remove the same sphere the sender did.
        if (eventId == Constants.EventIdExplode)
        {
            var networkEvent = eventData.GetEvent<NetworkEvent<Vector3>>();
            Drill(networkEvent.Value);
        }
    }

    public void StartDrilling()
    {
        // Only the authority sets state, but the drill audio plays on every instance that calls
        // this.
        if (Entity.NetworkComponent.HasAuthority())
        {
            var rigidBody3D = this.GetEntity<RigidBody3D>();
            _lastDrillPosition = rigidBody3D.GlobalPosition;
             _isDrilling.Value  = true;
             // Direction is fixed at start as the body's world-space +Z axis and never updated
             // afterwards.
             _drillDirection.Value = rigidBody3D.GlobalBasis.Z;
             CheckInitialFlying();
        }

        DrillAudio.Play();
    }

    /// <summary>
    /// Assumes flying, then raycasts for ground from one unit behind to one unit ahead. If the
    /// drill starts inside ground, it carves and broadcasts right away.
    /// </summary>
    void CheckInitialFlying()
    {
        _isFlying.Value = true;
        var rigidBody3D = this.GetEntity<RigidBody3D>();
        var globalPosition = rigidBody3D.GlobalPosition;
        var from = globalPosition - rigidBody3D.GlobalBasis.Z;
        var to = globalPosition + rigidBody3D.GlobalBasis.Z;
        var hit = PhysicsHelper.RaycastGround(rigidBody3D.GetWorld3D().DirectSpaceState, from, to, 
            out _, out _, out _);
        if (hit)
        {
            _isFlying.Value = false;
            Drill(rigidBody3D.GlobalPosition);
            Entity.NetworkComponent.SendEvent(Constants.EventIdExplode,
                new NetworkEvent<Vector3>(rigidBody3D.GlobalPosition), NetworkMessageSendOption.Reliable);
        }
    }

    public void OnPhysicsUpdate(double delta)
    {
        var root = this.GetEntity<RigidBody3D>();
        
        if (_isDrilling)
        {
            if (!_isFlying)
            {
                // The interval is subtracted rather than reset, so leftover time keeps the
                // cadence. With 0.1 and 0.06-second frames, a spawn happens at 0.12 and 0.02
                // carries over.
                _dynamicParticleTime += (float)delta;
                if (_dynamicParticleTime >= SpawnDynamicParticleInterval)
                {
                    _dynamicParticleTime -= SpawnDynamicParticleInterval;
                    DynamicParticles.NumParticles = _isHittingWall ?  NumParticlesWall : NumParticlesDrilling;
                    SpawnRandomParticle(root.GlobalPosition);
                }
            }

            if (Entity.NetworkComponent.HasAuthority())
            {
                // Leaving the ground cancels any pending wall delay and clears the wall state, so
                // the drill cannot stay frozen mid-air.
                if (!_isFlying && !FlyCheckCast.IsColliding())
                {
                    _isFlying.Value = true;
                    Job.Cancel(ref _hitWallDelayJob);
                    _isHittingWall.Value = false;
                }
                
                // The tip touching something while flying counts as landing. While the delay runs,
                // speed is zero. When it ends, the breakthrough particles and sound play, and only
                // on this authority instance.
                if (DrillTipCast.IsColliding() && _isFlying)
                {
                    _isFlying.Value = false;
                    if (!_hitWallDelayJob.IsValid())
                    {
                        _isHittingWall.Value = true;
                        _hitWallDelayJob = WaitJob.Create(_ =>
                        {
                            if (GodotExtensions.IsValid(this))
                            {
                                _isHittingWall.Value = false;
                                DynamicParticles.NumParticles = NumParticlesBreakThrough;
                                SpawnRandomParticle(root.GlobalPosition);
                                BreakThroughSound.Play(root.GlobalPosition);
                            }
                        }, DrillHitWallDelay);
                    }
                }

                // At DrillSpeed 4 and 60 ticks per second, each tick moves about 0.067. With
                // DrillDistance 0.5, a carve fires on the 8th tick.
                var curSpeed = _isFlying ? FlySpeed : DrillSpeed;
                if (_isHittingWall)
                {
                    curSpeed = 0;
                }
                
                root.GlobalPosition += _drillDirection.Value * curSpeed * (float)delta;
                // The timer also runs while flying or stopped at a wall.
                _currentDrillTime += (float)delta;
            
                // It carves the previous marker rather than the current position, then deals
                // damage, then moves the marker. No carving happens while stopped at a wall.
                if (!_isHittingWall && _lastDrillPosition.DistanceSquaredTo(root.GlobalPosition) >= DrillDistance * DrillDistance)
                {
                    Drill(_lastDrillPosition);
                    Entity.NetworkComponent.SendEvent(Constants.EventIdExplode,
                        new NetworkEvent<Vector3>(_lastDrillPosition), NetworkMessageSendOption.Reliable);

                    DealDamageToObjects(_lastDrillPosition);
                    
                    _lastDrillPosition = root.GlobalPosition;
                }

                // When LimitDistance is set, DrillDuration is ignored entirely.
                if (LimitDistance)
                {
                    if (_startPosition.DistanceSquaredTo(root.GlobalPosition) >= MaxDistance * MaxDistance)
                    {
                        root.QueueFree();
                    }
                }
                else if (_currentDrillTime >= DrillDuration)
                {
                    root.QueueFree();
                }
            }
        }
    }

    void DealDamageToObjects(Vector3 pos)
    {
        // Uses the same radius as the carve. Players and entities without valid hit points are
        // skipped.
        ExplosionManager.Instance.IterateEntitiesInRadius(pos, DrillRadius, entity =>
        {
            if (entity is not Player && entity.HitPointsComponent.IsValid())
            {
                entity.HitPointsComponent.RequestDamage(DrillDamage);
            }
        });
    }

    void SpawnRandomParticle(Vector3 pos)
    {
        var mat = GetBiomeMaterialAt(pos);
        DynamicParticleManager.Instance.SpawnParticleSystem(DynamicParticles, pos, mat.ParticleColor);
    }

    /// <summary>
    /// Reads the voxel under the position to pick the particle colour of the surrounding material.
    /// </summary>
    MaterialConfig GetBiomeMaterialAt(Vector3 pos)
    {
        var sample = ProceduralCaveComponent.Instance.VoxelField.GetVoxelAtWorldPosition(pos);
        return ProceduralCaveComponent.Instance.GetMaterialForId(sample.materialId);
    }

    void Drill(Vector3 pos)
    {
        ProceduralCaveComponent.Instance.VoxelField.AddSphere(pos, DrillRadius, Material, true);
        // Instanced meshes are cleared one unit beyond the carved radius.
        ProceduralCaveComponent.Instance.VoxelField.ClearInstancedMeshesAtPosition(pos, DrillRadius + 1f);
    }
}
