/*
 * Frees a rigid-body entity once it is more than Distance away from every valid player. Only the
 * peer with network authority checks this, and only once roughly every five seconds, using an
 * accumulated timer. If the entity or the player manager is invalid, the entity is kept.
 */
using Godot;
using System.Runtime.CompilerServices;

/// <summary>
/// Component that despawns the entity when it's too far away from any player.
/// </summary>
[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class DespawnWhenTooFarAwayComponent : Node, IComponent, ILifecycleHandler
{
    /// <summary>
    /// Radius in world units. It is compared squared, so 1000 gives a limit of 1,000,000 on the
    /// squared distance.
    /// </summary>
    [Export]
    public float Distance = 1000;

    /// <summary>
    /// Seconds accumulated since the last distance check. Time only accumulates while this peer has
    /// valid authority.
    /// </summary>
    private float _currentDelay;

    public void OnUpdate(double delta)
    {
        NetworkComponent networkComponent = Entity.NetworkComponent;
        if (!networkComponent.IsValid() || !networkComponent.HasAuthority())
        {
            return;
        }
        _currentDelay += (float)delta;

        // The strict comparison and the reset to 0 drop any overshoot, so checks run slightly more
        // than five seconds apart.
        if (_currentDelay > 5.0f)
        {
            _currentDelay = 0f;

            if (IsTooFarAwayFromPlayers())
            {
                GetEntity<RigidBody3DEntity>().QueueFree();
            }
        }
    }

    /// <summary>
    /// Returns true only after finding no valid player within Distance. A manager that is valid but
    /// lists no valid players therefore also yields true, and the entity is freed.
    /// </summary>
    private bool IsTooFarAwayFromPlayers()
    {
        RigidBody3DEntity entity = GetEntity<RigidBody3DEntity>();
        if (!entity.IsValid())
        {
            return false;
        }

        if (!PlayerManager.Instance.IsValid())
        {
            return false;
        }

        foreach (Player player in PlayerManager.Instance.GetAllPlayer())
        {
            if (player.IsValid())
            {
                // Squared distances avoid a square root. Any one nearby player is enough to keep
                // the entity alive.
                if (player.GlobalPosition.DistanceSquaredTo(entity.GlobalPosition) <= Distance * Distance)
                {
                    return false;
                }
            }
        }
        return true;
    }

    #region Engine

    public override void _Notification(int what) => this.ProcessNotification(what);

    #region Backing fields
    private IEntity __internalEntity;
    #endregion

    #region IComponent
    #region Backing fields

    #endregion

    #region Public Variables

    #endregion

    #region Private Methods

    #endregion

    #region Public Methods
    public IEntity Entity
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        get => EcsHelper.GetEntityRef(ref __internalEntity, this);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(this.Entity);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ComponentType GetComponentType() => ComponentType.DespawnWhenTooFarAwayComponent;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void RegisterComponent() => EcsHelper.RegisterComponent<DespawnWhenTooFarAwayComponent>(this);

    #endregion
    #endregion
    #region Lifecycle

    #region Backing fields

    #endregion

    #region Public Variables

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.Update;
    #endregion

    #region Private Methods

    #endregion

    #region Public Methods

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
    #endregion
    #endregion
    #endregion
}
