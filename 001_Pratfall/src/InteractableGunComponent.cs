/*
 * Turns a held rigid-body item into a gun whose ammo count is a network variable; its change
 * handler updates the label and shows one ammo node per remaining round. OnStart gives the count
 * its starting value on the authority and subscribes to the interactable's primary action. Every
 * peer plays the shot sound and particles, but only the authority lowers ammo, records the shot
 * time and calls Shoot. Shoot spawns a networked projectile, aims it along the holder's hold
 * transform, and re-aims it from Origin toward a raycast hit point when Origin is set.
 */
using System.ComponentModel;
using Godot;
using Godot.Bridge;
using Godot.Collections;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
[RequireComponent<NetworkComponent>]
public partial class InteractableGunComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public InteractableComponent Interactable;

    [Export] public int Ammo = 3;
    /// <summary>
    /// Holds 0 until the authority copies Ammo into it in OnStart; other peers receive changes over
    /// the reliable channel.
    /// </summary>
    private readonly NetworkVarInt _currentAmmo = new(0);

    [Export] public PackedScene ProjectileScene;
    [Export] public float Power = 10.0f;
    
    [Export] public Label3D AmmoLabel;
    
    [Export] public Node3D[] AmmoNodes;

    [Export] public Node3D Origin;
    
    [Export] public AudioClip ShootAudio;
    [Export] public AudioClip EmptyAudio;

    [Export] public GpuParticles3D ShootParticles;

    [Export] public float InfiniteAmmoCooldown = 0.5f;

    /// <summary>
    /// Compared with Time.GetTicksMsec, so it holds milliseconds even though the cooldown is set in
    /// seconds.
    /// </summary>
    private double _lastShootTime = 0.0f;

    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(_currentAmmo, NetworkMessageSendOption.Reliable);

        _currentAmmo.OnValueChanged += newValue =>
        {
            AmmoLabel.Text = $"{newValue}";
            if (AmmoNodes != null)
            {
                for (var i = 0; i < AmmoNodes.Length; i++)
                {
                    // A node stays visible only while its index is below the remaining ammo; with
                    // three nodes and one round left, only index 0 is shown.
                    AmmoNodes[i].Visible = i < newValue;
                }
            }
        };
    }

    public void OnStart()
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            _currentAmmo.Value = Ammo;
        }
            
        Interactable.OnPrimaryAction += (_, _) =>
        {        
            var infiniteAmmo = CustomGameManager.GetGameSettings(CustomGameSettings.InfiniteAmmo, false);
            // The cooldown only applies with infinite ammo, since nothing else limits firing then;
            // 0.5 seconds becomes 500 ms here.
            if (infiniteAmmo && Time.GetTicksMsec() - _lastShootTime < InfiniteAmmoCooldown * 1000)
            {
                return;
            }

            var entity = this.GetEntity<RigidBody3D>();
            if (_currentAmmo.Value > 0)
            {
                ShootAudio.Play(entity.GlobalPosition);
                
                ShootParticles.Emitting = true;
                    
                // Non-authority peers stop after the local effects, so only the authority spawns a
                // projectile.
                if (!Entity.NetworkComponent.HasAuthority())
                {
                    return;
                }

                // With infinite ammo the count never falls, so the check above always passes and
                // only the cooldown spaces out shots.
                if (!infiniteAmmo)
                {
                    _currentAmmo.Value--;
                }

                _lastShootTime = Time.GetTicksMsec();
                Shoot();
            }
            else
            {
                EmptyAudio.Play(entity.GlobalPosition);
            }
        };
    }

    private void Shoot()
    {
        if (!Interactable.IsValid() || !Interactable.CurrentInteractableHolder.IsValid())
        {
            return;
        }

        var entity = this.GetEntity<RigidBody3D>();

        var projectile = Network.ComponentManager.SpawnNetworkPrefab(ProjectileScene).RootNode as RigidBody3DEntity;
        var holderEntity = Interactable.CurrentInteractableHolder.GetEntity<RigidBody3DEntity>();
        var holderEntityPosition = Interactable.CurrentInteractableHolder.HoldTransform;

        projectile.GlobalPosition = holderEntityPosition.GlobalPosition;
        // Exceptions for the gun and its holder keep the new projectile from colliding with them
        // at spawn.
        projectile.AddCollisionExceptionWith(entity);
        projectile.AddCollisionExceptionWith(holderEntity);

        projectile.LookAtSafe(projectile.GlobalPosition - holderEntityPosition.GlobalBasis.Z);

        // Adding the holder's velocity makes the projectile inherit the shooter's motion.
        projectile.LinearVelocity = holderEntityPosition.GlobalBasis.Z * Power + holderEntity.LinearVelocity;

        if (Origin.IsValid())
        {
            // The ray reaches 100 units along the hold direction; on a miss the target falls back
            // to a point 50 units along that direction.
            if (!PhysicsHelper.RaycastGround(entity.GetWorld3D().DirectSpaceState, holderEntityPosition.GlobalPosition,
                    holderEntityPosition.GlobalPosition + holderEntityPosition.GlobalBasis.Z * 100.0f,
                    out var hitPosition, out var normal, out var collider))
            {
                hitPosition = holderEntityPosition.GlobalPosition + holderEntityPosition.GlobalBasis.Z * 50.0f;
            }

            // The spawn point and aim set above are replaced, so the projectile starts at Origin
            // and flies toward the hit point.
            projectile.GlobalPosition = Origin.GlobalPosition;
            projectile.AddCollisionExceptionWith(entity);
            projectile.AddCollisionExceptionWith(holderEntity);

            projectile.LookAtSafe(projectile.GlobalPosition - (hitPosition - projectile.GlobalPosition).Normalized());

            var direction = (hitPosition - projectile.GlobalPosition).Normalized();
            projectile.LinearVelocity = direction * Power + holderEntity.LinearVelocity;
        }

        // Projectiles that have an explosion component start their detonation as soon as they are
        // fired.
        if (projectile.ExplosionComponent.IsValid())
        {
            projectile.ExplosionComponent.StartDetonation();
        }

        if (projectile.GenerateSpikeOnBounceComponent.IsValid())
        {
            projectile.GenerateSpikeOnBounceComponent.Activate();
        }
    }
}
