/*
 * Makes a bat fly to a grounded player's position, hold still there, then dig out the voxel
 * terrain below it. On the authority, OnUpdate tracks the target's position while that player is
 * grounded. Once the bat is within MinDistanceToTarget and off cooldown, it sets the networked
 * eating flag, stops movement, freezes the body and schedules Eat after EatDelay seconds. Eat
 * undoes that pause, starts the cooldown, signals other peers to play the break sound and carves
 * the terrain. The flag's change handler plays the eat sound and switches close-range damage on
 * the movement component.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class BatEatComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public AudioClip EatSound;
    [Export] public AudioClip BreakSound;
    [Export] public float EatDelay = 1f;
    [Export] public float EatRadius = 1.5f;
    [Export] public float MinDistanceToTarget = 0.6f;
    /// <summary>
    /// In seconds; CanBite scales it to milliseconds to match Time.GetTicksMsec.
    /// </summary>
    [Export] public float EatCooldown = 2f;
    
    private NetworkVarBool _isEating = new NetworkVarBool();
    /// <summary>
    /// Milliseconds stamped by Eat; it starts at 0, so the first bite waits only until engine
    /// uptime passes the cooldown.
    /// </summary>
    private double _lastEatTime;
    
    /// <summary>
    /// Last known target position, returned to the movement component as where to fly and compared
    /// against in OnUpdate.
    /// </summary>
    private Vector3 targetEatPosition;
    
    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(_isEating, NetworkMessageSendOption.Reliable);
        _isEating.OnValueChanged += b =>
        {
            if (b)
            {
                var body = this.GetEntity<RigidBody3DEntity>();
                EatSound.Play(body.GlobalPosition);
            }
            // Extra close-range damage is off for as long as the bat is eating.
            Entity.BatFlyingMovementComponent.AllowMoreDamageCloseRange = !b;
        };
        
        Entity.DeathComponent.OnDeath += () =>
        {
            // The body is frozen while eating, and a bat killed before the delayed Eat runs would
            // otherwise stay frozen.
            this.GetEntity<RigidBody3DEntity>().Freeze = false;
        };
        
        // The movement component only chases the target while the bite cooldown has elapsed.
        Entity.BatFlyingMovementComponent.ShouldFollowTarget += () => CanBite();
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
    }

    private bool CanBite()
    {
        // With EatCooldown 2 the limit is 2000 ms; after an Eat at 10000 ms, a call at 11500
        // returns false and one at 12100 returns true.
        return Time.GetTicksMsec() - _lastEatTime > EatCooldown * 1000f;
    }
    
    public void OnDestroy()
    {
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        // Lets other peers play the break sound; the authority plays it itself in Eat.
        if (eventId == Constants.EventIdBatEat)
        {
            var body = this.GetEntity<RigidBody3DEntity>();
            BreakSound.Play(body.GlobalPosition);
        }
    }
    
    public void OnStart()
    {
        Entity.BatFlyingMovementComponent.OnTargetChange += OnTargetChange;
        Entity.BatFlyingMovementComponent.IsValidTarget += (node3D) =>
        {
            // Only players standing on the ground can be picked as targets.
            return node3D is Player player && player.FirstPersonMovementComponent.IsGrounded;
        };
        Entity.BatFlyingMovementComponent.OnGetTargetPosition += (node) =>
        {
            return targetEatPosition;
        };
    }


    public void OnUpdate(double delta)
    {
        // Only the authority decides when to bite, and the result reaches other peers through the
        // networked flag.
        if (!Entity.NetworkComponent.HasAuthority()) return;
        if (PlayerManager.Instance.AreAllPlayersPaused) return;
        
        if (Entity.BatFlyingMovementComponent.HasTarget)
        {
            if (Entity.BatFlyingMovementComponent.Target is Player player && player.IsValid() && player.FirstPersonMovementComponent.IsValid() && player.FirstPersonMovementComponent.IsGrounded)
            {
                // Refreshed only while the player is grounded, so a jumping player leaves the bat
                // heading for the last ground position.
                targetEatPosition = player.GlobalPosition;
            }
        }
        
        var root = this.GetEntity<RigidBody3DEntity>();
        
        if (Entity.BatFlyingMovementComponent.HasTarget && 
            !_isEating.Value && 
            CanBite() && 
            root.GlobalPosition.DistanceSquaredTo(targetEatPosition) < MinDistanceToTarget * MinDistanceToTarget)
        {
            _isEating.Value = true;
            Entity.BatFlyingMovementComponent.MovementEnabled = false;
            root.Freeze = true;
            
            WaitJob.Create((j) =>
            {
                // Eat is skipped if the body is gone or the bat died during the delay.
                if (root.IsValid() && !Entity.DeathComponent.IsDead())
                {
                    Eat();
                }
            }, EatDelay);
        }
    }

    private void Eat()
    {
        var root = this.GetEntity<RigidBody3DEntity>();
        _isEating.Value = false;
        Entity.BatFlyingMovementComponent.MovementEnabled = true;
        root.Freeze = false;
        // The cooldown counts from the end of the eat, not from its start.
        _lastEatTime = Time.GetTicksMsec();
        Entity.NetworkComponent.SendEvent(Constants.EventIdBatEat, new NetworkEvent(), NetworkMessageSendOption.Reliable, "Constants.EventIdBatEat");
        BreakSound.Play(root.GlobalPosition);
        // The material found below the bat is passed on so the dug terrain matches it.
        ProceduralCaveComponent.Instance.VoxelField.RaycastMaterialId(root.GlobalPosition, Vector3.Down, out var matId);
        ExplosionManager.Instance.DoShovel(root.GlobalPosition, Vector3.Up, matId, EatRadius);
    }

    private void OnTargetChange(Node3D obj)
    {
        // Invalid targets are ignored, and the previous eat position is kept.
        if (!obj.IsValid()) return;
        targetEatPosition = obj.GlobalPosition;
    }
}
