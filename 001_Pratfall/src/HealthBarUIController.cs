/*
 * Draws a health bar and a trailing damage indicator for a target entity, falling back to the
 * local player when that target is not valid. Each frame, _Process compares total health with the
 * last value it saw. A change records where the damage trail starts and restarts a delay. When the
 * delay runs out, a lerp job pulls the trail down to the current value over
 * DamageIndicatorDuration. Both bars are sized by SetTextureRectProgress as mask controls measured
 * against ReferenceBar, and AnimateSize relies on the size captured in OnStart.
 */
using Godot;

[GlobalClass]
public partial class HealthBarUIController : Control, ILifecycleHandler
{
    [Export] public Control            ReferenceBar;
    [Export] public Control            HitPointsBar;
    [Export] public Control            DamageIndicator;
    [Export] public Control            SizeAnimationContainer;
    [Export] public Label              Label;
    [Export] public bool               IsHorizontal                 = false;
    [Export] public float              DamageIndicatorDuration      = 0.2f;
    [Export] public float              DamageIndicatorDelay         = 1.0f;
    
    private IEntity _targetEntity;
    
    private ushort _lastHitPoints              = 0;
    private ushort _hitPointsAtStartOfDamage   = 0;
    private bool   _isInitialized              = false;
    private float  _damageIndicatorDelay       = 0;
    
    private JobHandle _lerpJob = JobHandle.Invalid;
    
    // Size animation
    private Vector2    _initialSize;
    

    public void OnStart() 
    {
        _initialSize = SizeAnimationContainer.Size;
    }
    
    private IEntity GetTargetEntity()
    {
        return _targetEntity.IsEntityValid() ? _targetEntity : Player.LocalPlayer;
    }

    public void SetTargetEntity(IEntity entity)
    {
        if (ReferenceEquals(_targetEntity, entity))                 return;
        // With no target set, the local player is already the fallback, so assigning it would only
        // reset the indicator state.
        if ((_targetEntity == null) && (entity == Player.LocalPlayer)) return;
        
        _targetEntity    = entity;
        // The baseline is reset so a new target does not show a damage trail left over from the
        // previous entity's health.
        _lastHitPoints   = GetTotalHealth();
        _hitPointsAtStartOfDamage = _lastHitPoints;
        
        _damageIndicatorDelay = 0;
        StopLerpJob();
    }

    private void SetTextureRectProgress(Control mask, ushort fromHitPoints, ushort toHitPoints)
    {
        // Health is turned into fractions of max health, clamped to 0..1; with max 100, from 30
        // and to 80 give 0.3 and 0.8.
        float from = Mathf.Clamp(fromHitPoints / (float)GetMaxHealth(), 0.0f, 1.0f);
        float to   = Mathf.Clamp(toHitPoints   / (float)GetMaxHealth(), 0.0f, 1.0f);

        if (IsHorizontal)
        {
            // With a reference width of 200 and fractions 0.3 to 0.8, the mask is 100 wide at x
            // 60.
            mask.Size = new Vector2(ReferenceBar.Size.X * (to-from), mask.Size.Y);
            mask.Position = new Vector2( ReferenceBar.Size.X * from, mask.Position.Y);
        }
        else
        {
            mask.Size = new Vector2(mask.Size.X, ReferenceBar.Size.Y * (to-from));
            // Vertical bars fill from the bottom; with height 200 and fractions 0.3 to 0.8, size
            // is 100 and y is 140 - 100 = 40.
            mask.Position = new Vector2(mask.Position.X, ReferenceBar.Size.Y * (1f-from)- mask.Size.Y);
        }
        
        // We have to reset mask size to counteract parent scaling.
        Control child = (Control)mask.GetChild(0);
        // The child keeps the full reference size and is offset by minus the mask position, so it
        // stays aligned with ReferenceBar while the mask crops it.
        child.Size = ReferenceBar.Size;
        child.Position = -mask.Position;
    }

    private void StopLerpJob()
    {
        Job.Cancel(ref _lerpJob);
    }
    
    
    /// <summary>
    /// These debug actions heal or damage whatever GetTargetEntity returns, including the
    /// local-player fallback.
    /// </summary>
    [DebugAction("Player")]  
    public void AddHealth()
    {
        GetTargetEntity().HitPointsComponent.Heal(10);
    }
    
