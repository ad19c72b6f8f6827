/*
 * Swaps a rigid body's gravity scale between a configured target and its starting value in
 * response to interactions. OnReady records the body's scale, then binds two activation strategies
 * to the entity and interactable, one setting the target and one restoring the recorded value.
 * OnDestroy cleans both up, and both lifecycle calls arrive through Godot notifications passed to
 * LifecycleHelper.
 */
using System.Runtime.CompilerServices;
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableGravityComponent : Node, IComponent, ILifecycleHandler
{
    [ExportCategory("Mappings")]
    [Export] public InteractableComponent InteractableComponent;
    [Export] public RigidBody3D RigidBody3D;

    [ExportCategory("Settings")]
    [Export] public float TargetGravityScale;
    [Export] public ActivationStrategy ChangeGravityActivation;
    [Export] public ActivationStrategy ResetGravityActivation;
    private float _startGravityScale;

    public void OnReady()
    {
        // Recorded before either strategy can fire, so a reset returns to the scale the body had
        // at ready time rather than to TargetGravityScale.
        _startGravityScale = RigidBody3D.GravityScale;
        // The exported field is overwritten with what Instantiate returns, so OnDestroy cleans up
        // the bound instance.
        ChangeGravityActivation = ChangeGravityActivation.Instantiate(Entity, InteractableComponent,
            (entity, activation) => { RigidBody3D.GravityScale = TargetGravityScale; });
        ResetGravityActivation = ResetGravityActivation.Instantiate(Entity, InteractableComponent,
            (entity, activation) => { RigidBody3D.GravityScale = _startGravityScale; });
    }

    public void OnDestroy()
    {
        ChangeGravityActivation.CleanupIfNotNull();
        ResetGravityActivation.CleanupIfNotNull();
    }

    public override void _Notification(int what) => ProcessNotification(what);
    #region IComponent Implementation

    private IEntity __internalEntity;

    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    public ComponentType GetComponentType() => ComponentType.InteractableGravityComponent;

    public void RegisterComponent() => EcsHelper.RegisterComponent(this);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

    #endregion
}
