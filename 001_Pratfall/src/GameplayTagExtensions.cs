/// <summary>
/// Wrappers that route tag operations from an entity through its GameplayTagComponent to that
/// component's GameplayTagContainer. The container and component overloads first check IsValid,
/// meaning Godot instance validity, so adding or removing on a null or freed object does nothing
/// and queries return false. A component whose Tags is unassigned falls through to the container
/// check the same way. The entity overloads only check that the entity itself is non-null.
/// HasGameplayTag also requires a non-null component before asking.
/// </summary>
public static class GameplayTagExtensions
{
    public static void AddGameplayTag(this IEntity entity, GameplayTag tag)
    {
        if (entity != null)
        {
            entity.GameplayTagComponent.AddTag(tag);
        }
    }

    public static void RemoveGameplayTag(this IEntity entity, GameplayTag tag)
    {
        if (entity != null)
        {
            entity.GameplayTagComponent.RemoveTag(tag);
        }
    }

    public static bool HasGameplayTag(this IEntity entity, GameplayTag tag)
    {
        return entity is { GameplayTagComponent: not null } && entity.GameplayTagComponent.HasTag(tag);
    }

    public static void AddTag(this GameplayTagContainer container, GameplayTag tag)
    {
        if (!container.IsValid())
        {
            return;
        }

        container.InternalAddTag(tag);
    }

    public static void RemoveTag(this GameplayTagContainer container, GameplayTag tag)
    {
        if (!container.IsValid())
        {
            return;
        }

        container.InternalRemoveTag(tag);
    }

    public static bool HasTag(this GameplayTagContainer container, GameplayTag tag)
    {
        return container.IsValid() && container.InternalHasTag(tag);

    }

    public static void AddTag(this GameplayTagComponent component, GameplayTag tag)
    {
        if (component.IsValid())
        {
            component.Tags.AddTag(tag);
        }
    }

    public static void RemoveTag(this GameplayTagComponent component, GameplayTag tag)
    {
        if (component.IsValid())
        {
            component.Tags.RemoveTag(tag);
        }
    }

    public static bool HasTag(this GameplayTagComponent component, GameplayTag tag)
    {
        return component.IsValid() && component.Tags.HasTag(tag);

    }


}
