/*
 * A Godot node component that marks its entity as treasure and stores an editor-set gold amount,
 * 2000 by default. It registers with the entity system through EcsHelper, forwards Godot
 * notifications to LifecycleHelper, and reports no per-frame update.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
[ScriptPath("res://src/TreasureComponent.cs")]
public partial class TreasureComponent : Node, IComponent, ILifecycleHandler {

    #region Properties

    /// <summary>
    /// Backing field for Entity, passed by ref so EcsHelper.GetEntityRef can store the entity it
    /// resolves.
    /// </summary>
    private IEntity __internalEntity;

    #endregion

    #region Exports

    [Export] public int GoldValue = 2000;

    #endregion

    #region Public Methods

    public IEntity Entity { get => EcsHelper.GetEntityRef(ref __internalEntity, this); }
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    public ComponentType GetComponentType() => ComponentType.TreasureComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent(this);

    #endregion

    #region Lifecycle

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

    #endregion

    #region Godot

    /// <summary>
    /// All Godot notifications go through ProcessNotification, so lifecycle handling lives in
    /// LifecycleHelper.
    /// </summary>
    public override void _Notification(int what) { ProcessNotification(what); }

    #endregion

}
