/*
 * Tracks how far a player-controlled rigid body has descended below its position at start and
 * reports that progress through the game event bus and the platform's rich presence. OnStart
 * records the starting height and subscribes to game events, and OnDestroy unsubscribes. Each
 * update on the authoritative peer raises the best depth and reports it, refreshes rich presence
 * in 50 m steps, and sends depth stats in chunks of at least 10 m. A game restart clears the best
 * depth and the stat baseline but keeps the starting height.
 */
using Godot;
using System.Runtime.CompilerServices;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class DepthScoreComponent : Node3D, IComponent, ILifecycleHandler
{
    public float MaxDepth => _maxDepth;

    private float _startingDepth = 0f;
    private float _maxDepth = 0f;

    /// <summary>
    /// Starts at int.MinValue so the first update always differs from it and publishes rich
    /// presence, even when the depth is 0.
    /// </summary>
    int _lastDepth = int.MinValue;
    /// <summary>
    /// Integer depth at which the last depth stat was sent; stats report the gain past this value.
    /// </summary>
    private int _lastRecordedDepth = 0;

    public void OnStart()
    {
        // Depth is measured against this height, so OnStart must run before OnUpdate produces
        // meaningful values.
        _startingDepth = GetEntity<RigidBody3D>().GlobalPosition.Y;

        GameEventBus.OnGameEventReceived += OnGameEventReceived;
    }

    private void OnGameEventReceived(GameplayTag tag, IGameEvent eventData)
    {
        if (tag == GameplayTags.Game_Restart)
        {
            // reset max depth on game restart
            _maxDepth = 0f;
            // _lastDepth is not reset here, so rich presence only updates again once the new best
            // depth leaves the previous 50 m bracket.
            _lastRecordedDepth = 0;
        }
    }

    public void OnDestroy()
    {
        GameEventBus.OnGameEventReceived -= OnGameEventReceived;
    }

    public void OnUpdate(double delta)
    {
        // Only the authoritative peer tracks depth, so stats and rich presence are not sent twice
        // for one entity.
        if (!Entity.NetworkComponent.HasAuthority())
        {
            return;
        }

        var entity = GetEntity<RigidBody3D>();

        // only update when we are not falling too fast
        if (entity.LinearVelocity.Y > -1f && !Entity.PlayerUnconsciousComponent.IsUnconscious)
        {
            // Positive when the body is below its start: start Y 10, current Y -25 gives depth 35.
            var currentDepth = _startingDepth - entity.GlobalPosition.Y;

            if (currentDepth > _maxDepth)
            {
                _maxDepth = currentDepth;

                GameEventBus.Instance.SendEvent<GameEvent<IEntity, float>>(GameplayTags.Stats_Gameplay_Depth_Reached,
                    new GameEvent<IEntity, float>(Entity, currentDepth));
            }
        }

        // update rich presence every 50m
        var current = (int)_maxDepth;
        // _maxDepth starts at 0 and only grows until a restart, so current is never negative and
        // integer division keeps whole 50 m brackets.
        if (current != _lastDepth)
        {
            // Brackets are compared, not raw values: going from 49 to 50 crosses from bracket 0 to
            // bracket 1 and publishes "50", while 50 to 99 publishes nothing.
            if ((current / 50) != (_lastDepth / 50))
            {
                Game.Platform.SetRichPresence("depth", $"{((current / 50) * 50)}");
            }
            _lastDepth = current;
        }

        // update depth stat every 10m
        if (!WorldEntity.Instance.GameHasEnded 
            && !WorldEntity.Instance.IsHub
            && !Entity.PlayerUnconsciousComponent.IsUnconscious && current - _lastRecordedDepth >= 10)
        {
            // Sends the gain rather than the total: with 20 recorded and a current depth of 33, it
            // sends 13 and moves the baseline to 33.
            GameEventBus.Instance.SendEvent(GameplayTags.Stats_Gameplay_New_Depth,
                               new GameEvent<IEntity, int>(Entity, current - _lastRecordedDepth));

            _lastRecordedDepth = current;
        }
    }

    #region Engine

    /// <summary>
    /// Routes engine notifications through LifecycleHelper, which receives this component as the
    /// lifecycle handler.
    /// </summary>
    public override void _Notification(int what) => this.ProcessNotification(what);

    #region Backing fields
    /// <summary>
    /// Cache for the owning entity, passed by ref to EcsHelper.GetEntityRef by the Entity getter.
    /// </summary>
    private IEntity __internalEntity;
    #endregion

    #region Public Variables

    #endregion

    #region Private Methods

    #endregion

    #region Public Methods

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
    public ComponentType GetComponentType() => ComponentType.DepthScoreComponent;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void RegisterComponent() => EcsHelper.RegisterComponent<DepthScoreComponent>(this);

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
