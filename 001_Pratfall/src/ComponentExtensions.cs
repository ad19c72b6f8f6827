namespace Pratfall;

public static class ComponentExtensions
{
    /// <summary>
    /// Registers the component on its own entity; the generated half of every component calls it.
    /// </summary>
    public static void RegisterComponent<T>(this T component) where T : class, IComponent
    {
        EcsHelper.RegisterComponent(component);
    }
}
