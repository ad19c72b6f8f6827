/*
 * Opens the game customizer UI whenever the linked interactable reports a local interaction; the
 * handler is attached in OnStart.
 */
using Godot;

[GlobalClass]
public partial class InteractableShowGameCustomizerComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent Interactable;

    public void OnStart()
    {
        Interactable.OnLocalInteraction += (component, interactableComponent) => GameCustomizerUIController.Instance.Show();
    }
}
