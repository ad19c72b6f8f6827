/*
 * Makes an interactable item a consumable that heals whoever uses it. On the primary action, the
 * authority calls ApplyHealthPotion with the acting player, while other peers only raise the ate
 * events locally. ApplyHealthPotion notifies subscribers, heals through the hit points component,
 * measures the real change in total health, publishes ate and heal stat events, and frees the
 * potion entity where it holds authority.
 */
using System;
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
[RequireComponent<NetworkComponent>]
public partial class InteractableHealthPotionComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent Interactable;

    [Export] public ushort HealthValue = 50;

    [Export] public GameplayTag AteTag;

    public Action<IEntity> OnApplyHealthPotion;

    public void OnStart()
    {
        Interactable.OnPrimaryAction += (component, _) =>
        {
            if (Entity.NetworkComponent.HasAuthority())
            {
                ApplyHealthPotion(component.GetEntity<Player>());
            }
            else
            {
                if (AteTag.IsValid())
                {
                    // Non-authority peers send the same ate events here, even though
                    // ApplyHealthPotion does not run on them.
                    GameEventBus.Instance.SendEvent(AteTag, new GameEvent<IEntity>(component.Entity));
                }
                GameEventBus.Instance.SendEvent(
                    GameplayTags.Stats_Gameplay_Ate,
                    new GameEvent<IEntity, IEntity>(component.Entity, Entity));
            }
        };
    }

    public void ApplyHealthPotion(IEntity entity)
    {
        OnApplyHealthPotion?.Invoke(entity);
        
        var oldTotalHealth = entity.PlayerHealthComponent.CurrentTotalHealth;
        
        entity.HitPointsComponent.Heal(HealthValue);

        // Measured as a before-and-after difference, so the heal event reports what Heal actually
        // added rather than HealthValue.
        var healthChange = entity.PlayerHealthComponent.CurrentTotalHealth - oldTotalHealth;
        
        if (AteTag.IsValid())
        {
            GameEventBus.Instance.SendEvent(AteTag, new GameEvent<IEntity>(entity));
        }
        GameEventBus.Instance.SendEvent(
            GameplayTags.Stats_Gameplay_Ate,
            new GameEvent<IEntity, IEntity>(entity, Entity));
        GameEventBus.Instance.SendEvent(
            GameplayTags.Stats_Gameplay_Heal,
            new GameEvent<IEntity, float>(entity, healthChange));

        var interactableHolder = this.GetEntity<RigidBody3DEntity>();
        
        // Only the peer with authority over the potion frees it.
        if (interactableHolder.NetworkComponent.HasAuthority())
        {
            interactableHolder.QueueFree();
        }
    }
}
