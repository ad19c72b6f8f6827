/*
 * Turns on selected player buffs when the entity's health-potion event fires. The buff component
 * requires a NetworkComponent. OnStart subscribes to the event, and _Notification passes engine
 * notifications to the lifecycle helper. On each event, the receiving entity's buff components
 * whose type is in Buffs are enabled for Duration seconds.
 */
using Godot;
using Godot.Collections;

[RequireComponent<NetworkComponent>]
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableActivatePlayerBuffComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public int Duration = 60;
    [Export] public Array<PlayerBuffType> Buffs;

    public void OnStart()
    {
        // A lambda is subscribed here, and the shown code never removes it.
        Entity.InteractableHealthPotionComponent.OnApplyHealthPotion += (entity) =>
        {
            // Only the peer that holds authority over the entity that drank the potion enables
            // buffs, so the work is not repeated on other peers.
            if (entity.NetworkComponent.HasAuthority())
            {
                Helper.IterateChildrenRecursively<PlayerBuffComponentBase>(entity as Node3D, node => false,
                    cmp =>
                    {
                        // Each buff component found under the entity is checked against the
                        // exported list, so buff types not in Buffs stay unchanged.
                        if (Buffs.Contains(cmp.BuffType))
                        {
                            cmp.EnableForSeconds(Duration);
                        }
                    });
            }
        };
    }

    #region Methods

    /// <summary>
    /// Passes every engine notification through ProcessNotification to LifecycleHelper.
    /// </summary>
    public override void _Notification(int what) => this.ProcessNotification(what);

    #endregion

    #region Interface methods

    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);

    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    public ComponentType GetComponentType() => ComponentType.InteractableActivatePlayerBuffComponent;

    public void RegisterComponent() => EcsHelper.RegisterComponent(this);

    private IEntity __internalEntity;

    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

    #endregion
}
