/*
 * Adds this node to the NodeInstanceRegistry singleton in OnStart and removes it in OnDestroy, so
 * it is listed only while the component is alive. SetEnabled switches a separate LightNode on or
 * off, which lets a caller turn the light on or off without hiding this node or its own children.
 * Notifications go to LifecycleHelper, and the update type is None, so the component gets no
 * per-frame updates.
 */
using Godot;
using System.Runtime.CompilerServices;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class DistanceLightComponent : Node3D, IComponent, ILifecycleHandler
{
    [Export] public Node3D LightNode;
    
    public override void _Notification(int what) => ProcessNotification(what);
    
    public void OnStart()
    {
        // Registration and unregistration are paired, so the registry's entry matches the
        // component's lifetime.
        NodeInstanceRegistry.Instance.RegisterNode(this);
    }

    public void OnDestroy()
    {
        NodeInstanceRegistry.Instance.UnregisterNode(this);
    }
    
    public void SetEnabled(bool enabled)
    {
        // Only LightNode's visibility changes; this component node stays as it is.
        LightNode.Visible = enabled;
    }

    #region ECS
    private IEntity __internalEntity;
    public IEntity Entity
    {
        get => EcsHelper.GetEntityRef(ref __internalEntity, this);
    }

    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    
    public ComponentType GetComponentType() => ComponentType.DistanceLightComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent<DistanceLightComponent>(this);
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
    #endregion
}
