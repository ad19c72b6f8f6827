/*
 * Gives the player one extra jump in mid-air while this buff is enabled. On the peer with
 * authority, each physics tick that finds the player on the ground clears the used flag and
 * records the time. The movement component calls CanDoubleJump to ask whether an air jump is
 * allowed, and calls OnJump after a jump. OnJump uses up the air jump, clears fall damage, plays
 * the effect here and sends a reliable event so other peers play it too. OnStart subscribes these
 * handlers and OnDestroy removes them.
 */
using System;
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerBuffComponent_DoubleJump : PlayerBuffComponentBase, IComponent, ILifecycleHandler
{
    /// <summary>
    /// Seconds. CanDoubleJump multiplies it by 1000 to compare with the milliseconds since the
    /// player was last grounded, and compares it unscaled with TimeSinceLastJump.
    /// </summary>
    [Export] public float DoubleJumpMaxTimeSinceJump = 2f;
    [Export] public Node3D Shoes;
    [Export] public PackedScene JumpParticles;
    [Export] public AudioClip DoubleJumpSound;
    private bool _hasDoubleJumped;
    /// <summary>
    /// Milliseconds from Time.GetTicksMsec, refreshed on every authority physics tick while
    /// grounded.
    /// </summary>
    private ulong _timeOfLastGround;

    public override void _Ready()
    {
        RegisterNetworkVars(Entity);
    }

    public void OnStart()
    {
        RegisterEvents();
        Entity.FirstPersonMovementComponent.OnJump += OnJump;
        Entity.FirstPersonMovementComponent.CanDoubleJump += CanDoubleJump;
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
    }

    public void OnDestroy()
    {
        UnregisterEvents();
        Entity.FirstPersonMovementComponent.OnJump -= OnJump;
        Entity.FirstPersonMovementComponent.CanDoubleJump -= CanDoubleJump;
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdDoubleJump)
        {
            PlayDoubleJumpEffect();
        }
    }

    public override void _PhysicsProcess(double delta)
    {
        base._PhysicsProcess(delta);

        if (!IsEnabled)
        {
            return;
        }

        // Only the authority tracks grounding, so the flag and timestamp change only on that peer.
        if (!Entity.NetworkComponent.HasAuthority())
        {
            return;
        }

        // Reset when grounded
        if (Entity.FirstPersonMovementComponent.IsGrounded)
        {
            _hasDoubleJumped = false;
            _timeOfLastGround = Time.GetTicksMsec();
        }
    }

    private void OnJump(bool isCayoteTime)
    {
        if (!IsEnabled)
        {
            return;
        }

        if (!Entity.NetworkComponent.HasAuthority())
        {
            return;
        }

        // A jump from the ground or in coyote time is the normal jump, so it makes the air jump
        // available again instead of using it up.
        if (Entity.FirstPersonMovementComponent.IsGrounded || isCayoteTime)
        {
            _hasDoubleJumped = false;
            return;
        }

        // Double jump in air
        _hasDoubleJumped = true;
        Entity.PlayerFallDamageComponent.ClearFallDamage();
        PlayDoubleJumpEffect();

        if (Entity.NetworkComponent.HasAuthority())
        {
            // The effect was already played above, so this event is only for the other peers,
            // which play it through OnNetworkEventReceived.
            Entity.NetworkComponent.SendEvent(Constants.EventIdDoubleJump, new NetworkEvent(), NetworkMessageSendOption.Reliable);
        }
    }

    private void PlayDoubleJumpEffect()
    {
        var body = Entity as RigidBody3D;
        DoubleJumpSound.Play(body.GlobalPosition);

        var jumpParticles = JumpParticles.Instantiate() as GpuParticles3D;
        AddChild(jumpParticles);
        jumpParticles.GlobalPosition = GetGlobalPosition();
        jumpParticles.Emitting = true;

        // Frees the particles one second after their lifetime ends. The IsValid check skips nodes
        // that were already freed.
        WaitJob.Create(
            _ =>
            {
                if (jumpParticles.IsValid())
                {
                    jumpParticles.QueueFree();
                }
            },
            jumpParticles.Lifetime + 1);
    }

    private bool CanDoubleJump()
    {
        if (!IsEnabled)
        {
            return false;
        }

        // With the limit at 2, grounded 1500 ms ago: 1500 < 2000, so the jump is allowed if not
        // yet used. At 2500 ms it is allowed only if TimeSinceLastJump is under 2.
        return !_hasDoubleJumped && ((float)(Time.GetTicksMsec() - _timeOfLastGround) < DoubleJumpMaxTimeSinceJump * 1000 || Entity.FirstPersonMovementComponent.TimeSinceLastJump < DoubleJumpMaxTimeSinceJump);
    }

    protected override void OnEffectStart()
    {
        Shoes.SetVisible(true);
    }

    protected override void OnEffectEnd()
    {
        Shoes.SetVisible(false);
    }

    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }
}
