using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableFeedFoodToPlayer : Node, IComponent
{
    [Export] public InteractableComponent Interactable;
    [Export] public ushort FoodAmount = 10;

    /// <summary>
    /// Feeding the player through the interactable adds food to its health.
    /// </summary>
    public void RegisterInteractableCallbacks()
    {
        Interactable.OnLocalInteraction += (interaction, interactable) =>
        {
            Entity.PlayerHealthComponent.AddFood(FoodAmount);
        };
    }
}
