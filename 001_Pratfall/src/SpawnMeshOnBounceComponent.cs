/*
 * Turns a thrown item into a bouncing spawner. A throw sets a networked active flag, and each
 * later contact plays a sound. After a delay, the authority spawns a networked mesh at that
 * contact point, and it frees the entity after the last allowed bounce.
 */
using Godot;
using Godot.Collections;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class SpawnMeshOnBounceComponent : Node, IComponent
{
	[ExportCategory("Mappings")]
	[Export()]
	public InteractableComponent Interactable;
	[Export()]
	public PackedScene MeshScene;
	[Export()]
	public AudioClip BounceSound;

	[ExportCategory("Settings")]
	[Export()]
	public int MaxBounceCount = 5;
	[Export()]
	public float SpawnDelay = 2.0f;

	/// <summary>
	/// This count is kept locally and never reset, so at most MaxBounceCount bounces are handled.
	/// </summary>
	private int _bounceCount = 0;
	private NetworkVarBool _isActive = new NetworkVarBool(false);

	public override void _Notification(int what) => this.ProcessNotification(what);
	public void OnReady()
	{
		Entity.NetworkComponent.RegisterVar(_isActive, NetworkMessageSendOption.Reliable);
		// Any change of the flag makes the item non-interactable.
		_isActive.OnValueChanged += (b) => Interactable.IsInteractable = false;
	}
	public void OnStart()
	{
		Entity.ContactListenerComponent.OnNewContact += OnNewContact;
		Interactable.OnDropped += (component, interactableComponent, wasThrown) =>
		{
			if (wasThrown == true)
			{
				Activate();
			}
		};
	}
	public void Activate()
	{
		// Only the authority writes the flag, so calls on other peers do nothing.
		if (Entity.NetworkComponent.HasAuthority() == true)
		{
			_isActive.Value = true;
		}
	}
	private void OnNewContact(PhysicsContact contact)
	{
		if (_isActive == true)
		{
			_bounceCount++;
			if (_bounceCount <= MaxBounceCount)
			{
				// With MaxBounceCount 5, the fifth contact is the final one, and later contacts
				// are ignored.
				bool isFinalBounce = _bounceCount == MaxBounceCount;
				BounceSound.Play(contact.Position);
				WaitJob.Create((j) =>
				{
					// The delayed job can run after the component is freed or the network manager
					// is gone, so both are checked first.
					if (this.IsValid() && Network.ComponentManager != null)
					{
						if (Entity.NetworkComponent.HasAuthority() == true)
						{
							var spawned = Network.ComponentManager.SpawnNetworkPrefab(MeshScene);
							(spawned.RootNode as Node3D).GlobalPosition = contact.Position;
							if (isFinalBounce == true)
							{
								this.GetEntity<Node3D>().QueueFree();
							}
						}
					}
				}, SpawnDelay);
			}
		}
	}
}
