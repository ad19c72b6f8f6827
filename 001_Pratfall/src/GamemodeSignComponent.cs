/*
 * Shows the current game mode on a 3D sign, with its localized name on a label and an icon chosen
 * by mode type. OnStart subscribes to the manager's mode-change event and, when the manager
 * instance is valid, applies the current mode at once. OnDestroy removes that subscription.
 */
using System.Runtime.CompilerServices;
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class GamemodeSignComponent : Node3D, IComponent, ILifecycleHandler
{
    [Export] public Label3D ModeText;
    [Export] public Sprite3D ModeIcon;
    [Export] public Texture2D StandardIcon;
    [Export] public Texture2D CustomIcon;
    [Export] public Texture2D ChallengeIcon;
    [Export] public Node3D[] Nodes;
    [Export] public CollisionShape3D[] Colliders;

    #region Lifecycle

    public void OnStart()
    {
        // The subscription keeps the sign in step with every later mode change.
        GameModeManager.OnGameModeChanged += OnGameModeChanged;
        
        // Without a valid manager, the sign keeps its scene-set text and icon until the first
        // change event.
        if (GameModeManager.Instance.IsValid())
        {
            OnGameModeChanged((byte)GameModeManager.Instance.GetCurrentModeIndex());
        }
    }

    public void OnDestroy()
    {
        // The event is reached through the type, so it is static, and a leftover handler would
        // keep this node referenced.
        GameModeManager.OnGameModeChanged -= OnGameModeChanged;
    }
    
    private void OnGameModeChanged(byte index)
    {
        var mode = GameModeManager.Instance.GetMode(index);
        // An invalid mode leaves the label and icon unchanged.
        if (!mode.IsValid())
            return;
        
        ModeText.Text = mode.GetLocalizedName();
        // Speedrun uses the challenge icon, Custom uses the custom icon, and any other type uses
        // the standard icon.
        if (mode.ModeType == GameModeType.Speedrun)
        {
            ModeIcon.Texture = ChallengeIcon;
        }
        else if (mode.ModeType == GameModeType.Custom)
        {
            ModeIcon.Texture = CustomIcon;
        }
        else
        {
            ModeIcon.Texture = StandardIcon;
        }
    }
    
    
    #endregion
    
    #region Boilerplate
    
    /// <summary>
    /// Backing field that is passed by reference to EcsHelper.GetEntityRef.
    /// </summary>
    private IEntity __internalEntity = null;
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    public ComponentType GetComponentType() => ComponentType.GamemodeSignComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent(this);
    
    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;
    
    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
    
    public override void _Notification(int what)
    {
        // Every engine notification is forwarded to LifecycleHelper.
        ProcessNotification(what);
    }

    #endregion
}
