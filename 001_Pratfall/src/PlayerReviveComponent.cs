/*
 * Lets other players revive a dead player through an interactable, and revives everyone still dead
 * after a level load. A direct revive starts from the local interaction, which calls
 * RequestRevive. RequestRevive applies Revive on this peer and then sends the same six arguments
 * as a network event. NetworkEventReceived unpacks that event and runs Revive again. Revive only
 * changes death, health and position on a peer holding authority while the entity is dead, but it
 * plays sounds and particles on every peer that runs it. OnStart subscribes the handlers that
 * OnDestroy removes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Godot;
using MemoryPack;

[RequireComponent<NetworkComponent>]
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerReviveComponent : Node3D, IComponent, ILifecycleHandler
{
    [Export]
    public InteractableComponent ReviveInteractable;
    [Export]
    public int ReviveHealth = 1;
    [Export]
    public AudioClip DirectReviveSound;
    [Export]
    public AudioClip IndirectReviveSound;
    [Export]
    public GpuParticles3D ReviveParticles;

    #region IComponent
    
    #region Private

    private IEntity __internalEntity;

    #endregion
    
    #endregion
    
    public void RegisterInteractableCallbacks()
    {
        // The revive prompt is hidden from the player who owns this entity and hidden for everyone
        // when the game setting disables direct revive. Otherwise it shows only while the entity
        // is dead.
        ReviveInteractable.IsVisibleAsInteractionCondition += (component, interactableComponent) =>
        {
            var player = GetEntity<Player>();
            if (player.IsValid() && player.IsLocalPlayer())
            {
                return false;
            }
            
            if (CustomGameManager.GetGameSettings(CustomGameSettings.DisableDirectRevive, false))
            {
                return false;
            }
            
            return Entity.DeathComponent.IsDead();
        };
        
        // A local interaction records a direct-revive stat for the interacting entity and revives
        // at the interactable's position. It passes playEffects false and directRevive true, so
        // neither particles nor the indirect sound play.
        ReviveInteractable.OnLocalInteraction += (cmp, interactable) =>
        {
            GameEventBus.Instance.SendEvent(GameplayTags.Stats_Gameplay_Revived_Player_Direct, new GameEvent<IEntity>(cmp.Entity));
            RequestRevive(ReviveInteractable.GlobalPosition, ReviveHealth, directRevive: true, freeze: true, playEffects: false);
        };
        
        // The direct revive sound is played here on interaction, separately from Revive, which
        // plays only the indirect sound.
        ReviveInteractable.OnInteraction += (component, interactableComponent) => 
        {
            DirectReviveSound.Play(ReviveInteractable.GlobalPosition);
        };
    }
    
    #region Lifecycle

    public void OnStart()
    {
        Entity.NetworkComponent.OnNetworkEventReceived += NetworkEventReceived;
        RegisterInteractableCallbacks();
        LevelManager.Instance.OnPostLevelLoad += OnPostLevelLoad;
    }

    /// <summary>
    /// Only the authority resurrects, and it restores full health rather than the ReviveHealth used
    /// by interaction revives.
    /// </summary>
    private void OnPostLevelLoad()
    {
        // Resurrect players that are dead after level load
        if (Entity.NetworkComponent.HasAuthority() && Entity.DeathComponent.IsDead())
        {
            Entity.DeathComponent.Resurrect();
            Entity.HitPointsComponent.HealFull();
        }
    }

    public void OnDestroy()
    {
        // Removes exactly the two subscriptions made in OnStart.
        Entity.NetworkComponent.OnNetworkEventReceived -= NetworkEventReceived;
        LevelManager.Instance.OnPostLevelLoad -= OnPostLevelLoad;
    }
    
    #endregion
    
    private void NetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId != Constants.EventIdRequestRevive)
            return;

        // The six values arrive in the order RequestRevive packed them: position, health, freeze,
        // directRevive, playEffects, byStatue.
        var revive = eventData.GetEvent<NetworkEvent<Vector3, int, bool, bool, bool, bool>>();
        Revive(revive.Value1, revive.Value2, revive.Value3, revive.Value4, revive.Value5, revive.Value6);
    }

    public void RequestRevive(Vector3 pos, int health, bool freeze = true, bool directRevive = false, bool playEffects = false, bool byStatue = false)
    {
        // The revive is applied locally first so the requesting peer does not wait for its own
        // event; the sent copy lets the other peers run Revive too.
        Revive(pos, health, freeze, directRevive, playEffects, byStatue);
        Entity.NetworkComponent.SendEvent(Constants.EventIdRequestRevive, new NetworkEvent<Vector3, int, bool, bool, bool, bool>(pos, health, freeze, directRevive, playEffects, byStatue));
    }
    
    private void Revive(Vector3 pos, int health, bool freeze, bool directRevive = false, bool playEffects = true, bool byStatue = false)
    {
        var body = GetEntity<RigidBody3D>();
        // A peer that has authority over a dead entity does the state change. Later calls on a
        // living entity skip this block but still run the sound and effects below.
        if (Entity.NetworkComponent.HasAuthority() && Entity.DeathComponent.IsDead())
        {
            if (byStatue)
            {
                GameEventBus.Instance.SendEvent(GameplayTags.Stats_Gameplay_Revived_Player_Statue, new GameEvent<IEntity>(Entity));
            }
            Entity.DeathComponent.Resurrect();
            // Health is truncated to ushort, so out-of-range values wrap; for example 70000
            // becomes 4464 and -1 becomes 65535.
            Entity.HitPointsComponent.Heal((ushort)health);
            // A non-finite position, such as one containing NaN, leaves the body where it is
            // instead of teleporting it.
            if (pos.IsFinite())
            {
                body.GlobalPosition = pos;
            }
            // Velocity is cleared even when the position is kept, so a revived body does not keep
            // its falling speed.
            body.LinearVelocity = Vector3.Zero;
        }
        
        if (!directRevive)
        {
            IndirectReviveSound.Play(body.GlobalPosition);
        }

        if (playEffects)
        {
            WaitJob.Create((j) =>
            {
                // The delayed callback checks validity because the component may be freed during
                // the 0.1 second wait.
                if (this.IsValid())
                {
                    ReviveParticles.Restart();
                }
            }, 0.1f);
        }
    }

    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }
    
    #region IComponent

    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);

    public ComponentType GetComponentType() => ComponentType.PlayerReviveComponent;

    public void RegisterComponent() => EcsHelper.RegisterComponent<PlayerReviveComponent>(this);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

    #endregion
}
