/*
 * Slowly damages the player one hit point at a time while the health drain game setting is Low or
 * High. It accumulates fractional drain from the authority's frame time. The setting is read after
 * each level load, through a handler added in OnStart and removed in OnDestroy. Damage goes
 * through the hit points component, so other components' damage handlers see it too.
 */
using System.Runtime.CompilerServices;
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerHealthDrainComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public float HealthDrainPerSecondLow = 0.2f;
    [Export] public float HealthDrainPerSecondHigh = 0.5f;

    /// <summary>
    /// Fraction of a hit point owed. It keeps its value across frames and while the entity is dead.
    /// </summary>
    private float _drainAmount;
    private CustomGameSettingsOffLowHigh _drainFrequency;

    public void OnStart()
    {
        LevelManager.Instance.OnPostLevelLoad += OnPostLevelLoad;
    }

    public void OnDestroy()
    {
        LevelManager.Instance.OnPostLevelLoad -= OnPostLevelLoad;
    }

    private void OnPostLevelLoad()
    {
        // Guards against the load callback arriving after this node is no longer valid.
        if (this.IsValid())
        {
            _drainFrequency = CustomGameManager.GetGameSettings(CustomGameSettings.HealthDrain, CustomGameSettingsOffLowHigh.Off);
        }
    }

    public void OnUpdate(double delta)
    {
        if (!Entity.NetworkComponent.HasAuthority()) return;
        if (Entity.DeathComponent.IsDead()) return;
        // Checked after authority and death, so Off stops all accumulation.
        if (_drainFrequency == CustomGameSettingsOffLowHigh.Off) return;

        float drainPerSecond = HealthDrainPerSecondLow;
        if (_drainFrequency == CustomGameSettingsOffLowHigh.High)
        {
            drainPerSecond = HealthDrainPerSecondHigh;
        }

        _drainAmount += (float)delta * drainPerSecond;

        // At most one point per frame is applied. Example: at 0.5 per second, 2 seconds bring the
        // amount to 1, one point is dealt and 0 remains.
        if (_drainAmount >= 1)
        {
            _drainAmount -= 1;

            // The entity's own network component is passed as the damage origin.
            Entity.HitPointsComponent.TakeDamage(1, Entity.NetworkComponent);
        }
    }

    #region Irrelevant

    #region Boilerplate

    private IEntity __internalEntity;

    [ShowInEditor]
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);

    #endregion Boilerplate

    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);

    public ComponentType GetComponentType() => ComponentType.PlayerHealthDrainComponent;

    public void RegisterComponent() => this.RegisterComponent<PlayerHealthDrainComponent>();

    #region Lifecycle

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.Update;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

    public override void _Notification(int what) => ProcessNotification(what);

    #endregion Lifecycle

    #endregion Irrelevant
}
