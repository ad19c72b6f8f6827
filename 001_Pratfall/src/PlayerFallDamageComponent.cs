/*
 * Detects hard landings on a player's rigid body during physics ticks and turns them into damage,
 * bounces, material effects and wind audio. Each tick on the authoritative peer, OnPhysicsUpdate
 * shifts the stored velocity history and then ResolveFallDamage compares the previous tick's
 * vertical velocity with the current one to spot a landing. Both methods share the two velocity
 * fields, so anything that zeroes them (reset, clear, a skipped landing) cancels detection of an
 * impact in progress. Registration as a physics-update lifecycle handler and a level-load
 * subscription tie it into the game loop.
 */
using System;
using System.Runtime.CompilerServices;
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerFallDamageComponent : Node3D, IComponent, ILifecycleHandler
{
    [Export] public float VelocityThreshold = 10f;
    [Export] public float AboveBounceThreshold = 2f;
    [Export] public float DamagePerVelocity = 15f;
    [Export] public float UnconsciousDamageThreshold = 40f;

    [Export]
    public AudioClip DamageSound;

    /// <summary>
    /// Optional hook that receives the entity, its pre-impact velocity and the computed damage, and
    /// returns the damage actually applied.
    /// </summary>
    public Func<IEntity, Vector3, float, float> OnBeforeDamage;

    /// <summary>
    /// Velocity seen on the most recent tick; shifted into _previousLastLinearVelocity before being
    /// overwritten.
    /// </summary>
    private Vector3 _lastLinearVelocity;
    private Vector3 _previousLastLinearVelocity;

    public void OnStart()
    {
        // Subscribed here and removed in OnDestroy so a level load resets velocity history instead
        // of registering as an impact.
        LevelManager.Instance.OnPostLevelLoad += OnPostLevelLoad;
    }

    public void OnDestroy()
    {
        LevelManager.Instance.OnPostLevelLoad -= OnPostLevelLoad;
    }

    private void OnPostLevelLoad()
    {
        ResetFallDamage();
    }

    public void OnPhysicsUpdate(double delta)
    {
        //only simulate fall damage on the server
        if(!Entity.NetworkComponent.HasAuthority()) return;
        if(!WorldEntity.Instance.IsValid()) return;


        var rigidBody = this.GetEntity<RigidBody3D>();

        // A frozen body is skipped entirely, so its velocity history stays as it was until it
        // unfreezes.
        if (rigidBody.Freeze)
        {
            return;
        }

        var currentVelocity = rigidBody.LinearVelocity;
        // Shift order matters: after these lines the previous field holds last tick's velocity,
        // which ResolveFallDamage compares against the live velocity.
        _previousLastLinearVelocity = _lastLinearVelocity;
        _lastLinearVelocity = currentVelocity;

        ResolveFallDamage();


        // While spectating, the value is forced to 0, which remaps below the range and clamps to
        // the quietest volume.
        float minusVelocityYClamped = -currentVelocity.Y;
        if (PlayerHudController.Instance.CanSpectateOtherPlayer())
        {
            minusVelocityYClamped = 0;
        }
        // Maps downward speed 4..10 onto -50..-10 dB; falling at 7 gives -30 dB, and anything
        // outside is clamped.
        minusVelocityYClamped = Mathf.Clamp(Mathf.Remap(minusVelocityYClamped, 4, 10, -50, -10), -50, -10);
        // Leaves the wind volume unchanged if the remap produced NaN.
        if (!float.IsNaN(minusVelocityYClamped))
        {
            WorldEntity.Instance.WindAudio.VolumeDb = minusVelocityYClamped;
        }
    }

    /// <summary>
    /// Unlike ClearFallDamage, this also stops the body, so no momentum carries over to trigger a
    /// landing afterwards.
    /// </summary>
    public void ResetFallDamage()
    {
        this.GetEntity<RigidBody3D>().LinearVelocity = Vector3.Zero;
        _previousLastLinearVelocity = Vector3.Zero;
        _lastLinearVelocity = Vector3.Zero;
    }

    public void ClearFallDamage()
    {
        _previousLastLinearVelocity = Vector3.Zero;
        _lastLinearVelocity = Vector3.Zero;
    }

    /// <summary>
    /// Uses the previous tick's velocity; multiplier scales the threshold, e.g. 2 requires falling
    /// at 20 or faster with the default.
    /// </summary>
    public bool IsFalling(float multiplier = 1)
    {
        return _previousLastLinearVelocity.Y <= -VelocityThreshold * multiplier;
    }

    private void ResolveFallDamage()
    {
        var rigidBody = this.GetEntity<RigidBody3D>();
        if (!rigidBody.IsValid() || !ProceduralCaveComponent.Instance.IsValid()) return;

        var lastVelocity = rigidBody.LinearVelocity;

        bool isBelowThreshold = false;
        bool isAboveBounceThreshold = false;

        // A landing is a crossing: last tick was at or past the threshold downward, this tick is
        // slower. With threshold 10, -14 then -1 triggers.
        if (_previousLastLinearVelocity.Y <= -VelocityThreshold && lastVelocity.Y > -VelocityThreshold)
        {
            isBelowThreshold = true;
        }
        
        if (_previousLastLinearVelocity.Y <= -AboveBounceThreshold && lastVelocity.Y > -AboveBounceThreshold)
        {
            isAboveBounceThreshold = true;
        }

        if (!isBelowThreshold && !isAboveBounceThreshold) return;

        var velocityY = -_previousLastLinearVelocity.Y;

        float totalDamageRaw = 0;
        if(isBelowThreshold)
        {
            // Damage scales with speed beyond the threshold: falling at 14 gives (14 - 10) * 15 =
            // 60 before game-setting multipliers.
            totalDamageRaw = (float)(velocityY - VelocityThreshold) * DamagePerVelocity;
            var fallDamage = CustomGameManager.GetGameSettings(CustomGameSettings.FallDamage, CustomGameSettingsOffLowDefaultHigh.Default);
            if (fallDamage == CustomGameSettingsOffLowDefaultHigh.Off)
            {
                totalDamageRaw = 0;
            }
            if (fallDamage == CustomGameSettingsOffLowDefaultHigh.Low)
            {
                totalDamageRaw *= CustomGameManager.FallDamageLowMultiplier;
            } 
            if(fallDamage == CustomGameSettingsOffLowDefaultHigh.High)
            {
                totalDamageRaw *= CustomGameManager.FallDamageHighMultiplier;
            }
        }
        
        MaterialConfig materialConfig = null;
        if(ProceduralCaveComponent.Instance.IsValid() && ProceduralCaveComponent.Instance.VoxelField != null)
        {

            // Short ray from just above the body's position down through its base to find the
            // voxel material it landed on.
            var hitMaterial = ProceduralCaveComponent.Instance.VoxelField.RaycastMaterialId(rigidBody.GlobalPosition + Vector3.Up * 0.05f, Vector3.Down * 0.1f, out var materialId);
            if (hitMaterial)
            {
                materialConfig = ProceduralCaveComponent.Instance.GetMaterialForId(materialId);
            }
            
            // The stat event is sent for every detected landing or bounce here, even when damage
            // is zero.
            GameEventBus.Instance.SendEvent(GameplayTags.Stats_Gameplay_Fall_Damage,
                new GameEvent<IEntity, float, MaterialConfig>(Entity,
                    totalDamageRaw, materialConfig));
            

            if (hitMaterial)
            {
                if (materialConfig.Bounce > 0 && isAboveBounceThreshold)
                {

                    // Negating the reflection flips only the vertical part, so falling at (3, -8,
                    // 0) yields (3, 8, 0); multiplying by mass makes the velocity change
                    // independent of mass.
                    Vector3 bounceDirection = -_previousLastLinearVelocity.Reflect(Vector3.Up);
                    var impulse = bounceDirection * materialConfig.Bounce * rigidBody.Mass;
                    rigidBody.ApplyCentralImpulseSafe(impulse);
                }

                if (materialConfig.Damage > 0)
                {
                    Entity.PlayerContactDamageComponent.ApplyDamageFrom(materialConfig, true);
                }

                //we don't want to apply fall damage if the material doesn't want us to, skip
                if (isBelowThreshold && !materialConfig.FallDamage)
                {
                    materialConfig.LandingSound.Play(rigidBody.GlobalPosition);
                    _previousLastLinearVelocity = Vector3.Zero;
                    _lastLinearVelocity = Vector3.Zero;
                    return;
                }
            }
        }

        if (OnBeforeDamage != null)
        {
            totalDamageRaw = OnBeforeDamage.Invoke(Entity, _previousLastLinearVelocity,totalDamageRaw);
        }

        // The ushort cast truncates, so damage under 1 does nothing; bounce-only impacts never
        // deal damage.
        if ((ushort) totalDamageRaw > 0 && isBelowThreshold)
        {
             Entity.HitPointsComponent.TakeDamage((ushort) totalDamageRaw);
             // Compared against the post-hook float value, so OnBeforeDamage can also prevent the
             // unconscious state.
             if (totalDamageRaw >= UnconsciousDamageThreshold &&
                 CustomGameManager.GetGameSettings(CustomGameSettings.FallRagdoll, true))
             {
                 Entity.PlayerUnconsciousComponent.SetUnconsciousFor(3);
             }
            DamageSound.Play(rigidBody.GlobalPosition);
            _previousLastLinearVelocity = Vector3.Zero;
            _lastLinearVelocity = Vector3.Zero;
            PlayerHudController.Instance.ShowDamageVignette(0.5f);
        }
    }

    public override void _Notification(int what)
    {
        this.ProcessNotification(what);
    }

    #region IComponent

    private IEntity _internalEntity;
    /// <summary>
    /// Lazily resolved through EcsHelper and cached in _internalEntity.
    /// </summary>
    public IEntity Entity => EcsHelper.GetEntityRef(ref _internalEntity, this);

    public T GetEntity<T>() where T : class
    {
        return Entity.CastEntityTo<T>();
    }

    public ComponentType GetComponentType()
    {
        return ComponentType.PlayerFallDamageComponent;
    }

    public void RegisterComponent()
    {
        EcsHelper.RegisterComponent(this);
    }

    #endregion

    #region LifecycleHandler

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType()
    {
        // Selects the physics update path, which is what drives OnPhysicsUpdate.
        return LifecycleUpdateType.PhysicUpdate;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what)
    {
        LifecycleHelper.ProcessNotification(this, this, what);
    }

    #endregion
}
