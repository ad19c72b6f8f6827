/*
 * Adds this component to the shared NetworkGroupManager on start and removes it on destroy; Id is
 * not assigned here.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class NetworkGroupComponent : Node3D, IComponent, ILifecycleHandler
{
    public int Id;

    private IEntity __internalEntity;

    public void OnStart()
    {
        NetworkGroupManager.Instance.RegisterNetworkGroupComponent(this);
    }

    public void OnDestroy()
    {
        NetworkGroupManager.Instance.UnregisterNetworkGroupComponent(this);
    }
}
