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
}