    [DebugAction("Player")]  
    public void AddDamage()
    {
        GetTargetEntity().HitPointsComponent.TakeDamage(10, null);
    }
    
    [DebugAction("Player")]  
    public void AddDamageBig()
    {
        GetTargetEntity().HitPointsComponent.TakeDamage(90, null);
    }

    public override void _Process(double delta)
    {
        if (!Player.LocalPlayer.IsValid()) return;
        // On the first valid frame, current health is recorded so the starting value is not
        // treated as damage.
        if (!_isInitialized && GetTargetEntity().IsEntityValid())
        {
            _lastHitPoints                           = GetTotalHealth();
            _isInitialized = true;
        }

        if (_lastHitPoints != GetTotalHealth())
        {
            // Inside an active delay, the higher earlier baseline is kept, so 100→80→60 within one
            // delay shows one trail from 60 up to 100.
            if (_damageIndicatorDelay == 0 || _hitPointsAtStartOfDamage < _lastHitPoints)
            {
                _hitPointsAtStartOfDamage = _lastHitPoints;                
            }
            
            StopLerpJob();
            // Every health change restarts the full delay, so the trail only starts shrinking
            // after changes stop.
            _damageIndicatorDelay = DamageIndicatorDelay;
            _lastHitPoints        = GetTotalHealth();
        }

        if (_damageIndicatorDelay > 0)
        {
            _damageIndicatorDelay -= (float)delta;

            if (_damageIndicatorDelay <= 0)
            {
                _damageIndicatorDelay = 0.0f;
                // The start value is copied before the job starts because the callback overwrites
                // _hitPointsAtStartOfDamage on every tick. It reads _lastHitPoints live, and the
                // completion callback clears the handle.
                ushort from = _hitPointsAtStartOfDamage;
                StopLerpJob();

                _lerpJob = LerpJob.Create((LerpJob j, float delta2) =>
                {
                    _hitPointsAtStartOfDamage = (ushort)Mathf.Lerp(from, _lastHitPoints, delta2);
                }, (j) => { _lerpJob = JobHandle.Invalid; }, DamageIndicatorDuration);
            }
        }

        var targetEntity = GetTargetEntity();
        var targetHitPointsComponent = targetEntity.HitPointsComponent;
        
        // HitPointsBar covers hit points only, while the indicator spans from total health, which
        // includes food, up to the trail baseline.
        SetTextureRectProgress(HitPointsBar, 0, targetHitPointsComponent.GetHitPoints());
        SetTextureRectProgress(DamageIndicator, GetTotalHealth(), _hitPointsAtStartOfDamage);

    }

    private ushort GetTotalHealth()
    {
        var targetEntity = GetTargetEntity();
        var targetHitPointsComponent = targetEntity.HitPointsComponent;
        if (targetEntity.PlayerHealthComponent.IsValid())
        {
            return (ushort)(targetHitPointsComponent.GetHitPoints() + targetEntity.PlayerHealthComponent.FoodValue);
        }
        
        return targetHitPointsComponent.GetHitPoints();
    }
    
    private ushort GetMaxHealth()
    {
        var targetEntity = GetTargetEntity();
        var targetHitPointsComponent = targetEntity.HitPointsComponent;
        if (targetEntity.PlayerHealthComponent.IsValid())
        {
            // Max health adds MaxFoodValue whenever total health adds FoodValue, so both bars are
            // fractions of the same combined scale.
            return (ushort)(targetHitPointsComponent.MaxHitPoints + targetEntity.PlayerHealthComponent.MaxFoodValue);
        }
        
        return targetHitPointsComponent.MaxHitPoints;
    }

    public void AnimateSize(float from, float to, float duration)
    {
        SizeAnimationContainer.Size = _initialSize;
        
        Vector2 size = _initialSize;
        SizeAnimationContainer.Size = new Vector2(from, size.Y);
        // This job is not stored, so overlapping calls all run. The IsValid check stops ticks from
        // touching this node once it is no longer valid.
        LerpJob.Create((j, p) =>
        {
            if (!this.IsValid()) return;
            float s = Mathf.Lerp(from, to, p);
            SizeAnimationContainer.SetCustomMinimumSize(new Vector2(s, size.Y));
        }, null, duration);
    }
    
    public override void _Notification(int what)
    {
        this.ProcessNotification(what);
    }
        
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;
}
