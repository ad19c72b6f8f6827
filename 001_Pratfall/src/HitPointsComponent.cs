/*
 * Tracks an entity's hit points as a network-synced unsigned 16-bit value. Damage and healing
 * apply only where the entity has authority or is not networked, while RequestDamage lets other
 * peers forward damage to the authority as a reliable event. When damage brings hit points to
 * zero, a death countdown enables processing so OnUpdate adds up time and kills the entity through
 * its death component after TimeUntilDeath seconds, and healing cancels that countdown. Delegate
 * hooks can rewrite or cancel damage and heal amounts before they apply, and the resulting totals
 * reach local subscribers and remote peers. OnReady must run first, because it creates the hit
 * point variable that every other member reads.
 */
using System;
using Godot;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class HitPointsComponent : Node, IComponent, ILifecycleHandler
{
    /// <summary>
    /// The amount max of hitpoints an entity with this component can have.
    /// Setting this to something > 0 but infinite hp is false will make the entity die if it reaches 0 hp.
    /// </summary>
    [ExportGroup("Settings")]
    [Export]
    public ushort MaxHitPoints = 100;

    /// <summary>
    /// When true, TakeDamage and Heal return before changing hit points, and GetNormalizedHitPoints
    /// reports 1.
    /// </summary>
    [Export]
    public bool HasInfiniteHitPoints = false;

    /// <summary>
    /// Used as-is for the initial value; nothing clamps it to MaxHitPoints.
    /// </summary>
    [Export]
    public ushort StartHitPoints = 100;

    /// <summary>
    /// A value of 0 or less kills in the same call that reaches zero hit points, because
    /// StartDeathCountdown checks immediately.
    /// </summary>
    [Export]
    public double TimeUntilDeath = 3;

    [Export]
    public bool IsNetworked = true;

    /// <summary>
    /// Given in seconds and compared against millisecond ticks, hence the multiplication by 1000 in
    /// IsCurrentlyInvincible; 0 or less disables invincibility.
    /// </summary>
    [Export]
    public float InvincibilityTimeAfterRevive = -1;
    
    // <amount, origin>
    public Action<ushort, NetworkComponent> OnHitPointsChange;

    /// <summary>
    /// Called before taking damage, allowing for modification or cancellation of damage.
    /// <param name="damage">The amount of damage to be taken.</param>
    /// <param name="origin">Component of the source of the damage.</param>
    /// <returns>The modified damage amount.</returns>
    /// <para>Return 0 to cancel the damage.</para>
    /// </summary>
    public Func<ushort, NetworkComponent, ushort> OnBeforeTakeDamage;

    /// <summary>
    /// Returning 0 makes Heal return without changing hit points.
    /// </summary>
    public Func<ushort, ushort> OnBeforeHeal;
    /// <summary>
    /// Receives only the part of a heal beyond MaxHitPoints, or the whole amount when hit points
    /// are already full or infinite.
    /// </summary>
    public Action<ushort> OnOverHeal;
    public Action OnHealFull;

    private NetworkVarUShort _currentHitPoints;

    private bool _isDead = false;

    private double _passedDeathTime;

    /// <summary>
    /// Milliseconds since engine start, which MarkInvincibleAfterRevive may push into the future.
    /// </summary>
    private double _lastReviveTime;

    // References
    private IEntity __internalEntity;

    public int CurrentHealth => _currentHitPoints.Value;

    #region Lifecycle

    public virtual void OnReady()
    {
        // Processing stays off until a death countdown starts, so OnUpdate runs only while
        // counting down.
        SetProcess(false);
        _currentHitPoints = new NetworkVarUShort(StartHitPoints);
        _currentHitPoints.OnValueChanged += (newValue) =>
        {
        };
        
        if (IsNetworked)
        {
            // Sent unreliably because each value supersedes the last; discrete changes also go out
            // as reliable took-damage events.
            Entity.NetworkComponent.RegisterVar(_currentHitPoints, NetworkMessageSendOption.Unreliable);
            Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEvent;
        }
        else
        {
            _currentHitPoints.EmitNetworkComponentError = false;
        }
        
        if (InvincibilityTimeAfterRevive > 0)
        {
            // Subscribed only if invincibility is positive at ready time, so raising it later has
            // no effect on resurrection.
            Entity.DeathComponent.OnResurrect += () =>
            {
                _lastReviveTime = Godot.Time.GetTicksMsec();
            };
        }
    }
    
    public virtual void OnDestroy()
    {
        if (IsNetworked)
        {
            Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEvent;
        }
    }

    /// <summary>
    /// The offset is in milliseconds: an offset of 500 with a 2 second window gives invincibility
    /// for 2.5 seconds from now.
    /// </summary>
    public void MarkInvincibleAfterRevive(float durationOffset = 0)
    {
        _lastReviveTime = Time.GetTicksMsec() + durationOffset;
    }

    private void OnNetworkEvent(ushort id, NetworkFrameEvent data)
    {
        switch (id)
        {
            // Peers without authority ignore forwarded damage, so it applies only once.
            case Constants.EventIdTakeDamage when Entity.NetworkComponent.HasAuthority():
            {
                NetworkEvent<ushort, NetworkId> @event = data.GetEvent<NetworkEvent<ushort, NetworkId>>();
                TakeDamage(@event.Value1, Network.ComponentManager.GetNetworkComponent(@event.Value2));
                break;
            }
            // Carries the new total, not the damage amount, so peers report the same value as the
            // authority; healing reuses this event with an invalid origin.
            case Constants.EventIdTookDamage:
            {
                NetworkEvent<ushort, NetworkId> @event = data.GetEvent<NetworkEvent<ushort, NetworkId>>();
                OnHitPointsChange?.Invoke(@event.Value1, Network.ComponentManager.GetNetworkComponent(@event.Value2));
                break;
            }
        }
    }
    
    public virtual void OnUpdate(double delta)
    {
        _passedDeathTime += delta;
        CheckDeath();
    }
    
    private void CheckDeath()
    {
        if (_passedDeathTime >= TimeUntilDeath)
        {
            Entity.DeathComponent.Kill();
            // Stopping the countdown turns processing off, so Kill is not called again on later
            // frames.
            _isDead = true;
            StopDeathCountdown();
        }
    }
    
    #endregion

    #region Shared Methods

    public void RequestDamage(ushort damage, NetworkComponent origin = null)
    {
        // Without authority, damage is forwarded and applied later by the authority in
        // OnNetworkEvent.
        if (IsNetworked && !Entity.NetworkComponent.HasAuthority())
        {
            Entity.NetworkComponent.SendEvent(Constants.EventIdTakeDamage, new NetworkEvent<ushort, NetworkId>(damage, origin.IsValid() ? origin.NetworkId : NetworkId.Invalid), NetworkMessageSendOption.Reliable);
        }
        else
        {
            TakeDamage(damage, origin);
        }
    }
    
    #endregion
    
    #region Server Only
    
    public bool IsCurrentlyInvincible()
    {
        // Reviving at 10000 ms with a 2 second window makes the entity invincible until 12000 ms.
        if (InvincibilityTimeAfterRevive > 0 && Godot.Time.GetTicksMsec() < _lastReviveTime + InvincibilityTimeAfterRevive * 1000)
        {
            return true;
        }
        return false;
    }

    public void TakeDamage(ushort damage, NetworkComponent origin = null)
    {
        if (IsNetworked && !Entity.NetworkComponent.HasAuthority())
        {
            return;
        }
        if (IsCurrentlyInvincible())
            return;
        
        // The hook runs before the zero, dead and infinite checks, so it is called even when
        // damage ends up ignored.
        if (OnBeforeTakeDamage != null)
            damage = OnBeforeTakeDamage.Invoke(damage, origin);

        // Once hit points reach zero, further damage is ignored until a heal.
        if (_currentHitPoints.Value == 0 || damage == 0 || _isDead || HasInfiniteHitPoints) return;

        ushort newHitPoints = _currentHitPoints.Value;
        // Clamps rather than letting the unsigned value wrap: 30 hit points and 50 damage give 0
        // and start the countdown.
        if (damage >= newHitPoints)
        {
            newHitPoints = 0;
            StartDeathCountdown();
        }
        else newHitPoints -= damage;

        // Update network var
        _currentHitPoints.Value = newHitPoints;

        // Emit signal
        OnHitPointsChange?.Invoke(newHitPoints, origin);
        
        // Sync events
        
        if (IsNetworked)
        {
            Entity.NetworkComponent.SendEvent(Constants.EventIdTookDamage, new NetworkEvent<ushort, NetworkId>(newHitPoints, origin.IsValid() ? origin.NetworkId : NetworkId.Invalid), NetworkMessageSendOption.Reliable);
        }
    }

    public void Heal(ushort heal)
    {
        if (IsNetworked && !Entity.NetworkComponent.HasAuthority())
            return;
        
        if (OnBeforeHeal != null)
            heal = OnBeforeHeal.Invoke(heal);
        
        if (_currentHitPoints.Value == MaxHitPoints || heal == 0 || HasInfiniteHitPoints)
        {
            if (heal > 0)
                OnOverHeal?.Invoke(heal);
            return;
        }

        // Any heal that gets past the guard revives, even from zero.
        _isDead = false;

        ushort newHitPoints = _currentHitPoints.Value;
        // Comparing against the remaining room avoids ushort overflow: max 100, current 80, heal
        // 50 gives room 20, overheal 30, result 100.
        if (heal >= MaxHitPoints - newHitPoints)
        {
            ushort overHeal = (ushort)(heal - (MaxHitPoints - newHitPoints));
            newHitPoints = MaxHitPoints;
            OnOverHeal?.Invoke(overHeal);
        }
        else
        {
            newHitPoints += heal;
        }
        
        StopDeathCountdown();

        // Update network var
        _currentHitPoints.Value = newHitPoints;

        // Emit signal
        OnHitPointsChange?.Invoke(newHitPoints, null);
        
        // Sync events
        
        if (IsNetworked)
        {
            Entity.NetworkComponent.SendEvent(Constants.EventIdTookDamage, new NetworkEvent<ushort, NetworkId>(newHitPoints, NetworkId.Invalid), NetworkMessageSendOption.Reliable);
        }
    }

    public void HealFull()
    {
        if (IsNetworked && !Entity.NetworkComponent.HasAuthority())
            return;
        // Invoked before the guards, so it fires even when already full.
        OnHealFull?.Invoke();
        if (_currentHitPoints.Value == MaxHitPoints || HasInfiniteHitPoints)
            return;
        _isDead = false;
        
        StopDeathCountdown();

        // Update network var
        _currentHitPoints.Value = MaxHitPoints;

        // Emit signal
        OnHitPointsChange?.Invoke(MaxHitPoints, null);

        // Sync events
        if (IsNetworked)
        {
            Entity.NetworkComponent.SendEvent(Constants.EventIdTookDamage, new NetworkEvent<ushort, NetworkId>(MaxHitPoints, NetworkId.Invalid), NetworkMessageSendOption.Reliable);
        }
    }
    
    #endregion

    #region Getters

    public ushort GetHitPoints() => _currentHitPoints.Value;

    public bool IsDead() => _isDead;

    public float GetNormalizedHitPoints()
    {
        if (HasInfiniteHitPoints)
        {
            return 1;
        }
        // 25 of 100 gives 0.25.
        return Mathf.Clamp((float)_currentHitPoints.Value / MaxHitPoints, 0, 1);
    }
    
    #endregion

    #region Private Methods
    
    /// <summary>
    /// The countdown restarts from zero on every call.
    /// </summary>
    private void StartDeathCountdown()
    {
        _passedDeathTime = 0;
        SetProcess(true);
        CheckDeath();
    }

    private void StopDeathCountdown()
    {
        _passedDeathTime = 0;
        SetProcess(false);
    }

    #endregion

    #region UnityCallWrappers

    public override void _Notification(int what) => this.ProcessNotification(what);

    #endregion
}
