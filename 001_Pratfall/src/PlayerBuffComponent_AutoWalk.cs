/*
 * Switches an auto-walk buff on a player on and off. When the base class starts the effect, it
 * sets the movement component's AutoWalk flag, shows the shoes and starts the loop sound; ending
 * the effect reverses all three. Network variables are registered in _Ready, events in OnStart,
 * and they are unregistered in OnDestroy.
 */
using Godot;
using System.Runtime.CompilerServices;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerBuffComponent_AutoWalk : PlayerBuffComponentBase, IComponent, ILifecycleHandler
{
    [Export]
    public Node3D Shoes;
    [Export]
    public AudioStreamPlayer3D AutoWalkLoopSound;

    private IEntity __internalEntity;

    public override void _Ready()
    {
        RegisterNetworkVars(Entity);
    }

    public void OnStart()
    {
        RegisterEvents();
    }


    /// <summary>             
    /// Unregister events on destroy                  
    /// </summary>                   
    public void OnDestroy()
    {
        UnregisterEvents();
    }

    protected override void OnEffectStart()
    {
        // OnEffectEnd clears this flag outright, so a start and an end should stay paired.
        GetEntity<Player>().FirstPersonMovementComponent.AutoWalk = true;
        Shoes.SetVisible(true);
        AutoWalkLoopSound.SetPlaying(true);
    }

    protected override void OnEffectEnd()
    {
        GetEntity<Player>().FirstPersonMovementComponent.AutoWalk = false;
        Shoes.SetVisible(false);
        AutoWalkLoopSound.SetPlaying(false);
    }

    /// <summary>
    /// LifecycleHelper gets this object as both the component and the lifecycle handler.
    /// </summary>
    public override void _Notification(int what) => this.ProcessNotification(what);

    /// <summary>
    /// The private field is passed by reference so EcsHelper can resolve the entity through it.
    /// </summary>
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    public ComponentType GetComponentType() => ComponentType.PlayerBuffComponent_AutoWalk;
    public void RegisterComponent() => EcsHelper.RegisterComponent(this);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
}
