/*
 * Reacts to physical contacts on its entity: a contact at or above a speed threshold plays a hit
 * sound chosen by whether a player was struck, and on the authority side a random roll may trigger
 * an explosion. The explosion plays a sound and places a decal on the struck player or on the
 * active world root. The authority then sends a reliable event so other peers replay the same
 * explosion through the network handler. Afterwards the entity is hidden and its particles are
 * moved to the world root, restarted, and freed by a timed job. OnStart and OnDestroy pair up to
 * subscribe and unsubscribe both handlers.
 */
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableDogPoopComponent : Node, IComponent {

	[Export]
	public InteractableComponent Interactable;

	[Export]
	public AudioClip HitSomethingSound;
	[Export]
	public AudioClip HitPlayerSound;
	[Export]
	public AudioClip ExplodeSound;

	[Export]
	public float VelocityThreshold = 7.0f;
	/// <summary>
	/// Percent chance, compared against a roll from 0 to 100 on each contact fast enough to pass
	/// VelocityThreshold.
	/// </summary>
	[Export]
	public float ExplodeChance = 30.0f;

	[Export]
	public PackedScene PoopDecalScene;
	[Export]
	public GpuParticles3D PoopParticles;
	[Export]
	public float PoopParticlesDuration;

	public void OnStart() {
		Entity.ContactListenerComponent.OnNewContact += OnNewContact;
		Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
	}

	public void OnDestroy() {
		Entity.ContactListenerComponent.OnNewContact -= OnNewContact;
		Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
	}

	private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData) {
		if (eventId == Constants.EventIdExplodePoop) {
			var data = eventData.GetEvent<NetworkEvent<NetworkId, Vector3, Vector3>>();
			var playerNetworkComp = Network.ComponentManager.GetNetworkComponent(data.Value1);
			// If the player id no longer resolves, the explosion is replayed with no body, so the
			// decal goes on the world root instead.
			if (playerNetworkComp.IsValid()) {
				Explode(new PhysicsContact() {
					Position = data.Value2,
					Body = playerNetworkComp.GetEntity<Player>(),
					Velocity = data.Value3
				});
			} else {
				Explode(new PhysicsContact() {
					Position = data.Value2,
					Body = null,
					Velocity = data.Value3
				});
			}
		}
	}

	private void OnNewContact(PhysicsContact obj) {
		if (obj.Velocity.Length() >= VelocityThreshold) {
			if (obj.Body is Player) {
				HitPlayerSound.Play(obj.Position);
			} else {
				HitSomethingSound.Play(obj.Position);
			}
			
			if (GD.RandRange(0, 100) < ExplodeChance && Entity.NetworkComponent.HasAuthority()) {
				Explode(obj);
			}
		}
	}

	private void Explode(PhysicsContact obj) {
		if (!LevelManager.GetActiveWorldRoot(out Node3D worldRoot)) {
			return;
		}
		ExplodeSound.Play(obj.Position);
		
		if (obj.Body is Player player) {
			Node3D decal = PoopDecalScene.Instantiate<Node3D>();
			player.AddChild(decal);
			decal.GlobalPosition = obj.Position;
			decal.LookAtSafe(obj.Position + obj.Velocity.Normalized(), Vector3.Up);
			// Only the authority sends, so peers replaying the event do not send it again;
			// velocity is normalized because only its direction orients the decal.
			if (Entity.NetworkComponent.HasAuthority()) {
				Entity.NetworkComponent.SendEvent(
					Constants.EventIdExplodePoop,
					new NetworkEvent<NetworkId, Vector3, Vector3>(player.NetworkComponent.NetworkId, obj.Position, obj.Velocity.Normalized()),
					NetworkMessageSendOption.Reliable, "Constants.EventIdExplodePoop"
				);
			}
		} else {
			Node3D decal = PoopDecalScene.Instantiate<Node3D>();
			worldRoot.AddChild(decal);
			decal.GlobalPosition = obj.Position;
			decal.LookAtSafe(obj.Position + obj.Velocity.Normalized(), Vector3.Up);
			if (Entity.NetworkComponent.HasAuthority()) {
				Entity.NetworkComponent.SendEvent(
					Constants.EventIdExplodePoop,
					new NetworkEvent<NetworkId, Vector3, Vector3>(NetworkId.Invalid, obj.Position, obj.Velocity.Normalized()),
					NetworkMessageSendOption.Reliable, "Constants.EventIdExplodePoop"
				);
			}
		}

		var poopEntity = this.GetEntity<Node3D>();

		// Hide and ensure deletion at the end of the particles
		poopEntity.Visible = false;
		// Moved out of the entity so the particles keep playing after it is hidden and freed.
		PoopParticles.Reparent(worldRoot);
		PoopParticles.Restart();
		WaitJob.Create((j) => {
			if (PoopParticles.IsValid()) {
				PoopParticles.QueueFree();
			}

			// Non-authority peers only hide the entity; freeing it is left to the authority.
			if (poopEntity.IsValid() && Entity.NetworkComponent.HasAuthority()) {
				poopEntity.QueueFree();
			}
		}, PoopParticlesDuration);
	}

}
