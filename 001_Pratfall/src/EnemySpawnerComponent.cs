/*
 * On the authority peer, checks for a player every SpawnCheckInvterval seconds using
 * PhysicsHelper.GetClosestPlayer around the entity root, and when one is returned spawns a single
 * networked EnemyScene instance at SpawnPoint. _hasSpawnedEnemy stops further checks once the
 * enemy exists. The spawner's entity is freed either by the enemy's OnDeath handler or when
 * OnUpdate finds the spawned node no longer valid.
 */
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class EnemySpawnerComponent : Node, IComponent, ILifecycleHandler
{
    [Export]
    public PackedScene EnemyScene;

    [Export]
    public float MinDistanceToPlayer = 20.0f;

    [Export]
    public float SpawnCheckInvterval = 1.0f;

    [Export]
    public Node3D SpawnPoint;

    private Node3D _spawnedEnemy;
    private bool _hasSpawnedEnemy;
    private float _spawnCheckTimer;

    public void OnUpdate(double delta)
    {
        // Only the authority peer spawns or frees, so other peers do nothing here.
        if (Entity.NetworkComponent.HasAuthority())
        {
            var root = this.GetEntity<Node3D>();
            if (!_hasSpawnedEnemy)
            {
                _spawnCheckTimer += (float)(delta);
                if (_spawnCheckTimer > SpawnCheckInvterval)
                {
                    // Subtracting instead of zeroing keeps the overshoot: with an interval of 1.0
                    // and a timer at 1.2, the next check comes 0.8 s later.
                    _spawnCheckTimer -= SpawnCheckInvterval;
                    float distance;
                    if (GodotExtensions.IsValid(PhysicsHelper.GetClosestPlayer(root.GlobalPosition, MinDistanceToPlayer, out distance)))
                    {
                        SpawnEnemy();
                    }
                }
            }

            if (_hasSpawnedEnemy)
            {
                // Kill self after enemy is destroyed too
                if (!GodotExtensions.IsValid(_spawnedEnemy))
                {
                    root.QueueFree();
                }
            }
        }
    }

    private void SpawnEnemy()
    {
        _hasSpawnedEnemy = true;
        var spawnResult = Network.ComponentManager.SpawnNetworkPrefab(EnemyScene);
        _spawnedEnemy = spawnResult.RootNode as Node3D;
        _spawnedEnemy.GlobalPosition = SpawnPoint.GlobalPosition;
        var enemy = _spawnedEnemy as IEntity;
        // The IsValid check matters because OnUpdate may already have freed this spawner before
        // the enemy's death fires.
        enemy.DeathComponent.OnDeath += () =>
        {
            if (GodotExtensions.IsValid(this))
            {
                _hasSpawnedEnemy = false;
                Entity.ChunkEntityComponent.MarkDead();
                this.GetEntity<Node3D>().QueueFree();
            }
        };

        // The spawner leaves its chunk registration once its enemy exists, and the OnDeath handler
        // later marks it dead.
        Entity.ChunkEntityComponent.UnRegister();
    }

    #region Lifecycle

    public override void _Notification(int what) => this.ProcessNotification(what);

    #endregion
}
