/*
 * Applies a bouncy-player buff. While the effect is active, the player's movement physics material
 * takes the exported Bounce value and the shoes are shown. Contacts reported by the entity's
 * ContactListenerComponent play a positional bounce sound when they are fast enough. The contact
 * handler is subscribed in OnStart and removed in OnDestroy, next to the base class's event
 * registration.
 */
using Godot;
using System.Runtime.CompilerServices;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerBuffComponent_BouncyPlayer : PlayerBuffComponentBase, IComponent, ILifecycleHandler
{
    [Export]
    public float Bounce = 0.5f;
    [Export]
    public Node3D Shoes;
    [Export]
    public float SoundVelocityThreshold = 1;
    [Export]
    public AudioClip BounceSound;

    private IEntity __internalEntity;

    public override void _Ready()
    {
        RegisterNetworkVars(Entity);
    }

    public void OnStart()
    {
        RegisterEvents();
        // The same method reference is removed in OnDestroy, so the handler has to stay a named
        // method and not a lambda.
        Entity.ContactListenerComponent.OnNewContact += OnNewContact;
    }


    /// <summary>             
    /// Unregister events on destroy                  
    /// </summary>                   
    public void OnDestroy()
    {
        UnregisterEvents();
        Entity.ContactListenerComponent.OnNewContact -= OnNewContact;
    }

    protected override void OnEffectStart()
    {
        // This writes to the shared material itself, and ending the effect resets it to 0 rather
        // than to any earlier value.
        GetEntity<Player>().FirstPersonMovementComponent.PhysicsMaterial.Bounce = Bounce;
        Shoes.SetVisible(true);
    }

    protected override void OnEffectEnd()
    {
        GetEntity<Player>().FirstPersonMovementComponent.PhysicsMaterial.Bounce = 0;
        Shoes.SetVisible(false);
    }

    private void OnNewContact(PhysicsContact obj)
    {
        // The sound plays only while the buff is enabled and the contact is fast enough. With a
        // threshold of 1, a contact speed of 0.8 stays silent, while 1.0 plays at the contact
        // point.
        if (IsEnabled && obj.Velocity.Length() >= SoundVelocityThreshold)
        {
            BounceSound.Play(obj.Position);
        }
    }

    public override void _Notification(int what) => this.ProcessNotification(what);

    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    public ComponentType GetComponentType() => ComponentType.PlayerBuffComponent_BouncyPlayer;
    public void RegisterComponent() => EcsHelper.RegisterComponent(this);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
}
