/*
 * Turns a carried item into a delayed teleporter. Dropping it starts the entity's detonation and
 * records the drop point, and picking it up again stops the detonation. When the explosion fires,
 * the item stops being interactable and its particles are moved out from under the entity. The
 * network authority then picks the player furthest from the drop point and starts that player's
 * teleport effect. Two timed jobs play the wormhole animation slightly early and, at EffectDelay,
 * stop the particles and request the teleport.
 */
using Godot;
using System.Runtime.CompilerServices;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableTeleporterComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent Interactable;
    [Export] public Node3D TargetPosition;
    [Export] public float EffectDelay = 5.0f;
    [Export] public GpuParticles3D Particles;
    [Export] public Node3D WormHolePosition;
    /// <summary>
    /// Subtracted from EffectDelay, so with the defaults the wormhole job waits 4.5 while the
    /// teleport job waits 5.0.
    /// </summary>
    [Export] public float WormHoleAnimationPreloadTime = 0.5f;

    /// <summary>
    /// Written on every drop and read when the explosion fires, so it holds the last drop point, or
    /// the zero vector if there was no drop.
    /// </summary>
    private Vector3 _throwPosition;

    #region Implementation of IComponent
    private IEntity __internalEntity;
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    public ComponentType GetComponentType() => ComponentType.InteractableTeleporterComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent(this);

    #endregion



    #region ILifecycleHandler implementation
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
    #endregion

    public void OnStart()
    {

        Interactable.OnDropped += (component, interactableComponent, wasThrown) =>
        {
            Entity.ExplosionComponent.StartDetonation();
            _throwPosition = GetEntity<Node3D>().GlobalPosition;
        };

        Interactable.OnPickedUp += (component, holderComponent) =>
        {
            Entity.ExplosionComponent.StopDetonation();
        };

        Entity.ExplosionComponent.OnExplosion += (component) =>
        {
            Interactable.IsInteractable = false;

            var root = GetEntity<Node3D>();
            // Moving the particles to the root's parent keeps them in the tree if the entity root
            // goes away; OnDestroy frees them separately.
            Particles.Reparent(root.GetParent());
            Particles.Emitting = true;

            // Stays null on peers without authority, so the later teleport check fails there.
            Player targetPlayer = null;
            if (Entity.NetworkComponent.HasAuthority())
            {
                targetPlayer = GetTargetPlayer(_throwPosition);
                if (!targetPlayer.IsValid())
                {
                    targetPlayer = Player.LocalPlayer;
                }

                if (targetPlayer.IsValid())
                {
                    targetPlayer.PlayerTeleportEffectComponent.PlayEffect(EffectDelay);
                }
            }

            WaitJob.Create((j) =>
            {
                if (!root.IsValid()) return;

                ExplosionManager.Instance.PlayWormholeAnimation(WormHolePosition.GlobalPosition);
            }, EffectDelay - WormHoleAnimationPreloadTime);

            WaitJob.Create((j) =>
            {
                // The later job checks this component, not the root, because it still reads
                // Particles and TargetPosition.
                if (!this.IsValid()) return;

                Particles.Emitting = false;

                if (Entity.NetworkComponent.HasAuthority() && targetPlayer.IsValid())
                {
                targetPlayer.RequestTeleport(TargetPosition.GlobalPosition);
                }

            }, EffectDelay);

        };
    }

    public void OnDestroy()
    {
        if (Particles.IsValid()) 
            Particles.QueueFree();
    }

    /// <summary>
    /// Returns the valid non-local player furthest from fromPos, e.g. players at distances 3 and 7
    /// give the one at 7. A player at distance exactly zero is never chosen, and with no other
    /// players the result is null.
    /// </summary>
    private Player GetTargetPlayer(Vector3 fromPos)
    {
        Player furthestPlayer = null;
        float maxDistance = 0;
        foreach (Player player in PlayerManager.Instance.GetAllPlayer())
        {
            if (player == Player.LocalPlayer) continue;
            if (!player.IsValid()) continue;

            float distance = player.GlobalPosition.DistanceTo(fromPos);

            if (distance > maxDistance)
            {
                maxDistance = distance;
                furthestPlayer = player;
            }

        }

        return furthestPlayer;
    }

    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }
}
