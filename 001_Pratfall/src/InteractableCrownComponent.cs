using Godot;
using System.Runtime.CompilerServices;

/// <summary>
/// Crown interactable that hands the crown to the interacting player and removes itself
/// </summary>
[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class InteractableCrownComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent Interactable;

    private IEntity __internalEntity;

    public void OnStart()
    {
        Interactable.OnInteraction += (component, _) =>
        {
            // The interacting player's entity comes from the component that raised the
            // interaction, not from this crown.
            IEntity playerEntity = component.Entity;
            // Only the peer with authority over the player gives it the crown, so the crown is
            // granted once and not by every client.
            if (playerEntity.NetworkComponent.HasAuthority())
            {
                playerEntity.PlayerCrownComponent.TakeCrown();
            }
            // Only the peer with authority over the crown frees it. Other peers keep their copy
            // until the removal reaches them by other means.
            if (Entity.NetworkComponent.HasAuthority())
            {
                this.GetEntity<Node3D>().QueueFree();
            }
        };
    }

    #region Lifecycle Management

    public override void _Notification(int what)
        => this.ProcessNotification(what);
    #endregion

    #region IEntity & IComponent 
    /// <summary>
    /// The entity that holds this object as a component.
    /// </summary>
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class // Convenience interface for base type call
        => Entity.CastEntityTo<T>();

    /// <summary>
    /// Returns the component type an enum that will be used as a key
    /// </summary> 
    public ComponentType GetComponentType()
        => ComponentType.InteractableCrownComponent;

    /// <summary>
    /// Registers the component to be looked up.
    /// </summary>
    public void RegisterComponent()
        => this.RegisterComponent<InteractableCrownComponent>();
    #endregion
    #region ILifecycleHandler & ILifecycleUpdate

    /// <summary>
    /// Returns the update frequency in the lifecycle.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType()
        => LifecycleUpdateType.None;

    /// <inheritdoc /> 
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what)
        => this.ProcessNotification(this, what);
    #endregion
}
