/*
 * Points a thrown rigid body along its direction of travel. A throw from the linked
 * InteractableComponent turns aligning on. A pickup turns it off, and so does any new contact when
 * StopAligningOnContact is set. While aligning is on, each physics frame faces the body along its
 * linear velocity and can add a growing spin around that axis.
 */
using System.Runtime.CompilerServices;
using Godot;
using Godot.Collections;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class AlignWithVelocityComponent : Node, IComponent, ILifecycleHandler
{
	[Export] public InteractableComponent InteractableComponent;
	[Export] public bool StopAligningOnContact = true;
	[Export] public bool RotateAfterAlign = false;
	[Export] public float RotationSpeed = 360f;

	private bool _align;
	private float _rotationValue;
	private IEntity __internalEntity;

	public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);

	public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);

	public ComponentType GetComponentType() => ComponentType.AlignWithVelocityComponent;

	public void RegisterComponent() => EcsHelper.RegisterComponent<AlignWithVelocityComponent>(this);

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

	/// <summary>
	/// Subscriptions are made here and removed in OnDestroy. Both need the entity's contact
	/// listener and the exported InteractableComponent to be set.
	/// </summary>
	public void OnStart()
	{
		Entity.ContactListenerComponent.OnNewContact += OnNewContact;
		InteractableComponent.OnDropped += OnDropped;
		InteractableComponent.OnPickedUp += OnPickup;
	}

	public void OnDestroy()
	{
		Entity.ContactListenerComponent.OnNewContact -= OnNewContact;
		InteractableComponent.OnDropped -= OnDropped;
		InteractableComponent.OnPickedUp -= OnPickup;
	}

	private void OnNewContact(PhysicsContact obj)
	{
		if (StopAligningOnContact)
			_align = false;
	}

	private void OnDropped(InteractableComponent interactable, InteractableHolderComponent holder, bool wasThrown)
	{
		// A plain drop leaves _align unchanged.
		if (wasThrown)
			_align = true;
	}
	
	private void OnPickup(InteractableComponent interactable, InteractableHolderComponent holder)
	{
		_align = false;
	}

	public override void _PhysicsProcess(double delta)
	{
		if (_align)
		{
			var entity = GetEntity<RigidBody3DEntity>();
			// LookAt aims -Z at its target, so looking at the position minus the velocity turns +Z
			// toward the direction of travel. Speeds of 0.01 or less skip this step to avoid a
			// near-zero direction.
			if (entity.LinearVelocity.Length() > 0.01f)
				entity.LookAtSafe(entity.GlobalPosition - entity.LinearVelocity.Normalized(), Vector3.Up);

			if (RotateAfterAlign)
			{
				// The angle accumulates across frames. At 360 degrees per second and a delta of
				// 1/60 it grows by 6 degrees each frame. The whole accumulated angle is applied
				// around the velocity axis after the look-at has reset the orientation.
				_rotationValue += (float)(RotationSpeed * delta);
				if (!entity.LinearVelocity.IsZeroApprox())
					entity.GlobalRotate(entity.LinearVelocity.Normalized(), Mathf.DegToRad(_rotationValue));
			}
		}
	}

	/// <summary>
	/// Every engine notification is forwarded through ProcessNotification to LifecycleHelper.
	/// </summary>
	public override void _Notification(int what) => ProcessNotification(what);
}
