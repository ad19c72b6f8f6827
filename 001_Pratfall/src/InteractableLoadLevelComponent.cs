/*
 * Turns an interaction on the linked interactable into a gameplay level load.
 */
using Godot;

[GlobalClass]
public partial class InteractableLoadLevelComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent Interactable;

    private IEntity __internalEntity;

    public void OnStart()
    {
        Interactable.OnInteraction += (component, interactableComponent) =>
        {
            // Interaction is switched off before the load is requested, so the same trigger is no
            // longer marked interactable while the level changes.
            Interactable.IsInteractable = false;
            GameController.Instance.LoadGameplayLevel(false);
        };
    }
}
