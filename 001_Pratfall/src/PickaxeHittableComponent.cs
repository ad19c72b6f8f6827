/*
 * Marks an entity as hittable by a pickaxe and holds its exported hit settings: sound, decal
 * skipping, breakability and an override material. TriggerHit first notifies OnHit subscribers
 * with the hit position and the given entity. Then, if DestroySelfOnHit is set, it schedules the
 * owning entity node to be freed. The other partial parts resolve the owning entity through
 * EcsHelper and forward Godot notifications to LifecycleHelper.
 */
using System;
using System.Runtime.CompilerServices;
using Godot;


[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class PickaxeHittableComponent : Node, IComponent
{

	[Export]
	public AudioClip HitSound;
	[Export]
	public bool DestroySelfOnHit;
	[Export]
	public bool SkipDecalOnHit;
	[Export]
	public bool CanBreak = true;
	[Export]
	public bool UseOverrideMaterial;
	[Export]
	public MaterialConfig OverrideMaterial;
	
	public Action<Vector3, IEntity> OnHit;

	public void TriggerHit(Vector3 pos, IEntity entity)
	{
		// Subscribers always run before any destruction is scheduled.
		OnHit?.Invoke(pos, entity);
		if (DestroySelfOnHit)
		{
			// With no valid network component the node frees itself locally; otherwise only the
			// authority peer frees it.
			if (!Entity.NetworkComponent.IsValid() || Entity.NetworkComponent.HasAuthority())
			{
		     WaitFrameJob.Create(j =>
		     {
			     // The entity is checked again because it may already be invalid by the time the
			     // job runs.
			     if(Entity.IsEntityValid())
				     this.GetEntity<Node>().QueueFree();
		     });
			}
		}
	}
}

public partial class PickaxeHittableComponent : IComponent
{
	public IEntity Entity { get => EcsHelper.GetEntityRef(ref __internalEntity, this); }
	public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
	public ComponentType GetComponentType() => ComponentType.PickaxeHittableComponent;

	public void RegisterComponent() => EcsHelper.RegisterComponent<PickaxeHittableComponent>(this);
	private IEntity __internalEntity;
}

public partial class PickaxeHittableComponent : ILifecycleHandler
{
	[MethodImpl(MethodImplOptions.AggressiveInlining)] public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;
	public override void _Notification(int what) => ProcessNotification(what);
	[MethodImpl(MethodImplOptions.AggressiveInlining)] public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
}
