/*
 * Opens a treasure chest when its interactable is used and drops one item from a weighted pool. A
 * seed is set in OnStart: from the procedural cave's position seed plus the networked SeedOffset,
 * or a random value when RandomSeed is set. On interaction, it plays the open particles in the
 * world root. The side with authority spawns the picked scene as a networked rigid body, pushed
 * and spun at random. One frame later, the chest's owner frees the chest. OnReady registers both
 * network vars; the MakeInteractableImmediately change handler lets the chest skip chunk checks
 * and become interactable.
 */
using Godot;

public partial class InteractableTreasureChestComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent OpenChestInteractable;
    [Export] public RandomWeightedDropPool DropPool;

    [Export] public float SpawnPushForce = 2;
    [Export] public float SpawnPushSpread = 0.6f;
    [Export] public float SpawnSpinForce = 2;

    [Export] public bool RandomSeed;
    [Export] public bool RegisterAsHubItem;
    [Export] public bool SpawnOnHost;
    [Export] public GpuParticles3D OpenParticles;
    [Export] public float OpenParticlesDuration = 3f;

    /// <summary>
    /// Set in OnStart and passed to DropPool.GetRandomScene; stays 0 when there is no cave instance
    /// and RandomSeed is off.
    /// </summary>
    private ulong _seed;
    
    public NetworkVarInt SeedOffset = new NetworkVarInt(0);
    public NetworkVarBool MakeInteractableImmediately = new NetworkVarBool(false);
    
    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(MakeInteractableImmediately, NetworkMessageSendOption.Reliable);
        Entity.NetworkComponent.RegisterVar(SeedOffset, NetworkMessageSendOption.Reliable);
        
        // Runs whenever the synced value changes; only a true value acts, and false leaves the
        // chest as it is.
        MakeInteractableImmediately.OnValueChanged += (b) =>
        {
            if (b)
            {
                if (Entity.ChunkEntityComponent.IsValid())
                {
                    Entity.ChunkEntityComponent.SkipChunkCheck = true;
                }

                if (Entity.InteractableComponent.IsValid())
                {
                    Entity.InteractableComponent.IsInteractable = true;
                }
            }
        };
    }

    /// <summary>
    /// Falls back to Normal when the interacting entity has no drop advantage component.
    /// </summary>
    DropType GetCurrentDropType(IEntity toEntity)
    {
        if(toEntity.PlayerDropAdvantageComponent.IsValid())
            return toEntity.PlayerDropAdvantageComponent.DropType;
        return DropType.Normal;
    }

    public void OnStart()
    {
        if (ProceduralCaveComponent.Instance.IsValid())
        {
            var entity = this.GetEntity<Node3D>();
            // The chest position is rounded to whole-number coordinates before the lookup, and
            // SeedOffset is added on top.
            _seed = ProceduralCaveComponent.Instance.GetPositionSeed(entity.GlobalPosition.RoundToVector3I()) + (ulong)SeedOffset.Value;
        }

        // Runs after the cave seed, so it replaces it, picking a value from 100000 to 1000000.
        if (RandomSeed)
        {
            _seed = (ulong)GD.RandRange(100000, 1000000);
        }

        OpenChestInteractable.OnInteraction += (component, interactableComponent) =>
        {
            GameEventBus.Instance.SendEvent(GameplayTags.Stats_Gameplay_Open_Package, new GameEvent<IEntity>(component.Entity));
            // Turned off first so the chest cannot be opened again while it waits to be freed.
            OpenChestInteractable.IsInteractable = false;

            
            if (LevelManager.GetActiveWorldRoot(out var activeWorldRoot) && OpenParticles.IsValid())
            {
                var particles = OpenParticles;
                // Moved into the world root and kept at its global transform, so it keeps playing
                // after the chest is freed; it is freed itself after OpenParticlesDuration.
                particles.Reparent(activeWorldRoot, true);
                particles.Restart();
                
                WaitJob.Create((j) =>
                {
                    if (particles.IsValid())
                    {
                        particles.QueueFree();
                    }
                }, OpenParticlesDuration);
            }

            // By default the opener's authority decides who spawns the drop; SpawnOnHost uses the
            // level manager's authority instead, and is false when there is no level manager.
            var hasAuthority = component.Entity.NetworkComponent.HasAuthority();

            if (SpawnOnHost)
            {
                hasAuthority = LevelManager.Instance.IsValid() && LevelManager.Instance.NetworkComponent.HasAuthority();
            }
            
            if (hasAuthority)
            {
                var spawnScene = DropPool.GetRandomScene(_seed, GetCurrentDropType(component.Entity));
                if (spawnScene.IsValid())
                {
                    var parent = Helper.GetEntityInParent(this.GetEntity<Node3D>()) as Node3D;
                    var spawnedItem = Network.ComponentManager.SpawnNetworkPrefab(spawnScene, parent).RootNode as RigidBody3DEntity;
                    // Placed half a unit above the chest.
                    spawnedItem.GlobalPosition = this.GetEntity<RigidBody3DEntity>().GlobalPosition + Vector3.Up * 0.5f;
                
                    if (RegisterAsHubItem)
                    {
                        HubItemManager.Instance.RegisterHubItem(spawnedItem, spawnScene);
                    }                    
                    
                    // For example, with spread 0.6 a tilt of (0.6, 1, 0) normalizes to about
                    // (0.51, 0, 0.86), and with force 2 the velocity is about (1.03, 0, 1.71).
                    var dir = Vector3.Up;
                    dir.X += (float)GD.RandRange(-SpawnPushSpread,SpawnPushSpread);
                    dir.Z += (float)GD.RandRange(-SpawnPushSpread,SpawnPushSpread);
                    dir = dir.Normalized();
                    
                    spawnedItem.LinearVelocity = dir * SpawnPushForce;
                    spawnedItem.AngularVelocity = new Vector3((float)GD.RandRange(-SpawnSpinForce,SpawnSpinForce), (float)GD.RandRange(-SpawnSpinForce,SpawnSpinForce), (float)GD.RandRange(-SpawnSpinForce,SpawnSpinForce));
                }
            }
            
            
            //Destroy entity after 1 frame
            WaitFrameJob.Create((j) =>
            {
                // Checked again when the frame job runs, and only the entity's authority frees the
                // chest.
                if (Entity.IsEntityValid() && Entity.NetworkComponent.HasAuthority()) 
                {
                    var chest = this.GetEntity<RigidBody3DEntity>();
                    if (chest.IsValid())
                    {
                        chest.QueueFree();
                    }
                }
            }, 1);
        };
    }
    
    //Notifications
    public override void _Notification(int what) => this.ProcessNotification(what);
}
