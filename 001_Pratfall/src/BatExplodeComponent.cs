/*
 * Lights a bat's fuse on the authority, either when a pickaxe hits it or when its flying target
 * comes within DistanceToExplode. Lighting it only sets a reliably networked flag. The flag's
 * change handler then starts or stops detonation on the explosion component and switches the fuse
 * sound and particles to match. When the explosion fires, the fuse effects stop and the authority
 * kills the entity.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class BatExplodeComponent : Node, IComponent, ILifecycleHandler
{
    /// <summary>
    /// Distance from target to explode
    /// </summary>
    [Export] public float DistanceToExplode = 3f;
    [Export] public float GravityScale = 0.5f;
    
    
    /// <summary>
    /// True once the fuse is lit; the shown code only ever sets it to true.
    /// </summary>
    private NetworkVarBool _hasTarget = new NetworkVarBool();
    
    
    [Export] public AudioStreamPlayer3D FuseAudioPlayer;
    [Export] public GpuParticles3D FuseParticles;
    
    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(_hasTarget, NetworkMessageSendOption.Reliable);
        _hasTarget.OnValueChanged += (b =>
        {
            if (b)
            {
                Entity.ExplosionComponent.StartDetonation();
                FuseAudioPlayer.Play();
                
                // The particles are optional; a missing node just skips the visual effect.
                if (FuseParticles.IsValid())
                {
                    FuseParticles.Emitting = true;
                }
            }
            else
            {
                Entity.ExplosionComponent.StopDetonation();
                FuseAudioPlayer.Stop();
                if (FuseParticles.IsValid())
                {
                    FuseParticles.Emitting = false;
                }
            }

        });
    }

    public void OnStart()
    {
        Entity.ExplosionComponent.OnExplosion += cmp =>
        {
            FuseAudioPlayer.Stop();
            if (FuseParticles.IsValid())
            {
                FuseParticles.Emitting = false;
            }
            if (Entity.NetworkComponent.HasAuthority())
            {
                // Only the authority kills the entity, so the death happens once and is not
                // repeated on every peer.
                Entity.DeathComponent.Kill();
            }
         };
        Entity.PickaxeHittableComponent.OnHit += (hitPoint, player) =>
        {
            if (Entity.NetworkComponent.HasAuthority())
            {
                // A pickaxe hit lights the fuse whatever the distance to the target.
                _hasTarget.Value = true;
            }
        };
        
    }

    public void OnUpdate(double delta)
    {
        // While all players are paused, no proximity check runs, so the fuse cannot be lit by
        // distance.
        if (PlayerManager.Instance.AreAllPlayersPaused) return;
        if (Entity.NetworkComponent.HasAuthority())
        {
            if (Entity.BatFlyingMovementComponent.HasTarget)
            {
                if (Entity.BatFlyingMovementComponent.Target.IsValid())
                {
                    var selfNode = this.GetEntity<Node3D>();
                    if (selfNode.IsValid())
                    {
                        // This is a plain distance check: with the default of 3, a target 2.9
                        // units away lights the fuse and one 3.0 units away does not.
                        if (Entity.BatFlyingMovementComponent.Target.GlobalPosition.DistanceTo(selfNode.GlobalPosition) < DistanceToExplode)
                        {
                            _hasTarget.Value = true;
                        }
                    }
                }
            }
        }
    }
}
