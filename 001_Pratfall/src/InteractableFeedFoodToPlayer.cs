using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableFeedFoodToPlayer : Node, IComponent
{
    [Export] public InteractableComponent Interactable;
    [Export] public ushort FoodAmount = 10;

    /// <summary>
    /// Feeding the player through the interactable adds food to its health. The interaction runs
    /// only on the feeder's machine and AddFood acts only where the fed player has authority, so the
    /// amount is also sent to the fed player's owner.
    /// </summary>
    public void RegisterInteractableCallbacks()
    {
        Interactable.OnLocalInteraction += (interaction, interactable) =>
        {
            Entity.PlayerHealthComponent.AddFood(FoodAmount);
            Entity.NetworkComponent.SendEvent(Constants.FoodChangeNetworkEventId, new NetworkEvent<ushort>(FoodAmount), NetworkMessageSendOption.Reliable);
        };
    }

    public void OnStart()
    {
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
        RegisterInteractableCallbacks();
    }

    public void OnDestroy()
    {
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.FoodChangeNetworkEventId)
        {
            Entity.PlayerHealthComponent.AddFood(eventData.GetEvent<NetworkEvent<ushort>>().Value);
        }
    }
}
