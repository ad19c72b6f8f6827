/*
 * Fires an activation callback for an entity, either immediately or after a delay. Instantiate
 * duplicates the shared resource so each user gets its own copy with its own callback and entity.
 * Setup then stores the entity before the subclass OnSetup hook runs. Subclasses call CallActivate
 * to fire, and Cleanup forwards to OnCleanup.
 */
using Godot;
using System;

[GlobalClass]
public abstract partial class ActivationStrategy : Resource
{
    public Action<IEntity, ActivationStrategy> OnActivate;
    protected IEntity Entity;
    [Export] public float ActivationDelay = -1f;

    public void Setup(IEntity entity, IComponent component)
    {
        Entity = entity;
        OnSetup(component);
    }

    public void Cleanup()
    {
        OnCleanup();
    }

    protected void CallActivate()
    {
        // The default of -1 fires synchronously, while zero or any positive delay schedules the
        // call through WaitJob.
        if (ActivationDelay < 0)
        {
            OnActivate?.Invoke(Entity, this);
        }
        else
        {
            WaitJob.Create(j =>
                {
                    // The entity may be gone once the delay elapses, so the callback is skipped in
                    // that case.
                    if (Entity.IsEntityValid())
                    {
                        OnActivate?.Invoke(Entity, this);
                    }
                }, ActivationDelay);
        }
    }

    protected virtual void OnSetup(IComponent component)
    {
        
    }
    
    protected virtual void OnCleanup()
    {
        
    }
}

public static class ActivationStrategyExtensions
{
    public static ActivationStrategy Instantiate(this ActivationStrategy strategy, IEntity entity, IComponent component, Action<IEntity, ActivationStrategy> onActivate)
    {
        if(strategy is null)
            return null;
        
        ActivationStrategy instance = (ActivationStrategy)strategy.Duplicate(false);
        instance.OnActivate = onActivate;
        
        instance.Setup(entity, component);
        return instance;
    }

    public static void CleanupIfNotNull(this ActivationStrategy strategy)
    {
        if(!GodotExtensions.IsValid(strategy))
            return;
        
        strategy.Cleanup();
    }
}
