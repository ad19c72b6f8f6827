using System;

/// <summary>
/// Shows a member in the editor's inspector of a component.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class ShowInEditorAttribute : Attribute
{
}

/// <summary>
/// Marks a component that needs another component on its entity.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponentAttribute : Attribute
{
    public Type ComponentType { get; }

    public RequireComponentAttribute(Type componentType)
    {
        ComponentType = componentType;
    }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponentAttribute<T> : RequireComponentAttribute where T : IComponent
{
    public RequireComponentAttribute() : base(typeof(T))
    {
    }
}

/// <summary>
/// Marks a class as a component of the entity-component system.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class ComponentAttribute : Attribute
{
}

/// <summary>
/// Names the kind (such as IComponent) a class belongs to.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class MetaAttribute : Attribute
{
    public Type Type { get; }

    public MetaAttribute(Type type)
    {
        Type = type;
    }
}

/// <summary>
/// Marks the method that a lifecycle handler runs on start.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class LifecycleStartAttribute : Attribute
{
}

/// <summary>
/// Marks the method that a lifecycle handler runs on every physics update.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class LifecyclePhysicsUpdateAttribute : Attribute
{
}

/// <summary>
/// Marks a resource that is prepared before the game is built.
/// </summary>
public interface IPreBuildCallback
{
}
