/*
 * Keeps at most one networked goblin near the deepest player: it spawns the goblin once a player
 * goes deep enough and frees it when it strays far from everyone. OnStart picks a random depth
 * threshold. OnUpdate runs once a second on the authority peer: with no live goblin it spawns one
 * near the deepest player once that player passes the threshold, otherwise it despawns the goblin
 * when every player is beyond DespawnRange. A normal despawn sets a new threshold below the
 * deepest player. A kill, a death, or a despawn during RunAway sets the threshold to
 * float.MaxValue, so the depth check never spawns another.
 */
using Godot;

/// <summary>
/// handle spawning
/// </summary>
[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class GoblinSpawnComponent : Node, IComponent, ILifecycleHandler
{
	[Export] public PackedScene GoblinScene;
	private RigidBody3DEntity _goblin;
	[Export] public bool Spawn = true;
	[Export] public float SpawnRadius = 20;
	[Export] public float SpawnDepth = 10;
	[Export] public Vector2 GoblinSpawnDepth = new Vector2(20, 100);
	[Export] public Vector2 GoblinRespawnDepth = new Vector2(10, 50);
	/// <summary>
	/// Depth below Y = 0 that the deepest player must pass before a goblin spawns; float.MaxValue
	/// disables spawning by depth.
	/// </summary>
	private float _nextGoblinSpawnDepth;

	[Export] public float DespawnRange = 50;

	private float _checkTimer;

	private IEntity __internalEntity;

	#region ILifecycleHandler interface methods

	public void OnStart()
	{
		_nextGoblinSpawnDepth = (float)GD.RandRange(GoblinSpawnDepth.X, GoblinSpawnDepth.Y);
	}

	public void OnUpdate(double delta)
	{
		if (Spawn == false || Entity.NetworkComponent.HasAuthority() == false) return;
		_checkTimer -= (float)delta;
		if (_checkTimer < 0)
		{
			// Throttles the checks to one pass per second, not every frame.
			_checkTimer = 1f;
			if (GodotExtensions.IsValid(_goblin) == false)
			{
				Player player = GetFurthestPlayer();
				if (player != null)
				{
					// Depth is negative Y, so with a threshold of 57 a goblin spawns once the
					// deepest player's Y drops below -57.
					if (player.GlobalPosition.Y < -_nextGoblinSpawnDepth)
					{
						TriggerGoblin();
					}
				}
			}
			else
			{
				if (GetClosestPlayerDistance() > DespawnRange)
				{
					DespawnGoblin();
				}
			}
		}
	}

	private void DespawnGoblin()
	{
		bool respawn = true;
		if (_goblin.GoblinMovementComponent.Mode == GoblinMovementMode.RunAway) respawn = false;
		_goblin.QueueFree();
		if (respawn)
		{
			Player player = GetFurthestPlayer();
			// With no player below Y = 0 the new threshold is measured from depth 0.
			float playerDepth = player != null ? -player.GlobalPosition.Y : 0;
			// For example, with the deepest player at Y = -80 and a roll of 30, the next goblin
			// waits until a player reaches depth 110.
			_nextGoblinSpawnDepth = playerDepth + (float)GD.RandRange(GoblinRespawnDepth.X, GoblinRespawnDepth.Y);
		}
		else
		{
			_nextGoblinSpawnDepth = float.MaxValue;
		}
	}

	[DebugAction("Goblin")]
	private void TriggerGoblin()
	{
		if (GodotExtensions.IsValid(_goblin) == false && GetRandomPositionAroundPlayers(out Vector3 pos))
		{
			SpawnGoblin(pos);
		}
	}

	[DebugAction("Goblin")]
	private void KillGoblin()
	{
		if (GodotExtensions.IsValid(_goblin))
		{
			_goblin.QueueFree();
			_nextGoblinSpawnDepth = float.MaxValue;
		}
	}


	private void SpawnGoblin(Vector3 pos)
	{
		_goblin = Network.ComponentManager.SpawnNetworkPrefab(GoblinScene, null).RootNode as RigidBody3DEntity;
		_goblin.GlobalPosition = pos;

		ExplosionManager.Instance.DoShovel(pos, Vector3.Up, 0, 2f, false);

		// register death
		_goblin.DeathComponent.OnDeath += () =>
		{
			// Checks that this spawner is still valid, because the callback can fire after the
			// spawner is freed.
			if (GodotExtensions.IsValid(this)) _nextGoblinSpawnDepth = float.MaxValue;
		};
	}

	private bool GetRandomPositionAroundPlayers(out Vector3 pos)
	{
		Player player = GetFurthestPlayer();
		if (player == null)
		{
			pos = Vector3.Zero;
			return false;
		}

		// Tries up to 10 random points, each SpawnDepth below the deepest player and SpawnRadius
		// away horizontally at a random yaw. It accepts the first point whose voxel density is
		// positive.
		for (int i = 0; i < 10; i++)
		{
			pos = player.GlobalPosition + new Vector3(0, -SpawnDepth, 0);

			pos += Basis.FromEuler(new Vector3(0, GD.RandRange(0, 360), 0)) * new Vector3(SpawnRadius, 0, 0);
			var voxel = ProceduralCaveComponent.Instance.VoxelField.GetVoxelAtWorldPosition(pos);
			if (voxel.density > 0) return true;
		}

		pos = Vector3.Zero;
		return false;
	}

	private Player GetFurthestPlayer()
	{
		Player furthestPlayer = null;
		// Starting at 0 means only players below Y = 0 count; returns null if none are.
		float highestDepth = 0;
		foreach (Player player in PlayerManager.Instance.GetAllPlayer())
		{
			if (-player.GlobalPosition.Y > highestDepth)
			{
				highestDepth = -player.GlobalPosition.Y;
				furthestPlayer = player;
			}
		}

		return furthestPlayer;
	}

	private float GetClosestPlayerDistance()
	{
		// With no players this stays float.MaxValue, which exceeds DespawnRange and so despawns
		// the goblin.
		float closestDistance = float.MaxValue;
		foreach (Player player in PlayerManager.Instance.GetAllPlayer())
		{
			float dist = player.GlobalPosition.DistanceTo(_goblin.GlobalPosition);
			if (dist < closestDistance)
			{
				closestDistance = dist;
			}
		}

		return closestDistance;
	}

	#endregion

	// IComponent Interface
	public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
	public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);

	public ComponentType GetComponentType() => ComponentType.GoblinSpawnComponent;
	public void RegisterComponent() => EcsHelper.RegisterComponent<GoblinSpawnComponent>(this);


	public override void _Notification(int what) => this.ProcessNotification(what);

	#region ILifecycleHandler Interface

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.Update;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

	#endregion
}
