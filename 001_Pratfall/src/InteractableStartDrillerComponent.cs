/*
 * Each interaction with the linked interactable starts drilling on this entity's driller
 * component; the handler is attached in OnStart.
 */
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass]
public partial class InteractableStartDrillerComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent Interactable;

    public void OnStart()
    {
        Interactable.OnInteraction += (interaction, interactable) => { Entity.InteractableDrillerComponent.StartDrilling(); };
    }
}
