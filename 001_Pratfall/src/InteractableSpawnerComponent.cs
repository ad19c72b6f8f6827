/*
 * Whenever the linked interactable is used, spawns a networked instance of the exported scene and
 * puts it straight into the interactor's holder.
 */
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass]
public partial class InteractableSpawnerComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent Interactable;
    [Export] public PackedScene SceneToSpawn;

    public void OnStart()
    {
        Interactable.OnInteraction += (component, interactableComponent) =>
        {
            // Only the peer with network authority over the interacting component spawns and hands
            // over the object.
            if (component.Entity.NetworkComponent.HasAuthority())
            {
                // The spawned scene's root is expected to be a RigidBody3DEntity.
                var spawnedNode = Network.ComponentManager.SpawnNetworkPrefab(SceneToSpawn, null);
                RigidBody3DEntity rigidBody = spawnedNode.RootNode as RigidBody3DEntity;
                component.InteractableHolder.PickupInteractable(rigidBody.InteractableComponent);
            }
        };
    }
}
