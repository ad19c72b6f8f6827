/*
 * Spawns a burst of gold at SpawnPoint when the owning entity dies. OnStart hooks OnDeath to the
 * entity's DeathComponent, and OnDestroy unhooks it. The number of pieces is drawn from
 * AmountRange by a generator seeded from the entity's chunk id when one is available.
 */
using Godot;
using System.ComponentModel;
using System.Runtime.CompilerServices;

[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class SpawnGoldOnDeathComponent : Node3D, IComponent, ILifecycleHandler
{
	/// <summary>
	/// X and Y are passed to the generator as the low and high ends of the gold count.
	/// </summary>
	[Export] public Vector2I AmountRange = new Vector2I(20, 30);

	[Export] public Node3D SpawnPoint;

	public void OnStart()
	{
		Entity.DeathComponent.OnDeath += OnDeath;
	}

	public void OnDestroy()
	{
		Entity.DeathComponent.OnDeath -= OnDeath;
	}

	private void OnDeath()
	{
		// Only the authoritative peer spawns gold, and an entity without a valid network component
		// spawns it locally.
		if (Entity.NetworkComponent.IsValid() && !Entity.NetworkComponent.HasAuthority())
		{
			return;
		}

		// Seeding from the chunk entity id gives the same seed, and so the same count, each time
		// that entity dies; otherwise the seed comes from GD.Randi().
		var rng = Entity.ChunkEntityComponent.IsValid()
			? new Pcg32(Entity.ChunkEntityComponent.GetEntityId(), 1442695040888963407ul)
			: new Pcg32(GD.Randi(), 1442695040888963407ul);

		int count = rng.Next(AmountRange.X, AmountRange.Y);
		for (int i = 0; i < count; i++)
		{
			GoldManager.Instance.SpawnGoldAt(SpawnPoint.GlobalPosition, Vector3.Up, 2);
		}
	}


	#region IComponent

	public IEntity Entity { get { return EcsHelper.GetEntityRef(ref __internalEntity, this); } }
	public T GetEntity<T>() where T : class { return EcsHelper.CastEntityTo<T>(Entity); }
	public ComponentType GetComponentType() { return ComponentType.SpawnGoldOnDeathComponent; }
	public void RegisterComponent() { EcsHelper.RegisterComponent(this); }

	private IEntity __internalEntity;

	#endregion

	#region ILifecycleHandler

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType() { return LifecycleUpdateType.None; }
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what) { LifecycleHelper.ProcessNotification(this, this, what); }
	public override void _Notification(int what)
	{
		ProcessNotification(what);
	}
	#endregion
}
