/*
 * Lets players look at, interact with, pick up, drop, throw and use the entity it belongs to, and
 * keeps who is holding it in sync over the network. The holder and the throw power are replicated
 * variables. Only the authority writes them, through SetCurrentInteractableHolder. The change
 * callback set up in OnReady then drops the item from the previous holder before handing it to the
 * new one, playing sounds and raising the pickup and drop events. Gameplay code plugs in through
 * the delegate fields, which the Trigger methods and the condition checks invoke. OnReady must run
 * before SetCollisionEnabled, because it captures the collision values that enabling restores.
 */
using System;
using System.Collections.Generic;
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableComponent : Node3D, IComponent
{
	[Export] public bool IsNetworked = true; // This should not be changed at runtime!
	[Export] public Node3D SocketTransform;
	[Export] public InteractableSlotType SlotType;
	[Export] public bool IsGun;
	[Export] public string InteractableName;
	[Export] public LocalizedString LocalizedInteractableName;
	[Export] public float HoldDuration;
	[Export] public bool AutoPrimaryAction;
	[Export] public float PrimaryActionHoldDuration;
	[Export] public bool PrimaryActionDurationLooping;
	[Export] public bool PrimaryActionDurationTriggerOnStart;
	[Export] public bool IsInteractable = true;
	[Export] public bool IsRotatable;
	[Export] public bool CanBePickedUp;
	[Export] public bool ShowPickupInteractionAnyways;
	[Export] public bool BrieflyShrinkColliderOnThrow; // If this is used on its own, the player might get punted
	[Export] public bool RequestAuthorityOnInteraction = false; // This should always be true on interactables that can be picked up!
	[Export] public bool EnsureInteractionOnlyOnce = false;
	[Export] public bool CheckForObstructions = false;
	
	
	[Export] public bool ShowOutline = true;
	[Export] public MeshInstance3D[] OutlineOverrideMeshes; // This overrides all meshes found in the container with these
	[Export] public float OutlineThickness = 0.02f;
	
	[Export] public bool SnapToGroundOnDrop = false;
	/// <summary>
	/// Bitmask used by the downward ray in SnapToGround, so only those layers count as ground.
	/// </summary>
	[Export] public uint SnapGroundCollisionMask = 5;
	/// <summary>
	/// Height above the ray hit point where a snapped item is placed.
	/// </summary>
	[Export] public float SnapToGroundOffset = 0.2f;

	[Export] public bool IsPersistentObject = false;
	[Export] public bool IsHeavyObject = false;
	[Export] public float ThrowPowerMultiplier = 1;
	[Export] public bool UsableWhenDead;
	[Export] public float IgnoreCollisionOnThrowDuration = 0.5f;

	[ExportGroup("Button Prompts")] 
	[Export] public bool HoldingPromptThrow = false; // Shows the "Throw" prompt while holding something
	[Export] public bool HoldingPromptUse = false; // Shows the "Use" prompt while holding something
	[Export] public ButtonPromptOptions[] HoldingButtonPrompts = {}; // Shows a prompt while holding something
	[Export] public ButtonPromptOptions LookAtButtonPrompt; // Shows a prompt while looking at something

	[ExportGroup("Audio")]
	[Export] public AudioClip InteractSound;
	[Export] public float InteractSoundUnitSize = 1;
	[Export] public AudioClip PrimaryActionSound;
	[Export] public float PrimaryActionSoundUnitSize = 1;
	[Export] public AudioClip PickupSound;
	[Export] public float PickupSoundUnitSize = 1;
	[Export] public AudioClip DropSound;
	[Export] public float DropSoundUnitSize = 1;

	/// <summary>
	/// Set by TriggerInteraction and never reset in this component.
	/// </summary>
	public bool HasTriggeredInteraction = false;

	public InteractableHolderComponent CurrentInteractableHolder => _currentInteractableHolder.Value;
	
	public Action<InteractionComponent, InteractableComponent> OnLocalInteraction;
	public Action<InteractionComponent, InteractableComponent> OnInteraction;
	/// <summary>
	/// A null condition counts as allowed in CanInteractWith; the same holds for
	/// IsVisibleAsInteractionCondition in IsVisibleAsInteraction.
	/// </summary>
	public Func<InteractionComponent, InteractableComponent, bool> CanInteractCondition;
	public Func<InteractionComponent, InteractableComponent, bool> IsVisibleAsInteractionCondition;
	public Func<InteractionComponent, InteractableComponent, string> GetDetailInteractableText;
	
	public Action<InteractableComponent, InteractableHolderComponent> OnPickedUp;
	public Action<InteractableComponent, InteractableHolderComponent, bool> OnDropped;

	public Color OutlineColor = Colors.Yellow;
	
	public Func<InteractionComponent, InteractableComponent, bool> CanTriggerPrimaryAction;
	public Action<InteractionComponent, InteractableComponent> OnPrimaryAction;
	
	public Action<InteractableComponent, InteractableHolderComponent> OnDisabled;
	public Action<InteractableComponent, InteractableHolderComponent> OnEnabled;

	public Action<InteractableComponent, InteractableHolderComponent> OnCurrentInteractablHolderChanged;
	
	public Action<InteractionComponent, InteractableComponent> OnRotation;

	private List<MeshInstance3D> _outlineMeshes = new();
	
	private bool _isHighlighted;
	/// <summary>
	/// The replicated variable only reports the new holder, so the change callback keeps the old
	/// one here in order to drop the item from it.
	/// </summary>
	private InteractableHolderComponent _previousInteractableHolder;
	private NetworkVarNode<InteractableHolderComponent> _currentInteractableHolder = new();
	/// <summary>
	/// Replicated alongside the holder so every receiver can tell a throw (power &gt; 0) from a
	/// plain drop.
	/// </summary>
	private NetworkVarFloat _throwPower = new();

	/// <summary>
	/// Captured in OnReady and restored by SetCollisionEnabled(true).
	/// </summary>
	private uint _initialCollisionLayer;
	private uint _initialCollisionMask;
	private float _initialGravity;

	/// <summary>
	/// Meshes in this group are skipped when the outline is applied or cleared.
	/// </summary>
	public readonly StringName IgnoreHighlightNodeGroup = new("ignore_highlight");

	public override void _Notification(int what) => this.ProcessNotification(what);

	/// <summary>
	/// Uses the localized name when one is set up, otherwise the plain exported name.
	/// </summary>
	public string GetInteractableName()
	{
		if (LocalizedInteractableName.IsValid())
		{
			return LocalizedInteractableName.GetLocalizedValue();
		}
		return InteractableName;
	}

	public bool IsHighlighted
	{
		get => _isHighlighted;
		// The outline is only reapplied when the value actually changes, so repeated sets each
		// frame cost nothing.
		set
		{
			if (_isHighlighted != value)
			{
				_isHighlighted = value;
				UpdateHighlight();
			}
		}
	}

	/// <summary>
	/// With needsToBeVisible false, any valid holder counts. With true, the holder must also have
	/// this item as its currently held one, because a holder can carry an item without it being the
	/// active one.
	/// </summary>
	public bool GetIsCurrentlyBeeingHeld(bool needsToBeVisible = true)
	{
		if (CurrentInteractableHolder.IsValid())
		{
			if (!needsToBeVisible)
			{
				return true;
			}

			return CurrentInteractableHolder.CurrentlyHeldInteractable == this;
		}

		return false;
	}

	/// <summary>
	/// Disabling zeroes layer and mask, freezes a rigid body and clears its velocities, so the item
	/// does not resume old momentum later. Enabling restores the values saved in OnReady.
	/// </summary>
	public void SetCollisionEnabled(bool enabled)
	{
		if (Entity is PhysicsBody3D body)
		{
			body.CollisionLayer = enabled ? _initialCollisionLayer : 0;
			body.CollisionMask = enabled ? _initialCollisionMask : 0;
		}

		if (Entity is RigidBody3D rigidBody)
		{
			rigidBody.GravityScale = enabled ? _initialGravity : 0;
			rigidBody.Freeze = !enabled;
			if (!enabled)
			{
				rigidBody.LinearVelocity = Vector3.Zero;
				rigidBody.AngularVelocity = Vector3.Zero;
			}
		}
	}

	public void OnReady()
	{
		if (Entity is PhysicsBody3D body)
		{
			_initialCollisionLayer = body.CollisionLayer;
			_initialCollisionMask = body.CollisionMask;
		}
		
		if (Entity is RigidBody3D rigidBody)
		{
			_initialGravity = rigidBody.GravityScale;
		}
		
		// Both variables must be registered before the change handler below can receive updates.
		Entity.NetworkComponent.RegisterVar(_throwPower);
		Entity.NetworkComponent.RegisterVar(_currentInteractableHolder);
		// The old holder drops the item first and only then does the new holder pick it up, so a
		// direct handoff between two holders passes through a drop. wasThrown is read from
		// _throwPower, which SetCurrentInteractableHolder writes before the holder.
		_currentInteractableHolder.OnValueChanged += (component) =>
		{
			if (_previousInteractableHolder.IsValid())
			{
				_previousInteractableHolder.InternalDropInteractable(this);
				TriggerOnDropped(_previousInteractableHolder, _throwPower > 0);
			}
			_previousInteractableHolder = component;
			if (component.IsValid())
			{
				component.InternalPickupInteractable(this);
				TriggerOnPickedUp(component);
			}
			OnCurrentInteractablHolderChanged?.Invoke(this, component);
		};

		// The material is only loaded when outlines are on; UpdateHighlight returns early
		// otherwise, so it never uses the unloaded material.
		if (ShowOutline)
		{
			outlineMaterial = GD.Load<StandardMaterial3D>("res://materials/interactable_outline_overlay.tres");
		}

		// Authority is granted when nobody holds the item. When a holder exists and its side has
		// authority, that holder releases the item locally before authority is granted.
		Entity.NetworkComponent.OnAuthorityRequested += (index) =>
		{
			if (!CurrentInteractableHolder.IsValid())
			{
				return true;
			}
			
			if (GetIsCurrentlyBeeingHeld(false))
			{
				if (CurrentInteractableHolder.Entity.NetworkComponent.HasAuthority())
				{
					CurrentInteractableHolder.InternalDropInteractable(this);
				}

				return true;
			}

			return false;
		};
	}
	
	/// <summary>
	/// Calls without authority are ignored. The network reference is pointed at the holder's
	/// network component, or cleared, before the value is assigned. A null holder with throwPower
	/// above zero therefore reaches every receiver as a throw.
	/// </summary>
	public void SetCurrentInteractableHolder(InteractableHolderComponent holder, float throwPower = 0)
	{
		if (Entity.NetworkComponent.HasAuthority())
		{
			_throwPower.Value = throwPower;
			if (holder.IsValid())
			{
				_currentInteractableHolder.ReferenceNetworkComponent = holder.Entity.NetworkComponent;
			}
			else
			{
				_currentInteractableHolder.ReferenceNetworkComponent = null;
			}
			_currentInteractableHolder.Value = holder;
		}
	}

	/// <summary>
	/// Both IsInteractable and the optional condition must pass. If IsInteractable is false, the
	/// condition is never invoked.
	/// </summary>
	public bool IsVisibleAsInteraction(InteractionComponent interactionComponent)
	{
		if (IsInteractable)
		{
			if (IsVisibleAsInteractionCondition == null ||
			    IsVisibleAsInteractionCondition.Invoke(interactionComponent, this))
			{
				return true;
			}
		}

		return false;
	}

	public bool CanInteractWith(InteractionComponent interactionComponent)
	{
		if (IsInteractable)
		{
			if (CanInteractCondition == null || CanInteractCondition.Invoke(interactionComponent, this))
			{
				return true;
			}
		}

		return false;
	}

	public void TriggerLocalInteraction(InteractionComponent interactionComponent)
	{
		OnLocalInteraction?.Invoke(interactionComponent, this);
	}

	/// <summary>
	/// Sets the one-shot flag, plays the interact sound at the entity position, then notifies
	/// listeners.
	/// </summary>
	public void TriggerInteraction(InteractionComponent interactionComponent)
	{
		HasTriggeredInteraction = true;
		
		InteractSound.Play(this.GetEntity<Node3D>().GlobalPosition);
		OnInteraction?.Invoke(interactionComponent, this);
	}

	/// <summary>
	/// The sound only plays where the holder's entity has authority; the generic pickup clip is the
	/// fallback when no clip is assigned. The event fires regardless.
	/// </summary>
	public void TriggerOnPickedUp(InteractableHolderComponent interactableHolderComponent)
	{
		if (interactableHolderComponent.Entity.NetworkComponent.HasAuthority())
		{
			if (PickupSound.IsValid())
			{
				PickupSound.Play(this.GetEntity<Node3D>().GlobalPosition);
			}
			else
			{
				CollisionSoundManager.Instance.GenericPickupSound.Play(this.GetEntity<Node3D>().GlobalPosition);
			}
		}
		OnPickedUp?.Invoke(this, interactableHolderComponent);
	}

	/// <summary>
	/// Sound follows the same authority rule as pickup. Snapping to the ground is skipped for
	/// throws, so a thrown item keeps its trajectory.
	/// </summary>
	public void TriggerOnDropped(InteractableHolderComponent interactableHolderComponent, bool wasThrown)
	{
		if (interactableHolderComponent.Entity.NetworkComponent.HasAuthority())
		{
			if (DropSound.IsValid())
			{
				DropSound.Play(this.GetEntity<Node3D>().GlobalPosition);
			}
			else
			{
				CollisionSoundManager.Instance.GenericDropSound.Play(this.GetEntity<Node3D>().GlobalPosition);
			}
		}

		if (SnapToGroundOnDrop && !wasThrown)
		{
			SnapToGround();
		}
		
		OnDropped?.Invoke(this, interactableHolderComponent, wasThrown);
	}

	public void TriggerRotation(InteractionComponent interactionComponent)
	{
		OnRotation?.Invoke(interactionComponent, this);
	}

	private StandardMaterial3D outlineMaterial;

	/// <summary>
	/// When override meshes are set, they replace the recursive search under the parent entirely.
	/// </summary>
	private void UpdateHighlight()
	{
		if (!ShowOutline) return;

		if (IsHighlighted)
		{
			if (OutlineOverrideMeshes != null && OutlineOverrideMeshes.Length > 0)
			{
				foreach (var outlineMesh in OutlineOverrideMeshes)
				{
					// Thickness is divided by the mesh's global scale length so the outline looks
					// the same size on scaled meshes. For a uniform scale of 2, the length is
					// about 3.46, giving about 0.0058 with the default 0.02.
					outlineMaterial.StencilOutlineThickness = OutlineThickness / outlineMesh.GetGlobalBasis().Scale.Length();
					outlineMesh.MaterialOverlay = outlineMaterial;
				}

				return;
			}

			Helper.IterateChildrenRecursively<MeshInstance3D>(
				GetParent(),
				(node) =>
				{
					// The first callback returns false for physics bodies and for non-mesh nodes
					// parented to a mesh; the second applies the overlay.
					if (node is PhysicsBody3D)
					{
						return false;
					}

					if (node.GetParent() is MeshInstance3D && node is not MeshInstance3D)
					{
						return false;
					}

					return true;
				},
				(node) =>
				{
					if (node.IsInGroup(IgnoreHighlightNodeGroup))
						return;

					outlineMaterial.StencilOutlineThickness = OutlineThickness / node.GetGlobalBasis().Scale.Length();
					node.MaterialOverlay = outlineMaterial;
				});
		}
		else
		{
			// Clearing mirrors the highlight path and sets each overlay back to null on the same
			// set of meshes.
			if (OutlineOverrideMeshes != null && OutlineOverrideMeshes.Length > 0)
			{
				foreach (var outlineMesh in OutlineOverrideMeshes)
				{
					outlineMesh.MaterialOverlay = null;
				}

				return;
			}

			Helper.IterateChildrenRecursively<MeshInstance3D>(
				GetParent(),
				(node) =>
				{
					if (node is PhysicsBody3D)
					{
						return false;
					}

					if (node.GetParent() is MeshInstance3D && node is not MeshInstance3D)
					{
						return false;
					}

					return true;
				},
				(node) =>
				{
					if (node.IsInGroup(IgnoreHighlightNodeGroup))
						return;

					node.MaterialOverlay = null;
				});
		}
	}
	/// <summary>
	/// Casts a ray 10 units straight down from the entity. On a hit at y = 1 with the default
	/// offset, the entity moves to y = 1.2. With no hit, the entity stays where it is.
	/// </summary>
	private void SnapToGround()
	{
		var spaceState = GetWorld3D().DirectSpaceState;
		var query = new PhysicsRayQueryParameters3D()
		{
			From = this.GetEntity<Node3D>().GlobalPosition,
			To = this.GetEntity<Node3D>().GlobalPosition + Vector3.Down * 10,
			CollisionMask = SnapGroundCollisionMask
		};
		var intersection = spaceState.IntersectRay(query);
		if (intersection.Count > 0)
		{
			var pos = (Vector3)intersection["position"];
			this.GetEntity<Node3D>().GlobalPosition = pos + Vector3.Up * SnapToGroundOffset;
		}
	}

	/// <summary>
	/// Plays the primary action sound without checking authority, then raises the event.
	/// </summary>
	public void TriggerPrimaryAction(InteractionComponent interactionComponent)
	{
		PrimaryActionSound.Play(this.GetEntity<Node3D>().GlobalPosition);
		OnPrimaryAction?.Invoke(interactionComponent, this);
	}

	/// <summary>
	/// Only forwards to the enabled event; TriggerOnDisabled below does the same for the disabled
	/// event.
	/// </summary>
	public void TriggerOnEnabled(InteractableHolderComponent interactableHolder)
	{
		OnEnabled?.Invoke(this, interactableHolder);
	}

	public void TriggerOnDisabled(InteractableHolderComponent interactableHolder)
	{
		OnDisabled?.Invoke(this, interactableHolder);
	}
}
