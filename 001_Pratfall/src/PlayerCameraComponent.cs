/*
 * Keeps a player camera's field of view in step with saved settings and picks its far clip
 * distance by whether the world is a hub. The field of view is applied on entering the tree and
 * again on each settings save, and the handler is removed on exit. The non-hub far distance is
 * read from the camera in _Ready, before UpdateCameraFar first runs.
 */
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerCameraComponent : Node, IComponent
{
    [Export] public Camera3D Camera;

    [Export] public float HubCameraFar = 400f;

    /// <summary>
    /// Far distance the camera had at _Ready, restored whenever the world is not a hub.
    /// </summary>
    public float DefaultFar { get; private set; }

    public override void _EnterTree()
    {
        base._EnterTree();

        OnSettingsChanged();

        // Subscribes to a type-level event, so it is removed again in _ExitTree to stop a detached
        // component being called.
        SettingsManager.OnSettingsSaved += OnSettingsChanged;
    }

    public override void _Ready()
    {
        base._Ready();

        if (Camera.IsValid())
        {
            // Captured before UpdateCameraFar so a non-hub world restores the camera's own far
            // value rather than zero.
            DefaultFar = Camera.Far;
        }

        UpdateCameraFar();
    }

    public override void _ExitTree()
    {
        base._ExitTree();
        SettingsManager.OnSettingsSaved -= OnSettingsChanged;
    }

    private void OnSettingsChanged()
    {
        if (Camera.IsValid())
        {
            Camera.Fov = SettingsManager.Current.General.CameraFov;
        }
    }

    /// <summary>
    /// Does nothing until both camera and world entity are valid; with the default export, a hub
    /// world sets far to 400.
    /// </summary>
    public void UpdateCameraFar()
    {
        if (!Camera.IsValid() || !WorldEntity.Instance.IsValid()) return;

        Camera.Far = WorldEntity.Instance.IsHub ? HubCameraFar : DefaultFar;
    }

    #region Boilerplate
    private IEntity __internalEntity;
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    public ComponentType GetComponentType() => ComponentType.PlayerCameraComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent(this);
    #endregion
}
