/*
 * Tracks a player's food as a second pool of health that sits on top of the hit points component.
 * The authority drains food over time, refills it from food pickups and overheal, and spends armor
 * and then food on incoming damage before the remainder reaches hit points. Food lives in a
 * network variable registered in OnReady, so the authority writes it and other peers receive its
 * value. OnStart subscribes to game, damage and network events, and OnDestroy removes the same
 * handlers. The hungry sound plays on the authority when starvation pushes food below the
 * threshold, and it reaches other peers as a network event.
 */
using System.Runtime.CompilerServices;
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerHealthComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public ushort MaxFoodValue;
    [Export] public float FoodConsumptionPerSecond = 0.1f;
    [Export] public float HungrySoundThreshold = 40;

    [Export] public AudioClip HungrySound;

    /// <summary>
    /// Replicated food value; every write is guarded by an authority check, so other peers only
    /// receive changes.
    /// </summary>
    private readonly NetworkVarUShort _foodValue = new(0);
    /// <summary>
    /// Carries fractional consumption between frames, so slow rates still remove whole food units
    /// over time.
    /// </summary>
    private float _foodConsumptionPerSecondFraction;
    /// <summary>
    /// Starts at 0, so the first change from ResetHealth to full food cannot cross the threshold
    /// downward.
    /// </summary>
    private ushort _lastFoodValue;
    private bool _enablePlayHungrySound;
    private ushort _armorValue;

    public float FoodNormalized => (float)_foodValue.Value / MaxFoodValue;
    public float HungerNormalized => 1 - FoodNormalized;

    public ushort FoodValue => _foodValue.Value;

    //Note: Player has two types of health when rendering we combine both for the health bar
    public int CurrentTotalHealth => Entity.HitPointsComponent.CurrentHealth + _foodValue.Value;

    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(_foodValue, NetworkMessageSendOption.Reliable);

        // Fires on every food change, but the sound plays only when food crosses from at or above
        // the threshold to below it. That happens only while OnUpdate holds the enable flag, so
        // damage or eating never trigger it.
        _foodValue.OnValueChanged += (food) =>
        {
            if (_enablePlayHungrySound && food < HungrySoundThreshold && _lastFoodValue >= HungrySoundThreshold)
            {
                PlayHungrySound();
            }

            _lastFoodValue = food;
        };

        // Runs after the variable is registered, so the first full food value goes through the
        // networked variable.
        ResetHealth();
    }

    public void OnStart()
    {
        GameEventBus.OnGameEventReceived += OnOnGameEventReceived;

        Entity.HitPointsComponent.OnBeforeTakeDamage += OnBeforeTakeDamage;
        Entity.HitPointsComponent.OnOverHeal += OnOverHeal;

        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
    }

    public void OnDestroy()
    {
        GameEventBus.OnGameEventReceived -= OnOnGameEventReceived;

        Entity.HitPointsComponent.OnBeforeTakeDamage -= OnBeforeTakeDamage;
        Entity.HitPointsComponent.OnOverHeal -= OnOverHeal;

        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        //play hungry sound
        if (eventId == Constants.EventIdPlayHungrySound)
        {
            PlayHungrySound();
        }
    }

    private void PlayHungrySound()
    {
        // The authority also sends the event, so peers whose replicated value changed without the
        // flag still hear the sound.
        if (Entity.NetworkComponent.HasAuthority())
        {
            Entity.NetworkComponent.SendEvent(Constants.EventIdPlayHungrySound, new NetworkEvent(), NetworkMessageSendOption.Reliable);
        }

        HungrySound.Play(this.GetEntity<Node3D>().GlobalPosition);
    }

    private void OnOnGameEventReceived(GameplayTag tag, IGameEvent eventdata)
    {
        if (tag == GameplayTags.Game_Restart)
        {
            ResetHealth();
            Entity.HitPointsComponent.MarkInvincibleAfterRevive();
        }
    }

    private void ResetHealth()
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            _foodValue.Value = MaxFoodValue;
            // Clears partial consumption, so a restart does not remove a unit of food early.
            _foodConsumptionPerSecondFraction = 0;

            Entity.HitPointsComponent.Heal(150);
        }
    }

    public void OnUpdate(double delta)
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            if (WorldEntity.Instance.EnableStarvation)
            {
                // Example: at 0.1 per second, after 10 seconds the fraction reaches 1, one unit is
                // removed and the remainder carries forward.
                _foodConsumptionPerSecondFraction += FoodConsumptionPerSecond * (float)delta;

                if (_foodConsumptionPerSecondFraction >= 1)
                {
                    var food = (ushort)_foodConsumptionPerSecondFraction;
                    _foodConsumptionPerSecondFraction -= food;

                    // The flag is true only for this write, so the change handler can tell
                    // starvation apart from other food changes.
                    _enablePlayHungrySound = true;
                    // The subtraction happens in int, so going below zero clamps to 0 before the
                    // cast back to ushort.
                    _foodValue.Value = (ushort)Mathf.Clamp(_foodValue.Value - food, 0, MaxFoodValue);
                    _enablePlayHungrySound = false;
                }
            }
        }
    }

    public void AddFood(ushort amount)
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            // The sum is computed in int and clamped to MaxFoodValue, so the ushort cast cannot
            // wrap.
            _foodValue.Value = (ushort)Mathf.Clamp(_foodValue.Value + amount, 0, MaxFoodValue);
        }
    }

    /// <summary>
    /// Armor soaks up damage before food and health until it is used up. Only the authority applies
    /// damage, so only it keeps the value.
    /// </summary>
    public void SetArmor(ushort armor)
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            _armorValue = armor;
        }
    }

    /// <summary>
    /// Returns the damage left for hit points. On non-authority peers the damage passes through
    /// unchanged.
    /// </summary>
    private ushort OnBeforeTakeDamage(ushort damage, NetworkComponent origin)
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            // Example: 10 armor and 25 damage absorbs 10, leaves 0 armor and passes 15 on to food.
            var absorbedByArmor = (ushort)Mathf.Min(_armorValue, damage);
            _armorValue -= absorbedByArmor;
            damage -= absorbedByArmor;

            // Food soaks up what armor left; only the part that food cannot cover reaches health. For
            // example, 30 food and 50 damage leaves 0 food and passes on 20 damage.
            if (_foodValue.Value > 0)
            {
                //food takes damage instead of health
                if (_foodValue.Value >= damage)
                {
                    _foodValue.Value -= damage;
                    damage = 0;
                }
                else
                {
                    damage -= _foodValue.Value;
                    _foodValue.Value = 0;
                }
            }
        }

        // Reports only the damage that got past armor and food, and it is sent on every peer.
        GameEventBus.Instance.SendEvent(GameplayTags.Stats_Gameplay_Player_Damage, new GameEvent<IEntity, int>(Entity!, damage));

        return damage;
    }

    private void OnOverHeal(ushort heal)
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            // Healing beyond full hit points spills into food, capped at MaxFoodValue.
            _foodValue.Value = (ushort)Mathf.Clamp(_foodValue.Value + heal, 0, MaxFoodValue);
        }
    }

    #region IComponent

    private IEntity __internalEntity;

    /// <summary>
    /// Resolves the owning entity through the helper, which is handed the cached field by ref.
    /// </summary>
    [ShowInEditor] public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);

    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);

    public ComponentType GetComponentType() => ComponentType.PlayerHealthComponent;

    public void RegisterComponent() => this.RegisterComponent<PlayerHealthComponent>();

    #endregion IComponent

    #region Lifecycle

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.Update;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

    public override void _Notification(int what) => ProcessNotification(what);

    #endregion Lifecycle
}
