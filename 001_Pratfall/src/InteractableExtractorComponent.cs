using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableExtractorComponent : Node3D, IComponent
{
    [Export] public InteractableComponent Interactable;
    [Export] public float Range = 2f;

    public void OnStart()
    {
        // The primary action runs on every peer. Only the extractor's authority, the peer of the
        // player holding it, extracts, so each use spawns the networked results once.
        Interactable.OnPrimaryAction += (component, interactableComponent) =>
        {
            if (Entity.NetworkComponent.HasAuthority())
            {
                Extract();
            }
        };
    }

    /// <summary>
    /// Acts on the entity the holder aims at within Range. An entity with an ExtractableComponent
    /// gives Amount of its Scene, placed half a unit out from the hit point like the chunks broken
    /// out of terrain, each with MaterialOverride as its material when one is set.
    /// </summary>
    private void Extract()
    {
        if (!Interactable.CurrentInteractableHolder.IsValid())
        {
            return;
        }

        var holder = Interactable.CurrentInteractableHolder.HoldTransform;
        if (!PhysicsHelper.RaycastGround(GetWorld3D().DirectSpaceState, holder.GlobalPosition, holder.GlobalPosition + holder.GlobalBasis.Z * Range,
                out var hitPoint, out var hitNormal, out var collider))
        {
            return;
        }

        if (collider is not IEntity target || !target.ExtractableComponent.IsValid())
        {
            return;
        }

        var extractable = target.ExtractableComponent;
        for (int i = 0; i < extractable.Amount; i++)
        {
            var spawnResult = Network.ComponentManager.SpawnNetworkPrefab(extractable.Scene);
            var node = spawnResult.RootNode as Node3D;
            var entity = spawnResult.RootNode as IEntity;

            node.GlobalPosition = hitPoint + hitNormal * 0.5f;

            if (extractable.MaterialOverride.IsValid() && entity.GenerateBlobOnContactComponent.IsValid())
            {
                entity.GenerateBlobOnContactComponent.MaterialId.Value = extractable.MaterialOverride.MaterialId;
            }
        }
    }
}
