/*
 * When the authority player presses the emote action, this picks a random name from
 * EmoteAnimations, sends it as a reliable network event and plays it locally. The event carries a
 * NetworkPath to this component. Each instance in the tree listens for that event ID, resolves the
 * path to the target EmoteComponent and plays the named one-shot animation there.
 */
using Godot;

[RequireComponent<PlayerAnimationComponent>]
[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class EmoteComponent : Node, IComponent {
	[Export] public string[] EmoteAnimations;

	private NetworkEvent<NetworkPath, string> _emoteEvent;
	
	public override void _EnterTree() {
		base._EnterTree();
		// The subscription is added here and removed in _ExitTree, so a node that has left the
		// tree stops handling events.
		Network.EventManager.OnNetworkEventReceived += OnNetworkEventReceived;
	}

	public override void _ExitTree() {
		base._ExitTree();
		Network.EventManager.OnNetworkEventReceived -= OnNetworkEventReceived;
	}
	
	private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData) {
		if (eventId == Constants.EventIdEmote) {
			var emoteEvent = eventData.GetEvent<NetworkEvent<NetworkPath, string>>();
			var emoteComponent = emoteEvent.Value1.GetNode<EmoteComponent>();
			emoteComponent.PlayEmote(emoteEvent.Value2);
		}
	}

	public void PlayEmote(string emote) {
		Entity.PlayerAnimationComponent.PlayEmoteAnimationOneShot(emote);
	}
	
	public override void _Process(double delta) {
		base._Process(delta);
		
		if (Entity.NetworkComponent.HasAuthority() && Input.IsActionJustPressed(InputActions.Emote, false)) {
			// The random uint is widened to long before the modulo, which gives an index in range;
			// for example, Randi 10 with 3 emotes gives index 1. EmoteAnimations must be
			// non-empty.
			var emote = EmoteAnimations[(long)GD.Randi() % EmoteAnimations.Length];
			
			_emoteEvent.Value1 = new NetworkPath(this, Entity.NetworkComponent);
			_emoteEvent.Value2 = emote;
			
			Network.EventManager.SendEvent(Constants.EventIdEmote, _emoteEvent, NetworkMessageSendOption.Reliable, "Constants.EventIdEmote");

			// The sender plays its own emote directly instead of waiting for the event.
			PlayEmote(emote);
		}
	}
}
