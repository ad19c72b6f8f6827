using System.Runtime.CompilerServices;
using Godot;

[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
[RequireComponent<NetworkComponent>]
public partial class CameraShakeReceiverComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public Node3D CameraNode;

    private Vector3 _cameraOriginalPosition;
    private bool _isShaking;

    public override void _Process(double delta)
    {
        // Only the instance with network authority drives its camera; all other instances leave
        // CameraNode untouched.
        if (!Entity.NetworkComponent.HasAuthority())
        {
            return;
        }
        if (!CameraNode.IsValid()) return;

        // Reads the shake state of the local player's component rather than this entity's, so this
        // camera mirrors the local player's shake.
        var cameraShakeComponent = Player.LocalPlayer.CameraShakeComponent;
        // Acts only when the shaking state changes: on start it records the rest position, and on
        // stop it puts the camera back there.
        if (_isShaking != cameraShakeComponent.IsShaking)
        {
            _isShaking = cameraShakeComponent.IsShaking;
            if (_isShaking)
            {
                _cameraOriginalPosition = CameraNode.Position;
            }
            else
            {
                CameraNode.Position = _cameraOriginalPosition;
            }
        }
        if (_isShaking)
        {
            // Intensity and direction come from the other component's own CameraNode distance, not
            // from this CameraNode, and each frame draws a new random offset.
            CameraNode.Position = cameraShakeComponent.GetCameraShakePosition(_cameraOriginalPosition);
        }
    }

    #region IComponent
    public IEntity Entity
    {
        get => EcsHelper.GetEntityRef(ref __internalEntity, this);
    }

    public T GetEntity<T>() where T : class
    {
        return EcsHelper.CastEntityTo<T>(Entity);
    }

    public ComponentType GetComponentType()
    {
        return ComponentType.CameraShakeReceiverComponent;
    }

    public void RegisterComponent()
    {
        EcsHelper.RegisterComponent(this);
    }
    #endregion

    #region ILifecycleHandler
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType()
    {
        return LifecycleUpdateType.None;
    }

    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }

    /// <summary>
    /// Purpose of this is to avoid interface default method implementation lookup at runtime, which has a high impact during network sync.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what)
    {
        LifecycleHelper.ProcessNotification(this, this, what);
    }
    #endregion

    private IEntity __internalEntity;
}
