/*
 * Switches a rigid body's bounce between a configured target and its starting value when
 * interaction activations fire, and plays a sound on fast contacts once that is enabled. OnReady
 * records the starting bounce, gives the body its own physics material, instantiates the three
 * activation strategies with their callbacks and subscribes to new contacts. OnDestroy cleans up
 * the strategies and unsubscribes. The sound flag is only ever set to true here.
 */
using Godot;

[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class InteractableBounceComponent : Node, IComponent
{
	[ExportCategory("Mappings"), Export]
	public InteractableComponent InteractableComponent;
	
	[Export] public RigidBody3D RigidBody3D;
	[Export] public AudioClip BounceSound;

	[Export] public float SoundVelocityThreshold = 1f;
	[ExportCategory("Settings"), Export] public float TargetBounce;
	[Export] public ActivationStrategy ChangeBounceActivation;
	[Export] public ActivationStrategy ResetBounceActivation;
	[Export] public ActivationStrategy EnableBounceSoundActivation;
	
	private float _startBounce;

	private bool _playSoundOnContact;

	public void OnReady()
	{
		if (RigidBody3D.PhysicsMaterialOverride != null)
		{
			_startBounce = RigidBody3D.GetPhysicsMaterialOverride().GetBounce();
			// The material resource is duplicated so that later bounce changes edit this body's
			// copy rather than a resource other users may share.
			RigidBody3D.PhysicsMaterialOverride = RigidBody3D.PhysicsMaterialOverride.Duplicate(false) as PhysicsMaterial;
		}
		else
		{
			// A fresh PhysicsMaterial gives the body something to change bounce on; the reset
			// value of 0 is what the reset activation restores.
			RigidBody3D.PhysicsMaterialOverride = new PhysicsMaterial();
			_startBounce = 0;
		}
		// Each strategy field is replaced by what Instantiate returns, so OnDestroy cleans up
		// those returned instances rather than the exported ones.
		ChangeBounceActivation = ChangeBounceActivation.Instantiate(Entity, InteractableComponent, (entity, activation) =>
		{
			RigidBody3D.GetPhysicsMaterialOverride().SetBounce(TargetBounce);
		});
		ResetBounceActivation = ResetBounceActivation.Instantiate(Entity, InteractableComponent, (entity, activation) =>
		{
			RigidBody3D.GetPhysicsMaterialOverride().SetBounce(_startBounce);
		});
		EnableBounceSoundActivation = EnableBounceSoundActivation.Instantiate(Entity, InteractableComponent, (entity, activation) => {
			_playSoundOnContact = true;
		});
		Entity.ContactListenerComponent.OnNewContact += OnNewContact;
	}

	public void OnDestroy()
	{
		ChangeBounceActivation.CleanupIfNotNull();
		ResetBounceActivation.CleanupIfNotNull();
		EnableBounceSoundActivation.CleanupIfNotNull();
		
		Entity.ContactListenerComponent.OnNewContact -= OnNewContact;
	}

	private void OnNewContact(PhysicsContact obj)
	{
		// With the default threshold of 1, a contact at velocity length 0.5 stays silent and one
		// at 1.0 plays the sound.
		if (_playSoundOnContact && obj.Velocity.Length() >= SoundVelocityThreshold)
		{
			BounceSound.Play(obj.Position, -1);
		}
	}
}
