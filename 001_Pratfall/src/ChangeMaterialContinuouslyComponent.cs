/*
 * When activated, the component hides and freezes its rigid body and spreads a material change
 * outward through nearby voxels in timed waves, then frees the entity. The peer with authority
 * sends the start position as a network event, and both that peer and the peers receiving the
 * event run ChangeMaterialAt. GetVoxelPositions runs a breadth-first search over the 26 neighbours
 * of each voxel and groups the matching voxels by step. Each group is then converted after
 * StepDelay times its step.
 */
using System.Collections.Generic;
using Godot;

[RequireComponent(typeof(NetworkComponent))]
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class ChangeMaterialContinuouslyComponent : Node, IComponent
{
    /// <summary>
    /// Sets the number of search steps and waves. With 6 and a StepDelay of 0.5, the waves fire at
    /// 0 to 2.5 seconds and the entity is freed at 3.5 seconds.
    /// </summary>
    [Export] public int MaxSteps = 6;
    [Export] public float StepDelay = 0.5f;
    [Export] public InteractableComponent InteractableComponent;
    [Export] public MaterialConfig ChangeMaterialFrom;
    [Export] public MaterialConfig ChangeMaterialTo;
    [Export] public ActivationStrategy ChangeActivation;
    [Export] public AudioClip SplashSound;
    [Export] public PackedScene WaterSplashScene;
    /// <summary>
    /// Compared against a roll from pcg.Next(0, 100), so 10 spawns a splash for roughly one in ten
    /// eligible voxels.
    /// </summary>
    [Export] public float WaterSplashEffectChance = 10;
    /// <summary>
    /// Both ends are inclusive. A voxel gets a splash roll only if its density lies inside this
    /// window.
    /// </summary>
    [Export] public Vector2 WaterSplashDensityRange = new Vector2(-0.2f, 0.2f);
    /// <summary>
    /// Ensures the activation callback starts the spread only once on the authority.
    /// </summary>
    private bool _isActivated;

    public override void _Notification(int what) => this.ProcessNotification(what);

    public void OnReady()
    {
        ChangeActivation = ChangeActivation.Instantiate(Entity, InteractableComponent, (_, activation) =>
        {
            // Runs before the authority check, so every peer that gets the callback disables
            // interaction.
            InteractableComponent.IsInteractable = false;
            if (Entity.NetworkComponent.HasAuthority() && !_isActivated)
            {
                // Mark as activated so we don't do it again
                _isActivated = true;

                // Means when this entity gets destroyed, the authority won't change.
                Entity.NetworkComponent.CanChangeOwner = false;

                var rootNode = this.GetEntity<Node3D>();
                // Rounds the body's world position to the nearest voxel, which becomes the search
                // origin.
                ChangeMaterialAt(rootNode.GlobalPosition.RoundToVector3I());
            }
        });
    }

    public void OnStart()
    {
        // Peers without authority start the spread only through this event, which is unsubscribed
        // again in OnDestroy.
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
    }

    public void OnDestroy()
    {
        ChangeActivation.CleanupIfNotNull();
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdChangeMaterialAt)
        {
            var changeMaterialEvent = eventData.GetEvent<NetworkEvent<Vector3I>>();
            ChangeMaterialAt(changeMaterialEvent.Value);
        }
    }

    /// <summary>
    /// Fills positions[k] with the voxels first reached at step k, so the origin's neighbours go
    /// into index 0 and their neighbours into index 1. Only voxels with density at most zero and
    /// the From material are recorded and expanded. The origin itself is never recorded.
    /// </summary>
    private void GetVoxelPositions(Vector3I startPos, int maxSteps,
        List<Vector3I>[] positions, Queue<(Vector3I pos, int step)> queue, HashSet<Vector3I> visited)
    {
        queue.Enqueue((startPos, 0));
        visited.Add(startPos);

        var voxelField = ProceduralCaveComponent.Instance.VoxelField;
        while (queue.Count > 0)
        {
            (var currentPos, int currentStep) = queue.Dequeue();

            // Entries at maxSteps are not expanded, which keeps every index below maxSteps.
            if (currentStep >= maxSteps) continue;

            for (int x = -1; x <= 1; x++)
            {
                for (int y = -1; y <= 1; y++)
                {
                    for (int z = -1; z <= 1; z++)
                    {
                        if (x == 0 && y == 0 && z == 0) continue;

                        var newPos = currentPos + new Vector3I(x, y, z);

                        // HashSet.Add returns false for a repeat. Because rejected voxels are
                        // marked as visited too, no position is tested twice.
                        if (!visited.Add(newPos)) continue;

                        
                        var voxel = voxelField.GetVoxelAtWorldPosition(newPos);
                        if (voxel.density > 0) continue;

                        if (voxel.materialId != ChangeMaterialFrom.MaterialId) continue;

                        positions[currentStep].Add(newPos);
                        
                        queue.Enqueue((newPos, currentStep + 1));
                    }
                }
            }
        }
    }


    private void ChangeMaterialAt(Vector3I pos)
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            // Only the authority broadcasts. Receivers call this method without authority, so they
            // don't send the event again.
            Entity.NetworkComponent.SendEvent(Constants.EventIdChangeMaterialAt, new NetworkEvent<Vector3I>(pos));
        }
        
        var rootNode = this.GetEntity<RigidBody3D>();
        rootNode.Freeze = true;
        rootNode.Visible = false;
        
        var positions = new List<Vector3I>[MaxSteps];

        for (int i = 0; i < MaxSteps; i++)
        {
            positions[i] = new List<Vector3I>();
        }
        
        var queue = new Queue<(Vector3I pos, int step)>();
        var visited = new HashSet<Vector3I>();
        GetVoxelPositions(pos, MaxSteps, positions, queue, visited);

        for (int i = 0; i < MaxSteps; i++)
        {
            var voxelPos = positions[i];
            if (voxelPos.Count == 0)
            {
                continue;
            }
            
            // The loop index is copied so that each closure keeps its own step for the seed below.
            int step = i;
            // Wave i runs after StepDelay * i, so wave 0 runs with no delay.
            WaitJob.Create(_ =>
            {
                // Each wave plays the sound at the origin, not at the voxels it converts.
                SplashSound.Play(pos);
                foreach (var currentPos in voxelPos)
                {
                    // Converts the full 3x3x3 block around each found voxel, whatever its density,
                    // wherever the From material is still present.
                    for (int x = -1; x <= 1; x++)
                    {
                        for (int y = -1; y <= 1; y++)
                        {
                            for (int z = -1; z <= 1; z++)
                            {
                                var newPos = currentPos + new Vector3I(x, y, z);
                                var currentVoxel = ProceduralCaveComponent.Instance.VoxelField.GetVoxelAtWorldPosition(newPos);
                                
                                if (currentVoxel.materialId != ChangeMaterialFrom.MaterialId)
                                {
                                    continue;
                                }
                                
                                currentVoxel.materialId = ChangeMaterialTo.MaterialId;
                                ProceduralCaveComponent.Instance.VoxelField.SetVoxelAt(newPos, currentVoxel);
                            }
                        }
                    }

                    // This is read after the conversion, so only the density matters here.
                    var voxelToSplash = ProceduralCaveComponent.Instance.VoxelField.GetVoxelAtWorldPosition(currentPos);

                    if (voxelToSplash.density >= WaterSplashDensityRange.X
                        && voxelToSplash.density <= WaterSplashDensityRange.Y)
                    {
                        var currentVoxelSeed = ProceduralCaveComponent.Instance.GetPositionSeed(currentPos);
                        // The seed depends only on position and step, so the roll comes out the
                        // same on every peer.
                        var pcg = new Pcg32(currentVoxelSeed + (ulong)step);
                        int shouldSpawnWaterSplash = pcg.Next(0, 100);

                        if (shouldSpawnWaterSplash < WaterSplashEffectChance)
                        {
                            var spawnedSplash = (Node3D)WaterSplashScene.Instantiate();
                            // If there is no active world root, the instantiated splash is never
                            // added to the tree.
                            if (LevelManager.GetActiveWorldRoot(out var worldRoot))
                            {
                                worldRoot.AddChild(spawnedSplash);
                                spawnedSplash.GlobalPosition = currentPos;
                            }   
                        }
                    }
                }
            }, StepDelay * i);
            
        }
        
        // Scheduled one StepDelay after the last wave. Only the authority frees the body, and only
        // if it is still valid.
        WaitJob.Create(_ =>
        {
            if(rootNode.IsValid() && Entity.NetworkComponent.HasAuthority())
            {
                rootNode.QueueFree();
            }
        }, (MaxSteps + 1) * StepDelay);
    }
}
