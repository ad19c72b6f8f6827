using Godot;

public static class EcsExtensions
{
    /// <summary>
    /// An entity is valid while it exists and, when it is a node, while the engine still holds it.
    /// </summary>
    public static bool IsEntityValid(this IEntity entity)
    {
        if (entity is null)
        {
            return false;
        }

        return entity is not GodotObject godotObject || godotObject.IsValid();
    }
    /// <summary>
    /// A component is valid while it exists and, when it is a node, while the engine still holds it.
    /// </summary>
    public static bool IsComponentValid(this IComponent component)
    {
        if (component is null)
        {
            return false;
        }

        return component is not GodotObject godotObject || godotObject.IsValid();
    }

    public static IEntity GetEntityRef(this Node node, ref IEntity entity)
    {
        return EcsHelper.GetEntityRef(ref entity, node);
    }

    public static T CastEntityTo<T>(this IEntity entity) where T : class
    {
        return EcsHelper.CastEntityTo<T>(entity);
    }
}
