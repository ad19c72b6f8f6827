/*
 * Knocks the player down when an active projectile ragdoll body hits it. OnNewContact drops hits
 * while unconscious, from bodies whose authority is not local, from resting or disabled
 * projectiles, outside the layer mask, tagged to ignore players, or below the impact threshold.
 * The resulting impulse is applied directly when this player has authority, or else sent as a
 * reliable network event. OnNetworkEventReceived, subscribed between entering and leaving the
 * tree, turns that event into the same ApplyCollisionEvent. ApplyCollisionEvent applies the
 * impulse and three seconds of unconsciousness unless the game setting that disables item ragdoll
 * is on.
 */
using Godot;

[RequireComponent<ContactListenerComponent>]
[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class PlayerCollisionComponent : Node, IComponent, ILifecycleHandler
{
    /// <summary>
    /// Bitmask tested against the hitting body's CollisionLayer; 13 is binary 1101, bits 0, 2 and
    /// 3.
    /// </summary>
    [Export] public uint DamageCollisionMask = 13;
    [Export] public float ImpactThresholdRigidBodies = 3.5f;

    public void OnEnterTree()
    {
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
    }


    public void OnExitTree()
    {
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }

    public void OnStart()
    {
        Entity.ContactListenerComponent.OnNewContact += OnNewContact;
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdApplyImpulse)
        {
            var networkEvent = eventData.GetEvent<NetworkEvent<Vector3>>();
            ApplyCollisionEvent(networkEvent.Value);
        }
    }
    private void ApplyCollisionEvent(Vector3 impulse)
    {
        var entity = GetEntity<RigidBody3DEntity>();

        // A peer without authority that reaches here applies nothing.
        if (Entity.NetworkComponent.HasAuthority()
        && !CustomGameManager.GetGameSettings(CustomGameSettings.DisableRagdollWhenHitByItems, false))
        {
            entity.ApplyCentralImpulseSafe(impulse);
            entity.PlayerUnconsciousComponent.SetUnconsciousFor(3f);
        }
    }
    private void OnNewContact(PhysicsContact obj)
    {
        var entity = GetEntity<RigidBody3DEntity>();
        // Hits on an already unconscious player are ignored, so knockdowns do not stack.
        if (Entity.PlayerUnconsciousComponent.IsUnconscious)
            return;

        var col = obj.Body;
        // The hit is evaluated on the peer that holds authority over the projectile.
        if (col is RigidBody3DEntity rbe && rbe.NetworkComponent.IsValid() && rbe.NetworkComponent.HasAuthority())
        {

            if (!rbe.ProjectileRagdollComponent.IsValid() || rbe.ProjectileRagdollComponent.IsRested || !rbe.ProjectileRagdollComponent.IsEnabled)
                return;

            Vector3 relativeVelocity = obj.Velocity - entity.LinearVelocity;

            // Closing speed along the contact normal, weighted by mass and multiplier: closing
            // speed 2, mass 1, multiplier 2 gives 4, above the default 3.5.
            float impactSpeed = relativeVelocity.Dot(-obj.Normal) * rbe.Mass * rbe.ProjectileRagdollComponent.ForceMultiplier;

            if ((DamageCollisionMask & rbe.CollisionLayer) != 0 && !(col as IEntity).HasGameplayTag(GameplayTags.Collision_Ignore_Player) && impactSpeed > ImpactThresholdRigidBodies)
            {
                var dir = obj.Normal;
                // Forcing Y before normalizing adds lift: normal (1, 0, 0) becomes about (0.894,
                // 0.447, 0).
                dir.Y = 0.5f;
                dir = dir.Normalized();

                // Scaling by the player's own mass makes the velocity change about 5 whatever the
                // player weighs.
                var impactImpulse = dir * entity.Mass * 5f;

                if (entity.NetworkComponent.HasAuthority())
                {

                    ApplyCollisionEvent(impactImpulse);
                }
                else
                {
                    // Sent reliably so the owning peer does not miss the knockdown.
                    entity.NetworkComponent.SendEvent(Constants.EventIdApplyImpulse, new NetworkEvent<Vector3>(impactImpulse), NetworkMessageSendOption.Reliable);
                }
            }
        }
    }


    #region Implementation of IEntityComponent

    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    private IEntity __internalEntity;
    public ComponentType GetComponentType()
    {
        return ComponentType.PlayerCollisionComponent;
    }


    public void RegisterComponent()
    {
        EcsHelper.RegisterComponent<PlayerCollisionComponent>(this);
    }

    #endregion
    #region Implementation of ILifecycleHandler


    public LifecycleUpdateType GetUpdateType()
    {
        return LifecycleUpdateType.None;
    }


    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
    public override void _Notification(int what) => this.ProcessNotification(what);
    #endregion
}
