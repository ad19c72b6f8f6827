/*
 * Manages a row of pickup spots, where each interactable is paired with the visual at the same
 * array index. A local interaction spawns a networked item from ItemScene and hands it to the
 * interactor's holder. Any interaction also disables that spot and hides its visual. With
 * DropOnDeath set, the authority spawns an item at every spot still interactable when the entity
 * dies.
 */
using Godot;

[GlobalClass]
public partial class InteractablePickupItemComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent[] Interactables;
    [Export] public Node3D[] InteractableVisuals;
    [Export] public PackedScene ItemScene;
    [Export] public bool DropOnDeath = true;

    private IEntity __internalEntity;

    public void OnStart()
    {
        for (int i = 0; i < Interactables.Length; ++i)
        {
            // Captured per iteration, so each handler hides its own spot rather than the one at
            // the final i.
            var index = i;
            var component = Interactables[i];
            component.OnLocalInteraction += (component, interactableComponent) =>
            {

                // The spawned root is cast to IEntity to reach its interactable, which the
                // interacting holder then picks up.
                var node = Network.ComponentManager.SpawnNetworkPrefab(ItemScene, null).RootNode as IEntity;
                component.InteractableHolder.PickupInteractable(node.InteractableComponent);
            };
            component.OnInteraction += (component, component1) =>
            {
                Interactables[index].IsInteractable = false;
                InteractableVisuals[index].Visible = false;
            };
        }

        if (DropOnDeath)
        {
            Entity.DeathComponent.OnDeath += () =>
            {
                if (Entity.NetworkComponent.HasAuthority())
                {
                    for (int i = 0; i < Interactables.Length; ++i)
                    {
                        if (Interactables[i].IsInteractable)
                        {
                            var result = Network.ComponentManager.SpawnNetworkPrefab(ItemScene, null);
                            if (result.RootNode is Node3D node3D)
                            {
                                // The position is copied only when finite; otherwise the dropped
                                // item keeps its spawn position.
                                if (InteractableVisuals[i].GlobalPosition.IsFinite())
                                {
                                    node3D.GlobalPosition = InteractableVisuals[i].GlobalPosition;
                                }
                            }
                        }
                    }
                }
            };
        }
    }
}
