/*
 * Drives an entity's damage and death visuals. OnStart subscribes to the entity's death and
 * hit-point events, and OnDestroy removes the same handlers. Each hit-point change picks the
 * damaged or intact model by comparing the remaining fraction with a threshold, playing a break
 * sound when the damaged model first appears. Death fades the music to the end screen, plays a
 * sound, toggles the configured nodes and colliders, starts particles, and then flings dog and
 * yarn rigid bodies outward from their spawn points.
 */
using System.Runtime.CompilerServices;
using Godot;

[RequireComponent<ContactListenerComponent>]
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class CoreDeathComponent : Node, IComponent, ILifecycleHandler
{
#pragma warning disable
    
    [Export] 
    public AudioClip DeathSound;
    
    [Export]
    public Node3D[] NodesToShow;
    
    [Export]
    public Node3D[] NodesToHide;
    
    [Export]
    public CollisionShape3D[] CollisionsToDisable;
    
    [Export]
    public PackedScene DogRescuedScene;
    
    [Export]
    public int DogAmount = 50;

    [Export]
    public float SpawnRadius = 3f;
    
    [Export]
    public Vector2 DogExplosionPowerRange = new(20,50);

    [Export]
    public Node3D DogSpawnPosition;

    [Export]
    public Node3D DamagedModel;
    [Export]
    public Node3D NonDamagedModel;
    
    /// <summary>
    /// Compared with hitpoints divided by MaxHitPoints; at 0.5 with 100 max hit points, 50 or fewer
    /// shows the damaged model.
    /// </summary>
    [Export]
    public float DamageVisualPercentage = 0.5f;
    
    [Export]
    public AudioClip DamageBreakSound;

    [Export]
    public GpuParticles3D DeathParticles;
    
    [Export]
    public int YarnPieceAmount = 50;
    
    [Export]
    public Vector2 YarnExplosionPowerRange = new(20,50);
    
    [Export]
    public PackedScene[] YarnPieceScenes;

    [Export]
    public Node3D YarnSpawnPosition;

    [Export]
    public float YarnSpawnRadius = 3f;
#pragma warning restore

    /// <summary>
    /// Passed by reference to EcsHelper.GetEntityRef on every Entity access.
    /// </summary>
    private IEntity __internalEntity;

    public IEntity Entity
    {
        get => EcsHelper.GetEntityRef(ref __internalEntity, this);
    }

    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);

    public ComponentType GetComponentType()
    {
        return ComponentType.CoreDeathComponent;
    }

    public void RegisterComponent()
    {
        EcsHelper.RegisterComponent(this);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType()
    {
        // With no update type, this component acts only through the event handlers subscribed in
        // OnStart.
        return LifecycleUpdateType.None;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what)
    {
        LifecycleHelper.ProcessNotification(this, this, what);
    }

    public void OnStart()
    {
        // Needs the entity's DeathComponent and HitPointsComponent to exist; OnDestroy must
        // unsubscribe these same method groups.
        Entity.DeathComponent.OnDeath += OnDeath;
        Entity.HitPointsComponent.OnHitPointsChange += OnHitPointsChange;
    }
    
    public void OnDestroy()
    {
        Entity.DeathComponent.OnDeath -= OnDeath;
        Entity.HitPointsComponent.OnHitPointsChange -= OnHitPointsChange;
    }
    
    private void OnHitPointsChange(ushort hitpoints, NetworkComponent origin)
    {
        // The float cast avoids integer division: 30 of 100 gives 0.3 rather than 0.
        var percentage = (float)hitpoints / Entity.HitPointsComponent.MaxHitPoints;
        // Because of the visibility check, the break sound plays only on the change from not
        // showing to showing the damaged model, not on every later hit.
        if (!DamagedModel.Visible && percentage <= DamageVisualPercentage)
        {
            var node = GetEntity<Node3D>();
            DamageBreakSound.Play(node.GlobalPosition);
        }
        // At zero hit points both models end up hidden.
        DamagedModel.Visible = percentage <= DamageVisualPercentage && hitpoints > 0;
        NonDamagedModel.Visible = percentage > DamageVisualPercentage && hitpoints > 0;
    }

    void OnDeath()
    {
        MusicManager.Instance.FadeToMusic(MusicType.EndScreen);
        var node = GetEntity<Node3D>();
        DeathSound.Play(node.GlobalPosition);
        foreach (var nodeToShow in NodesToShow)
        {
            nodeToShow.Visible = true;
        }

        foreach (var nodeToHide in NodesToHide)
        {
            nodeToHide.Visible = false;
        }

        foreach (var colliderToDisable in CollisionsToDisable)
        {
            colliderToDisable.Disabled = true;
        }

        DeathParticles.Emitting = true;
        SpawnDogs();
        SpawnYarnPieces();
    }
    
    private void SpawnDogs()
    {
        for (var i = 0; i < DogAmount; i++)
        {
            // The scene root must be a RigidBody3DEntity or this cast throws; the body is added to
            // the world root before its GlobalPosition is set.
            var rb = (RigidBody3DEntity) DogRescuedScene.Instantiate();
            LevelManager.GetActiveWorldRoot(out var worldRoot);
            worldRoot.AddChild(rb);

            var dir = Vector3.Zero;
            dir.X = (float) GD.RandRange(-1d, 1d);
            // A Y of at least 0.1 points every direction upward; after normalizing, a SpawnRadius
            // of 3 places the dog 3 units from DogSpawnPosition on the upper hemisphere.
            dir.Y = (float) GD.RandRange(0.1, 1);
            dir.Z = (float) GD.RandRange(-1d, 1d);
            dir = dir.Normalized();
            
            rb.GlobalPosition = DogSpawnPosition.GlobalPosition + dir * SpawnRadius;
            // The impulse size is random between X and Y of the range, 20 to 50 by default, along
            // the same direction used for placement.
            var explosionStrength = (float) GD.RandRange(DogExplosionPowerRange.X, DogExplosionPowerRange.Y);
            rb.ApplyCentralImpulseSafe(dir * explosionStrength);
        }
    }
    
    private void SpawnYarnPieces()
    {
        for (var i = 0; i < YarnPieceAmount; i++)
        {
            // The integer RandRange is inclusive at both ends, so Length - 1 is the highest index
            // picked.
            var rb = (RigidBody3DEntity) YarnPieceScenes[GD.RandRange(0, YarnPieceScenes.Length - 1)].Instantiate();
            LevelManager.GetActiveWorldRoot(out var worldRoot);
            worldRoot.AddChild(rb);

            var dir = Vector3.Zero;
            dir.X = (float) GD.RandRange(-1d, 1d);
            dir.Y = (float) GD.RandRange(0.1, 1);
            dir.Z = (float) GD.RandRange(-1d, 1d);
            dir = dir.Normalized();
            
            rb.GlobalPosition = YarnSpawnPosition.GlobalPosition + dir * YarnSpawnRadius;
            var explosionStrength = (float) GD.RandRange(YarnExplosionPowerRange.X, YarnExplosionPowerRange.Y);
            rb.ApplyCentralImpulseSafe(dir * explosionStrength);
        }
    }
    
    /// <summary>
    /// Every engine notification goes through ProcessNotification to LifecycleHelper.
    /// </summary>
    public override void _Notification(int what) => this.ProcessNotification(what);
}
