/*
 * When the entity carrying this component is thrown by a peer with network authority and then
 * touches something, it waits GenerationDelay seconds and grows several snake-like branches into
 * the voxel field from its position, then frees itself. OnStart hooks the drop, contact and
 * network-event handlers; OnNewContact schedules GenerateBranches once; GenerateBranches walks
 * each branch with a seeded random generator and schedules one voxel sphere per step. Each step is
 * also broadcast, so other peers replay the same edits through OnNetworkEventReceived without
 * computing paths themselves. Optional light prefabs travel along each branch, and leaves can grow
 * at every sphere.
 */
using System;
using System.Collections.Generic;
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InverseExplosionSnakeComponent : Node, IComponent, ILifecycleHandler
{
    private IEntity __internalEntity;
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    public ComponentType GetComponentType() => ComponentType.InverseExplosionSnakeComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent(this);
    [Export] public InteractableComponent Interactable;
    [Export] public int Branches = 3;
    [Export] public bool UseCustomGameSettingsForMaterial = true;
    [Export] public MaterialConfig Material;
    /// <summary>
    /// Compared against an int counter, so a fractional length rounds up: 10.5 gives steps j =
    /// 0..10, eleven spheres; it also sets when lights and the root are freed.
    /// </summary>
    [Export] public float BranchLength = 10f;
    [Export] public float BranchRadius = 0.5f;
    [Export] public float BranchSpawnStepLength = 1f;
    /// <summary>
    /// Step j of a branch fires at BranchSpawnDelay * (j + 1); with 0.1 and length 10 the spheres
    /// appear from 0.1s to 1.0s, and all branches grow in parallel.
    /// </summary>
    [Export] public float BranchSpawnDelay = 0.1f;
    /// <summary>
    /// Scales the random unit vector added to the direction at each step before renormalizing; 0
    /// gives straight branches, bent only by surface bounces.
    /// </summary>
    [Export] public float BranchRandomness = 0.4f;
    [Export] public float GenerationDelay = 1f;
    [Export] public bool SpawnLights;
    [Export] public PackedScene LightPointScene;
    [Export] public bool GenerateInsideTerrain;
    [Export] public bool GenerateTerrain = true;
    [Export] public bool GenerateSmallBlob;
    [Export] public float SmallBlobRadius = 1f;

    [Export] public bool GrowLeafs = true;
    [Export] public Vector2I LeafAmountRange = new Vector2I(0,3);
    [Export] public Mesh[] LeafMeshes;
    [Export] public float LeafLerpDuration = 0.2f;
    [Export] public Curve LeafScaleCurve;
    [Export] public float LeafBaseScale = 1f;
    [Export] public float LeafRadiusPercent = 0.7f;
    
    /// <summary>
    /// Set only on the authority peer after a throw, so only that peer reacts to contacts.
    /// </summary>
    private bool _isActivated;
    
    public override void _Notification(int what) => ProcessNotification(what);

    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;

    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

    public void OnStart()
    {
      
        // Any thrown drop disables interaction, but only the authority arms generation and locks
        // ownership, so authority cannot move to another peer before the branches are generated.
        Interactable.OnDropped += (component, interactableComponent, wasThrown) =>
        {
            if (wasThrown)
            {
                if (Entity.NetworkComponent.HasAuthority())
                {
                    _isActivated = true;
                    Entity.NetworkComponent.CanChangeOwner = false;
                }
                Interactable.IsInteractable = false;
            }
        };
        Entity.ContactListenerComponent.OnNewContact += OnNewContact;
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
    }

    /// <summary>
    /// Never reset, so each instance generates its branches at most once, even if contacts keep
    /// arriving.
    /// </summary>
    private bool _isGenerating;
    private void OnNewContact(PhysicsContact obj)
    {
        if (_isActivated && !_isGenerating)
        {
            _isGenerating = true;
            WaitJob.Create((j) =>
            {
                // The entity can be freed during the delay, so the callback checks it is still
                // valid first.
                if (this.IsValid()) 
                    GenerateBranches();
            }, GenerationDelay);
        }
    }

    public void OnDestroy()
    {
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
        Entity.ContactListenerComponent.OnNewContact -= OnNewContact;
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdGenerateBranch)
        {
            // Payload is position, direction and material id, matching what GenerateBranches
            // sends, so receiving peers use the sender's material.
            var evt = eventData.GetEvent<NetworkEvent<Vector3, Vector3, byte>>();
            GenerateBranch(evt.Value1, evt.Value2, evt.Value3);
        } else if (eventId == Constants.EventIdGenerateSmallBranchBlob)
        {
            var evt = eventData.GetEvent<NetworkEvent<Vector3>>();
            DoGenerateSmallBlob(evt.Value);
        }
       
    }

    private void DoGenerateSmallBlob(Vector3 pos)
    {
        // Uses the locally exported Material; the event carries only the position.
        ProceduralCaveComponent.Instance.VoxelField.AddSphere(pos, SmallBlobRadius, Material, false, null, false, null,UseCustomGameSettingsForMaterial);
    }

    public Action OnBeforeSpawnBranches;
    private void GenerateBranches()
    {
        // Invoked before the authority check, so subscribers run even where no branches are
        // computed.
        OnBeforeSpawnBranches?.Invoke();
        var root = this.GetEntity<RigidBody3D>();
        if (Entity.NetworkComponent.HasAuthority())
        {
            // Fixed fallback seed; when the cave exists the seed comes from the rounded root
            // position, so the same landing voxel gives the same branch paths. The stream constant
            // is identical in both.
            Pcg32 random = new Pcg32(0, 1442695040888963407u);
            if (ProceduralCaveComponent.Instance.IsValid())
            {
                // create a copy to make sure the state isn't changed accross the different generations
                //but seeded to the voxelfield
                random = new Pcg32(ProceduralCaveComponent.Instance.GetPositionSeed(
                    root.GlobalPosition.RoundToVector3I()), 1442695040888963407u);
            }
            
            // small blob at start
            if (GenerateSmallBlob)
            {
                DoGenerateSmallBlob(root.GlobalPosition);
                Entity.NetworkComponent.SendEvent(Constants.EventIdGenerateSmallBranchBlob, new NetworkEvent<Vector3>(root.GlobalPosition),NetworkMessageSendOption.Reliable,"Constants.EventIdGenerateSmallBranchBlob");
            }
            
            for (int i = 0; i < Branches; i++)
            {
                var pos = root.GlobalPosition;
                var cPos = (pos - ProceduralCaveComponent.Instance.VoxelField.WorldOffset).RoundToVector3I();
                var normal =
                    ProceduralCaveComponent.Instance.VoxelField.VoxelNormalFunction(pos.X, pos.Y, pos.Z);
                // A zero normal, for example in uniform space with no gradient, would stay zero
                // after normalizing, so branches start upward instead.
                if (normal.IsZeroApprox())
                {
                    normal = Vector3.Up;
                }

                if (GenerateInsideTerrain)
                {
                    // Flips the surface normal so branches head into the ground, and starts them
                    // half a radius below the surface.
                    normal *= -1;
                    pos += (normal * BranchRadius) / 2;
                }

                Node3D lightNode = null;
                if (SpawnLights)
                {
                    // One light per branch; the branch index picks its audio track.
                    var result = Network.ComponentManager.SpawnNetworkPrefab(LightPointScene, null);
                    if (result.IsValid())
                    {
                        lightNode = result.RootNode as Node3D;
                        if (lightNode.IsValid())
                        {
                            lightNode.GlobalPosition = pos;
                            (lightNode as IEntity).AudioPlayerComponent.TargetTrackIndex = i;
                        }
                    }
                    
                }

                for (var j = 0; j < BranchLength; j++)
                {
                    // Copies for the closure: pos and normal change after scheduling, so without
                    // them every job would see the final values.
                    var target = pos;
                    var branchNormal = normal;
                    WaitJob.Create((job) =>
                    {
                        if(Entity.IsEntityValid())
                        {
                            GenerateBranch(target, branchNormal,this.Material.MaterialId);
                            
                            // tell the others
                            Entity.NetworkComponent.SendEvent(Constants.EventIdGenerateBranch, new NetworkEvent<Vector3, Vector3,byte>(target, branchNormal,this.Material.MaterialId),NetworkMessageSendOption.Reliable,"Constants.EventIdGenerateBranch");
                        }
                    }, BranchSpawnDelay * (j+1));

                    // Random walk: adding 0.4 times a unit vector and renormalizing turns the
                    // direction by a bounded angle.
                    normal += RandomDirection(ref random) * BranchRandomness;
                    normal = normal.Normalized();
                    if (GenerateInsideTerrain)
                    {
                        // Inside terrain the ray runs from the next point back toward the current
                        // one, so it hits the surface from within, and the bounce keeps the branch
                        // underground.
                        if(PhysicsHelper.RaycastGround(root.GetWorld3D().DirectSpaceState,pos + (normal * BranchSpawnStepLength),pos,out _,out var gNormal,out _, false, false))
                        {
                            normal = normal.Bounce(gNormal);
                        }
                    }
                    else
                    {
                        // Outside terrain the ray runs forward; a hit reflects the direction off
                        // the surface normal.
                        if(PhysicsHelper.RaycastGround(root.GetWorld3D().DirectSpaceState,pos,pos + (normal * BranchSpawnStepLength),out _,out var gNormal,out _, false, false))
                        {
                            normal = normal.Bounce(gNormal);
                        }
                    }
                    pos += normal * BranchSpawnStepLength;
                    if (SpawnLights)
                    {
                        // The light glides from this step's position to the next during the
                        // interval ending when this step's sphere appears, so it leads the growth
                        // by one step.
                        var origPos = target;
                        var targetPos = pos;
                        WaitJob.Create((job) =>
                        {
                            LerpJob.Create((j2,p) =>
                            {
                                if (lightNode.IsValid())
                                {
                                    lightNode.GlobalPosition = origPos.Lerp(targetPos, p);
                                    lightNode.LookAtSafe(targetPos, Vector3.Up);
                                }
                            },(j2) =>
                            {
                                //done
                            },BranchSpawnDelay);
                        }, BranchSpawnDelay * (j));
                    }
                }

                if (SpawnLights)
                {
                    // Freed one delay after the last step; with length 10 and delay 0.1, at 1.1s.
                    WaitJob.Create((j) =>
                    {
                        if(lightNode.IsValid())
                            lightNode.QueueFree();
                    }, (BranchLength + 1) * BranchSpawnDelay);
                }
            }

            // The root goes last, at 1.2s in the same example, after every step and light job has
            // run; the jobs check validity because they can outlive it.
            WaitJob.Create((j) =>
            {
                if(root.IsValid())
                    root.QueueFree();
            }, (BranchLength + 2) * BranchSpawnDelay);
        }
        
    }

    /// <summary>
    /// Runs on the authority and on every peer receiving the branch event; the material is resolved
    /// from its id on each side.
    /// </summary>
    private void GenerateBranch(Vector3 pos, Vector3 normal,byte materialId)
    {
        var ownerMaterial = ProceduralCaveComponent.Instance.GetMaterialForId(materialId);
        // With GenerateTerrain off, existing voxels in the sphere are only repainted and no volume
        // is added.
        if (GenerateTerrain)
        {
            ProceduralCaveComponent.Instance.VoxelField.AddSphere(pos, BranchRadius, ownerMaterial,false, null, false, null, UseCustomGameSettingsForMaterial);
        }
        else
        {
            // only paint the material
            ProceduralCaveComponent.Instance.VoxelField.ChangeMaterialInSphere(pos, BranchRadius, ownerMaterial);
        }

        if (GrowLeafs)
        {
            // The leaf list and player monitor are passed by ref, so the helper can keep them
            // between spheres.
            LeafGrowerHelper.GrowLeafs(pos,normal,LeafMeshes,LeafAmountRange,BranchRadius * LeafRadiusPercent,LeafLerpDuration,LeafScaleCurve,ref _spawnedLeafs,ref _playerMonitor,LeafBaseScale);
        }
    }

    private Vector3 RandomDirection(ref Pcg32 random)
    {
        Vector3 v = Vector3.Zero;
        // Each axis is drawn in the -1..1 range; an all-zero draw stays zero after normalizing,
        // leaving the direction unchanged for that step.
        v.X = random.Next(-1,1,resolution: 100);
        v.Y = random.Next(-1,1,resolution: 100);
        v.Z = random.Next(-1,1,resolution: 100);
        v = v.Normalized();
        return v;
    }

    private List<(Mesh,Vector3,int)> _spawnedLeafs = new();
    private PlayerMonitorComponent _playerMonitor;
}
