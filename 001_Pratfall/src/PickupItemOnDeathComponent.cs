/*
 * When the owning entity dies, gives it an item built from ItemScene, unless its inventory already
 * holds one from that scene. OnStart subscribes a handler to the DeathComponent's OnDeath event.
 * On the authority peer, the handler spawns ItemScene as a network prefab. It then has the
 * InteractableHolderComponent pick up that item's interactable.
 */
using System.Runtime.CompilerServices;
using Godot;


[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class PickupItemOnDeathComponent : Node3D, IComponent
{

	[Export]
	public PackedScene ItemScene;

	public void OnStart()
	{
		Entity.DeathComponent.OnDeath += () =>
		{
			// Only the authority peer spawns, so one death yields one networked item rather than
			// one per peer.
			if(Entity.NetworkComponent.HasAuthority() && !HasItemAlready())
			{
				var item = Network.ComponentManager.SpawnNetworkPrefab(ItemScene).RootNode as IEntity;
				Entity.InteractableHolderComponent.PickupInteractable(item.InteractableComponent);
			}
		};
	}


	private bool HasItemAlready()
	{
		var hasItem = false;
		// IterateItems visits every item with no early exit, and the captured flag stays true once
		// any item matches.
		Entity.InventoryComponent.IterateItems((i, item) =>
		{
			// Items are matched by scene file path, so any item made from the same scene counts as
			// already held.
			if (item.SceneFilePath == ItemScene.ResourcePath)
			{
				hasItem = true;
			}
		});
		return hasItem;
	}

	public void OnDestroy()
	{
		
	}
}

public partial class PickupItemOnDeathComponent : IComponent
{
	public IEntity Entity { get => EcsHelper.GetEntityRef(ref __internalEntity, this); }
	public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
	public ComponentType GetComponentType() => ComponentType.PickupItemOnDeathComponent;

	public void RegisterComponent() => EcsHelper.RegisterComponent<PickupItemOnDeathComponent>(this);
	private IEntity __internalEntity;
}

public partial class PickupItemOnDeathComponent : ILifecycleHandler
{
	[MethodImpl(MethodImplOptions.AggressiveInlining)] public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;
	public override void _Notification(int what) => ProcessNotification(what);
	[MethodImpl(MethodImplOptions.AggressiveInlining)] public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
}
