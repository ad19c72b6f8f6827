/*
 * Plays player emotes and relays them over the network as event 101 carrying the emote as an int.
 * The authority cancels any pending auto-stop, clears held items, schedules a return to None
 * unless the emote is Sit or Dance, and sends the event. Received events call PlayEmote, and every
 * call plays the animation locally.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerEmoteComponent : Node, IComponent
{
    private const ushort EventIdEmote = 101;

    [Export] public float EmoteTypeNoDuration = 1;

    private JobHandle _emoteJobHandle;

    public void OnReady()
    {
        // Unsubscribed in OnDestroy so a destroyed component stops receiving events.
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
    }

    public void OnDestroy()
    {
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == EventIdEmote)
        {
            var emoteEvent = eventData.GetEvent<NetworkEvent<int>>();
            PlayEmote((AnimationStateEmoteType)emoteEvent.Value);   
        }
    }
    
    public void PlayEmote(AnimationStateEmoteType type)
    {
	    if (Entity.NetworkComponent.HasAuthority())
	    {
		    // Cancelling first stops an earlier emote's timer from ending this new one.
		    Job.Cancel(ref _emoteJobHandle);
		    if (type != AnimationStateEmoteType.None)
		    {
			    Entity.InventoryComponent.SetCurrentSelectedSlot(-1, true); 
			    Entity.PlayerHandSlotComponent.SetCurrentSlot(Entity.PlayerHandSlotComponent.EmptySlot);
			    var autoRelease = true;
			    if (type == AnimationStateEmoteType.Sit || type == AnimationStateEmoteType.Dance)
			    {
				    autoRelease = false;
			    }

			    if (autoRelease)
			    {
				    var emoteDuration = 3f;

				    // Custom duration for 'No' emote type
				    if (type == AnimationStateEmoteType.No) 
				    {
					    emoteDuration = EmoteTypeNoDuration;
				    }

				    // When the delay ends, PlayEmote(None) runs, which sends None and stops the
				    // animation; the No emote uses EmoteTypeNoDuration, others 3 seconds.
				    _emoteJobHandle = WaitJob.Create((j) => { PlayEmote(AnimationStateEmoteType.None); }, emoteDuration, null);
			    }
		    }
		    // None is sent too, so stopping an emote also reaches other peers.
		    Entity.NetworkComponent.SendEvent<NetworkEvent<int>>(EventIdEmote, new NetworkEvent<int>((int)type), NetworkMessageSendOption.Reliable, "Constants.EventIdEmote");    
	    }
	    
	    Entity.PlayerAnimationComponent.PlayEmote(type);
    }
}
