/*
 * On a local interaction with the linked interactable, shows the lobby invite overlay, or does
 * nothing when no lobby manager exists.
 */
using Godot;

[GlobalClass]
public partial class InteractableShowInviteOverlayComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent Interactable;

    public void OnStart()
    {
        Interactable.OnLocalInteraction +=
            (component, interactableComponent) => Network.LobbyManager?.ShowInviteOverlay();
    }
}
