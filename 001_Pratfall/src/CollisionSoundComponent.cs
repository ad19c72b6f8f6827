/*
 * Plays an impact sound when the owning rigid body reports a new contact. OnStart turns on contact
 * monitoring and attaches HandleCollision to the ContactListenerComponent. Each contact is
 * filtered by the Enabled flag, a velocity check, and a rule that stops two sound-carrying bodies
 * from both playing. The handler then finds a material tag for each body. It asks
 * CollisionSoundManager for a sound for that pair, uses the generic sound when there is none, and
 * plays it at the contact point on the effects bus.
 */
using Godot;

[GlobalClass] [Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
[RequireComponent<ContactListenerComponent>]
public partial class CollisionSoundComponent : Node, IComponent, ILifecycleHandler
{
	[Export] public bool Enabled = true;

	[Export] public float VelocityThreshold = 0.9f;

	#region Lifecycle

	/// <summary>
	/// No sounds can play before this runs, because the handler is only attached here.
	/// </summary>
	public void OnStart()
	{
		var entity = this.GetEntity<RigidBody3DEntity>();

		entity.ContactMonitor = true;
		// Godot reports at most three contacts per physics step for this body.
		entity.MaxContactsReported = 3;

		entity.ContactListenerComponent.OnNewContact += HandleCollision;
	}

	private void HandleCollision(PhysicsContact contact)
	{
		var entity = this.GetEntity<RigidBody3DEntity>();
		var body = contact.Body as IEntity;

		// Enabled is checked on each contact, so clearing it mutes the sound without detaching the
		// handler.
		if (!Enabled)
			return;

		if (!PhysicsHelper.IsProperPhysicsCollision(contact, VelocityThreshold))
			return;

		// don't play the sound twice on dual-listener bodies
		if (body != null && body.CollisionSoundComponent.IsValid() && contact.Body.GetInstanceId() > entity.GetInstanceId())
			return;

		// With instance ids 10 and 20, body 10 returns because 20 > 10, so only body 20 plays. A
		// missing tag component gives Material_None.
		var materialTag = Entity.GameplayTagComponent.IsValid() ? GetMaterialTag(Entity.GameplayTagComponent) : GameplayTags.Material_None;
		var otherMaterialTag = GameplayTags.Material_None;

		if (body != null && body.GameplayTagComponent.IsValid())
			otherMaterialTag = GetMaterialTag(body.GameplayTagComponent);

		// A null entry means the pair has no sound of its own, so the generic sound is kept.
		var entry = CollisionSoundManager.Instance.GetSoundEntryFor(materialTag, otherMaterialTag);
		var sound = CollisionSoundManager.Instance.GenericCollisionSound;

		if (entry != null)
			sound = entry.Sound;

		// Play...
		var options = new AudioManagerPlayOptions()
		{
			BusName = Constants.BusNameEffects
		};

		AudioManager.Instance.PlaySound(sound, contact.Position, options);
	}

	/// <summary>
	/// Returns the first of the manager's MaterialTags, in list order, that the component holds. It
	/// returns Material_None when the manager is invalid, the list is null, or no tag matches.
	/// </summary>
	private GameplayTag GetMaterialTag(GameplayTagComponent tagComponent)
	{
		if (CollisionSoundManager.Instance.IsValid() && CollisionSoundManager.Instance.MaterialTags != null)
		{
			foreach (var tag in CollisionSoundManager.Instance.MaterialTags)
			{
				if (tagComponent.HasTag(tag))
					return tag;
			}
		}

		return GameplayTags.Material_None;
	}
	#endregion
	
	//#################################################################
	
	#region IComponent ...

	public override void _Notification(int what) => ProcessNotification(what);

	private IEntity __internalEntity;
	public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
	public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);

	//-------------------------------------------------------------------------
	
	public ComponentType GetComponentType() => ComponentType.CollisionSoundComponent;
	public void RegisterComponent() => EcsHelper.RegisterComponent(this);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

	#endregion
}
