/*
 * Sets the exported Node3D's Visible to SetTo when the game is running on the Compatibility
 * renderer, and leaves it alone under any other renderer. Engine notifications are forwarded to
 * LifecycleHelper with this component as both arguments. The reported update type is None, and the
 * owning entity is cached in a backing field that EcsHelper resolves.
 */
using Godot;
using System.Runtime.CompilerServices;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class DisableVisibilityOnCompatibilityRendererComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public Node3D Node;
    /// <summary>
    /// SetTo is written as it is, so this can show the node as well as hide it.
    /// </summary>
    [Export] public bool SetTo;
    
    public void OnStart()
    {
        // The check runs only inside OnStart, and nothing here applies it again later.
        if (GodotHelper.GetRenderer() == GodotRenderer.Compatibility)
        {
            Node.Visible = SetTo;
        }
    }

    public override void _Notification(int what) => ProcessNotification(what);
    
    #region ECS
    private IEntity __internalEntity;
    public IEntity Entity
    {
        // The field is passed by ref, so the helper can write the cached entity into it.
        get => EcsHelper.GetEntityRef(ref __internalEntity, this);
    }

    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    
    public ComponentType GetComponentType() => ComponentType.DisableVisibilityOnCompatibilityRendererComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent<DisableVisibilityOnCompatibilityRendererComponent>(this);
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
    #endregion
}
