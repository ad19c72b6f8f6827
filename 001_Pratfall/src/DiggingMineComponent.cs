/*
 * A one-shot mine that, once triggered, carves a wandering tunnel through the procedural cave's
 * voxel field. It can be triggered by a non-frozen rigid body entering Trigger, by the entity's
 * death, by a pickaxe hit, or by a density rise at its voxel, and _isActivated makes these fire at
 * most once. On the authoritative peer, the no-argument GenerateBranch plans a random walk and
 * schedules one sphere carve per step with WaitJob. Each step is sent as a network event so other
 * peers carve the same sphere through OnNetworkEventReceived. A spawned light point, and
 * optionally the entity itself, glides along the path, and the entity is freed after the last
 * step.
 */
using Godot;
using System.Linq;
using Godot.Collections;
using System.Runtime.CompilerServices;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class DiggingMineComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public Area3D Trigger;
    /// <summary>
    /// When set, each step raycasts from the current point along the not-yet-normalized direction
    /// and reflects the direction off any ground normal it hits.
    /// </summary>
    [Export] public bool BounceFromWalls = false;
    [Export] public bool DisableVisualsOnTrigger = true;
    [Export] public bool TriggerOnDeath = false;
    /// <summary>
    /// When set, the starting direction is the entity's negative local Y scaled by
    /// StartDirMultiplier instead of a random direction.
    /// </summary>
    [Export] public bool StartDirIsNormal = false;
    [Export] public Vector3 StartDirModifier = Vector3.Zero;
    [Export] public float StartDirMultiplier = 1f;
    /// <summary>
    /// Watches the voxel at the entity's rounded position and triggers when its density rises above
    /// the value read in OnStart.
    /// </summary>
    [Export] public bool DetonateOnVoxelChange = false;
    /// <summary>
    /// Step count: the loop runs while index &lt; BranchLength, so 10 gives steps 0 to 9 and 10.5
    /// gives 11 steps.
    /// </summary>
    [Export] public float BranchLength = 10f;
    [Export] public float BranchRadius = 0.5f;
    /// <summary>
    /// Seconds per step: the light for step i starts moving at i times this value, and step i is
    /// carved at (i + 1) times this value.
    /// </summary>
    [Export] public float BranchSpawnDelay = 0.1f;
    [Export] public float BranchRandomness = 0.4f;
    /// <summary>
    /// Zero or below generates the branch immediately; otherwise the light blinks for this many
    /// seconds first.
    /// </summary>
    [Export] public float TriggerDelay = -1;
    /// <summary>
    /// Added to the direction every step before normalizing, so the default pulls the tunnel
    /// downward.
    /// </summary>
    [Export] public Vector3 DirectionModifier = new Vector3(0, -0.2f, 0);
    /// <summary>
    /// Only used when positive: it scales the Y part of the normalized direction, which is then
    /// renormalized, so 0.5 flattens the slope.
    /// </summary>
    [Export] public float HorizontalAdjust = -1;
    [Export] public bool Cut = true;
    [Export] public MaterialConfig BranchMaterial;
    [Export] public bool SetMaterialAround = false;
    [Export] public float SetMaterialAroundRadius;
    [Export] public PackedScene LightPointScene;
    
    [Export] public AudioClip BreakAudio;
    [Export] public AudioClip TriggerAudio;

    [Export] public PackedScene BubbleScene;
    [Export] public bool BubbleSceneIsSelf;
    /// <summary>
    /// Percent chance per carved step, compared against a roll from Next(0, 100); a value of zero
    /// or below disables bubbles.
    /// </summary>
    [Export] public float BubbleChance = -1f;
    
    [Export] public bool UseGroundMaterialForFirstVoxel = false;
    [Export] public MaterialConfig GroundMaterialToUseOnFirstVoxel;

    [Export] public GpuParticles3D ParticlesOnTrigger;

    [Export] public DynamicParticleSystem DynamicParticles;
    [Export] public AudioStreamPlayer3D DiggingPlayer;

    /// <summary>
    /// Baseline density used by OnVoxelChanged.
    /// </summary>
    private float _currentDensity;
    private bool _isActivated = false;

    /// <summary>
    /// Assigned only when the cave component is valid, and seeded from the cave's seed for the
    /// entity's rounded position; RandomDirection and SpawnBubble draw from it.
    /// </summary>
    private Pcg32 _random;
    
    public void OnStart()
    {
        if (ProceduralCaveComponent.Instance.IsValid())
        {
            var root = this.GetEntity<Node3D>();
            // Seeding from the rounded position ties the random walk to where the mine sits rather
            // than to spawn order.
            _random = new Pcg32(ProceduralCaveComponent.Instance.GetPositionSeed(root.GlobalPosition.RoundToVector3I()));
        }
        
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;

        if (Trigger.IsValid())
        {
            Trigger.BodyEntered += OnBodyEntered;
        }
        
        if (TriggerOnDeath)
        {
            Entity.DeathComponent.OnDeath += () =>
            {
                if (!_isActivated)
                {
                    _isActivated = true;
                    TriggerBranch();
                }
            };
        }

        if (DetonateOnVoxelChange)
        {
            var coords = this.GetEntity<Node3D>().GlobalPosition.RoundToVector3I();
            ProceduralCaveComponent.Instance.VoxelField.AddVoxelChangedNotification(coords, 1, OnVoxelChanged);
            // Read after subscribing, so a later change is compared against the density at start.
            _currentDensity = ProceduralCaveComponent.Instance.VoxelField.GetVoxelAtWorldPosition(coords).density;
        }

        if (Entity.PickaxeHittableComponent.IsValid())
        {
            Entity.PickaxeHittableComponent.OnHit += (vector3, entity) =>
            {
                if (!_isActivated)
                {
                    _isActivated = true;
                    TriggerBranch();
                }
            };
        }
    }

    /// <summary>
    /// Frozen bodies are ignored, so only simulated bodies set the mine off.
    /// </summary>
    private void OnBodyEntered(Node3D body)
    {
        if (body is RigidBody3D rigidBody)
        {
            if (!rigidBody.Freeze && !_isActivated)
            {
                _isActivated = true;
                TriggerBranch();
            }
        }
    }

    public void OnDestroy()
    {
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
        if (this.DetonateOnVoxelChange)
        {
            ProceduralCaveComponent.Instance.VoxelField.RemoveVoxelChangedNotification(OnVoxelChanged);
        }
    }

    /// <summary>
    /// For example, with a baseline of 0.2, a new density of 0.5 triggers, while 0.1 or -0.3 does
    /// not.
    /// </summary>
    private void OnVoxelChanged(Vector3 pos, VoxelData value)
    {
        if (value.density > 0 && value.density > _currentDensity && !_isActivated)
        {
            _isActivated = true;
            TriggerBranch();
        }
    }
    
    /// <summary>
    /// Peers without authority replay each step with the same position, direction and index the
    /// authority used, then hide the entity.
    /// </summary>
    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdExplode)
        {
            var data = eventData.GetEvent<NetworkEvent<Vector3, Vector3, int>>();
            GenerateBranch(data.Value1, data.Value2, data.Value3);
            var root = this.GetEntity<Node3D>();
            root.Visible = false;
        }
    }
    
    private void TriggerBranch()
    {
        // The entity may be moved along the path later, so its network transform is no longer
        // treated as static.
        Entity.NetworkTransformComponent.IsStatic = false;
        if (TriggerDelay <= 0)
        {
            GenerateBranch();
        }
        else
        {
            if (Entity.LightBlinkComponent.IsValid())
            {
                Entity.LightBlinkComponent.StartBlinking();
            }
            WaitJob.Create(
                (job) =>
                {
                    // The delayed callback checks validity because the component may have been
                    // freed during the delay.
                    if (this.IsValid())
                    {
                        if (Entity.LightBlinkComponent.IsValid())
                        {
                            Entity.LightBlinkComponent.StopBlinking();
                        }
                        GenerateBranch();
                    }
                }, TriggerDelay);
        }
    }

    /// <summary>
    /// Local effects (particles, hiding, trigger sound) run on whichever peer triggers; only the
    /// authority plans and broadcasts the path.
    /// </summary>
    private void GenerateBranch()
    {
        var root = this.GetEntity<Node3D>();
        if (ParticlesOnTrigger.IsValid())
        {
            // Reparenting to the entity's parent keeps the particles alive after the root is
            // hidden or freed; they are freed one second later.
            ParticlesOnTrigger.Reparent(root.GetParent());
            ParticlesOnTrigger.Emitting = true;
            WaitJob.Create(
                (job) =>
                {
                    if (ParticlesOnTrigger.IsValid())
                        ParticlesOnTrigger.QueueFree();
                }, 1);
        }

        if (DisableVisualsOnTrigger)
        {
            root.Visible = false;
        }
        TriggerAudio.Play(root.GlobalPosition);

        if (Entity.NetworkComponent.HasAuthority())
        {
            var targetPosition = root.GlobalPosition;
            
            var branchNormal = RandomDirection();
            if (StartDirIsNormal)
            {
                branchNormal = -root.GlobalBasis.Y * StartDirMultiplier;
            }
            if (!StartDirModifier.IsZeroApprox())
            {
                branchNormal += StartDirModifier;
                branchNormal = branchNormal.Normalized();
            }

            Node3D lightNode = null;
            // The light is spawned at the start point and moved by the lerp jobs below.
            var lightNodeResult = Network.ComponentManager.SpawnNetworkPrefab(LightPointScene);
            lightNode = lightNodeResult.RootNode as Node3D;
            lightNode.GlobalPosition = targetPosition;
            
            for (var index = 0; index < BranchLength; index++)
            {
                // These locals give each closure this iteration's values; capturing the loop
                // variable directly would see its later value.
                var localIndex = index;
                branchNormal += RandomDirection() * BranchRandomness;
                if (BounceFromWalls &&
                    PhysicsHelper.RaycastGround(root.GetWorld3D().DirectSpaceState, targetPosition,
                        targetPosition + branchNormal, out _, out Vector3 groundNormal, out _))
                {
                    branchNormal = branchNormal.Bounce(groundNormal);
                }

                // For example, a direction of (1, 0, 0) plus the default modifier gives (1, -0.2,
                // 0), which normalizes to about (0.98, -0.196, 0).
                branchNormal += DirectionModifier;
                branchNormal = branchNormal.Normalized();
                if (HorizontalAdjust > 0)
                {
                    branchNormal.Y *= HorizontalAdjust;
                    branchNormal = branchNormal.Normalized();
                }
            
                var fromPos = targetPosition;
                var branchNormalVar = branchNormal;
                // Step index carves at its start point after (index + 1) delays, which is when the
                // light reaches that step's end point; step 0 carves at the entity's own position.
                WaitJob.Create(
                    (job) =>
                    {
                        if (Entity.IsEntityValid())
                        {
                            GenerateBranch(fromPos, branchNormalVar, localIndex);

                            // The authority carves locally and then sends the same arguments
                            // reliably, so other peers carve an identical sphere.
                            var vectorEvent = new NetworkEvent<Vector3, Vector3, int>(fromPos, branchNormalVar, localIndex);
                            Entity.NetworkComponent.SendEvent(Constants.EventIdExplode, vectorEvent, NetworkMessageSendOption.Reliable);
                        }
                    }, BranchSpawnDelay * (index + 1));

                // The direction is normalized, so each step advances exactly one world unit.
                targetPosition += branchNormal;
                var from = fromPos;
                var to = targetPosition;
                // Starts at index delays and lasts one delay, so consecutive light segments play
                // back to back.
                WaitJob.Create(
                    (job) =>
                    {
                        LerpJob.Create(
                            (j2, p) =>
                            {
                                if (lightNode.IsValid())
                                {
                                    lightNode.GlobalPosition = from.Lerp(to, p);
                                    // When visuals stay on, the entity rides with the light and is
                                    // turned to face its direction of travel.
                                    if (!DisableVisualsOnTrigger && root.IsValid())
                                    {
                                        root.GlobalPosition = lightNode.GlobalPosition;
                                        var dir = (from - to).Normalized();
                                        root.LookAtSafe(root.GlobalPosition - dir.Cross(root.GlobalBasis.X).Normalized(), dir);
                                    }
                                }
                            }, 
                            (j2) => { }, BranchSpawnDelay);
                    }, BranchSpawnDelay * index);
            }

            // This runs one step after the last carve; for example, a length of 10 with a 0.1
            // delay makes the last carve at 1.0 s and the cleanup at 1.1 s.
            WaitJob.Create(
                (job) =>
                {
                    if (lightNode.IsValid())
                        lightNode.QueueFree();
                    if (Entity.IsEntityValid() && Entity.NetworkComponent.HasAuthority())
                    {
                        var rootNode = this.GetEntity<Node3D>();
                        rootNode.QueueFree();
                    }
                }, (BranchLength + 1) * BranchSpawnDelay);
        }
    }

    /// <summary>
    /// Offsets the spawn point by radius perpendicular to normal, rotated around normal by a random
    /// integer angle value, and passes the facing as Euler angles converted to degrees.
    /// </summary>
    private void SpawnBubble(Vector3 pos, Vector3 normal, float radius)
    {
        var rotDegrees = _random.Next(0, 360);
        var dir = new Basis(normal, rotDegrees) * normal.Cross(Vector3.Up).Normalized() * radius;
        var transform = new Transform3D();
        transform = transform.LookingAtSafe(dir + normal, dir);
        var euler = transform.Basis.GetEuler(EulerOrder.Yxz);
        euler.X = Mathf.RadToDeg(euler.X);
        euler.Y = Mathf.RadToDeg(euler.Y);
        euler.Z = Mathf.RadToDeg(euler.Z);

        PackedScene scene = BubbleScene;
        // With BubbleSceneIsSelf, the entity's own prefab is spawned, so bubbles can be further
        // mines; if that prefab is invalid, BubbleScene is used instead.
        if (BubbleSceneIsSelf)
        {
            var prefab = Network.PrefabManager.GetPrefab(Entity.NetworkComponent.PrefabIndex);
            if (prefab.IsValid())
            {
                scene = prefab.Prefab;
            }
        }
        ProceduralCaveComponent.Instance.SpawnProceduralEntity(pos + dir, true, scene, euler);
    }

    /// <summary>
    /// Carves one step and runs on every peer: locally on the authority and through the network
    /// event elsewhere.
    /// </summary>
    private void GenerateBranch(Vector3 pos, Vector3 normal, int index)
    {
        if (Entity.NetworkComponent.HasAuthority() && BubbleChance > 0)
        {
            var localCoords = pos.RoundToVector3I();
            // The roll uses a fresh generator seeded by the step's rounded position, so it does
            // not consume _random.
            var seed = ProceduralCaveComponent.Instance.GetPositionSeed(localCoords);
            var random = new Pcg32(seed);
            // For example, with BubbleChance 25, any roll below 25 spawns a bubble.
            if (random.Next(0, 100) < BubbleChance)
            {
                SpawnBubble(pos, normal, BranchRadius + 0.2f);
            }
        }

        if (DiggingPlayer.IsValid() && !DiggingPlayer.IsPlaying())
            DiggingPlayer.Play();
        BreakAudio.Play(pos);
        
        var materialConfig = BranchMaterial;
        // The first three steps (indices 0 to 2) keep the ground material when the voxel there
        // already has it, instead of using BranchMaterial.
        if (UseGroundMaterialForFirstVoxel && index <= 2 && ProceduralCaveComponent.Instance.VoxelField.GetVoxelAtWorldPosition(pos).materialId == GroundMaterialToUseOnFirstVoxel.MaterialId)
        {
            materialConfig = GroundMaterialToUseOnFirstVoxel; 
        }
        
        // Spawn particles.
        if (DynamicParticles.IsValid() && Player.LocalPlayer.IsValid())
        {
            // This is a squared distance, so particles spawn only within about 4.47 units of the
            // local camera.
            var distance = Player.LocalPlayer.CameraShakeComponent.GetCurrentCameraPosition().DistanceSquaredTo(pos);
            if (distance < 20f)
            {
                SpawnRandomParticle(pos);
            }
        }

        ProceduralCaveComponent.Instance.VoxelField.AddSphere(
            pos,
            BranchRadius,
            materialConfig, 
            this.Cut
            );
        
        // The radius is one unit larger than the carve so instanced meshes near the new tunnel
        // wall are removed too.
        ProceduralCaveComponent.Instance.VoxelField.ClearInstancedMeshesAtPosition(pos, BranchRadius + 1);
        
        if (SetMaterialAround)
        {
            ProceduralCaveComponent.Instance.VoxelField.ChangeMaterialInSphere(pos, SetMaterialAroundRadius, materialConfig);
        }
    }

    private void SpawnRandomParticle(Vector3 pos)
    {
        var firstMaterial = GetBiomeMaterialAt(pos);
        DynamicParticleManager.Instance.SpawnParticleSystem(DynamicParticles, pos, firstMaterial.ParticleColor);
    }

    private MaterialConfig GetBiomeMaterialAt(Vector3 pos)
    {
        // The material is read before AddSphere carves the voxel, since GenerateBranch calls this
        // first.
        var firstVoxelMaterialId = ProceduralCaveComponent.Instance.VoxelField.GetVoxelAtWorldPosition(pos).materialId;
        return ProceduralCaveComponent.Instance.GetMaterialForId(firstVoxelMaterialId);
    }

    /// <summary>
    /// Each component is drawn from the range -1 to 1 and the result is normalized, giving a unit
    /// direction.
    /// </summary>
    private Vector3 RandomDirection()
    {
        Vector3 randDir = Vector3.Zero;
        randDir.X = _random.Next(-1f, 1f);
        randDir.Y = _random.Next(-1f, 1f);
        randDir.Z = _random.Next(-1f, 1f);
        randDir = randDir.Normalized();
        return randDir;
    }

    public ComponentType GetComponentType()
    {
        return ComponentType.DiggingMineComponent;
    }

    public void RegisterComponent()
    {
        EcsHelper.RegisterComponent<DiggingMineComponent>(this);
    }

    public T GetEntity<T>() where T : class
    {
        // Casts the shared entity reference to the requested type.
        return EcsHelper.CastEntityTo<T>(Entity);
    }

    public override void _Notification(int what)
    {
        this.ProcessNotification(what);
    }

    private IEntity __internalEntity;
    /// <summary>
    /// Resolves the entity lazily and caches it in the field through EcsHelper.
    /// </summary>
    public IEntity Entity { 
        get { return EcsHelper.GetEntityRef(ref __internalEntity, this); }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType()
    {
        // None, so this component gets no per-frame lifecycle updates.
        return LifecycleUpdateType.None;
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what)
    {
        // Forwards Godot notifications to the shared lifecycle helper, which calls OnStart and
        // OnDestroy.
        LifecycleHelper.ProcessNotification(this, this, what);
    }
}
