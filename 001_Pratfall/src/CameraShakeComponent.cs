using System.Runtime.CompilerServices;
using Godot;

[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
[RequireComponent<NetworkComponent>]
public partial class CameraShakeComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public Node3D CameraNode;

    /// <summary>
    /// Multiplies _shakeIntensity to give the offset size in world units before distance falloff,
    /// so with the default 10 a Shake(pos, 1f) next to the origin moves the camera up to 10 units.
    /// </summary>
    [Export] public float ShakeStrength = 10;

    [Export] public float ShakeIntensityDecayByDistance = .01f; // shake intensity lost per unit of distance from the shake origin

    /// <summary>
    /// Uses the same 0.01 threshold as _Process, so IsShaking is true on exactly the frames where
    /// _Process applies an offset.
    /// </summary>
    public bool IsShaking => _shakeIntensity > 0.01f;
    public float ShakeIntensity => _shakeIntensity;
    public Vector3 ShakeOriginPosition => _shakeOriginPosition;

    private Vector3 _shakeOriginPosition = Vector3.Zero;
    private float _shakeIntensity = 0;

    /// <summary>
    /// Local rest position captured once in OnStart; every shake offset is added to it and _Process
    /// restores it when the shake ends.
    /// </summary>
    private Vector3 _cameraOriginalPosition;


    public void OnStart()
    {
        if (CameraNode.IsValid())
        {
            _cameraOriginalPosition = CameraNode.Position;
        }
    }


    public Vector3 GetCurrentCameraPosition()
    {
        // The spectator camera wins whenever it is valid, so after death the reported position
        // follows the spectator view rather than CameraNode.
        if (Entity.PlayerSpectateOnDeathComponent.SpectatorCamera.IsValid())
        {
            return Entity.PlayerSpectateOnDeathComponent.SpectatorCamera.GlobalPosition;
        }
        return CameraNode.GlobalPosition;
    }


    public override void _Process(double delta)
    {
        if (!CameraNode.IsValid())
            return;

        // Nothing in this class lowers _shakeIntensity except StopShake or a new Shake call, so
        // the camera keeps jittering every frame until one of those brings it to 0.01 or below.
        if (_shakeIntensity > 0.01f)
        {
            CameraNode.Position = GetCameraShakePosition(_cameraOriginalPosition);
            return;
        }

        CameraNode.Position = _cameraOriginalPosition;
        // Zeroing here snaps a leftover value at or below 0.01 to exactly 0.
        _shakeIntensity = 0;
    }


    public Vector3 GetCameraShakePosition(Vector3 originalCamPos)
    {
        float distanceBetweenShotAndPlayer = CameraNode.GlobalPosition.DistanceTo(_shakeOriginPosition);
        // Example: intensity 1, strength 10, distance 200, decay 0.01 gives 10 - 2 = 8; at
        // distance 1000 it gives 10 - 10 = 0 and no movement.
        float shakeIntensity = _shakeIntensity * ShakeStrength - distanceBetweenShotAndPlayer *
            ShakeIntensityDecayByDistance;

        //clamp
        shakeIntensity = Mathf.Max(shakeIntensity, 0);

        // Applies the player's screenshake setting last, so a setting of 0 cancels the shake.
        shakeIntensity *= SettingsManager.Current.General.ScreenshakeIntensity;

        // The offset lies only along the line from the camera to the shake origin, scaled by a new
        // random factor in [-1, 1] each call, so the camera jerks back and forth along that axis.
        var result = (_shakeOriginPosition - CameraNode.GlobalPosition).Normalized() *
                shakeIntensity * (float)GD.RandRange(-1d, 1d);

        // The offset is computed from global positions but added to the local rest position passed
        // in.
        return originalCamPos + result;
    }

    public void Shake(Vector3 position, float intensity = 1f)
    {
        _shakeOriginPosition = position;
        // Replaces the previous origin and intensity rather than adding to them, so a newer shake
        // overrides an older one.
        _shakeIntensity = intensity;
    }


    /// <summary>
    /// Stop the shake of the camera
    /// </summary>
    public void StopShake()
    {
        _shakeIntensity = 0;
    }


    #region IComponent
    public IEntity Entity
    {
        // Resolves the entity through EcsHelper, passing the private cache field by reference.
        get => EcsHelper.GetEntityRef(ref __internalEntity, this);
    }

    public T GetEntity<T>() where T : class
    {
        return EcsHelper.CastEntityTo<T>(Entity);
    }

    public ComponentType GetComponentType()
    {
        return ComponentType.CameraShakeComponent;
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
