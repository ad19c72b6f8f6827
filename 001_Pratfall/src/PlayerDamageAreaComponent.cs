/*
 * Deals damage and knockback to a player that touches this entity, through either the entity's
 * contact listener or an optional Area3D trigger; both routes feed HandleCollision. A networked
 * flag records that a hit happened, so with DisableOnDamage set the component stops after its
 * first hit. The hit sound plays wherever the collision is seen, but damage, knockback and the
 * optional self-kill run only on the peer holding authority over the player.
 */
using System.ComponentModel;
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerDamageAreaComponent : Node, IComponent
{
    [Export] public AudioClip HitSound = null!;
    [Export] public Area3D Trigger = null!;
    [Export] public ushort Damage = 20;
    [Export] public bool KillSelfOnHit = false;
    [Export] public float KnockbackPower = 10.0f;
    [Export] public bool ReflectOffGround = false;
    [Export] public bool DisableOnDamage = true;

    /// <summary>
    /// Sent reliably when a network component exists, so every peer sees the hit flag and stops
    /// after the first hit.
    /// </summary>
    private NetworkVarBool _appliedDamage = new(false);
    public void OnReady()
    {
        if (Entity.ContactListenerComponent.IsValid())
        {
            Entity.ContactListenerComponent.OnNewContact += OnNewContact;
        }
        if (Entity.NetworkComponent.IsValid())
        {
            Entity.NetworkComponent.RegisterVar(_appliedDamage, NetworkMessageSendOption.Reliable);
        }
        else
        {
            // With no network component the flag stays local, so its missing-component error is
            // switched off.
            _appliedDamage.EmitNetworkComponentError = false;
        }
        if (Trigger.IsValid())
        {
            Trigger.BodyEntered += (body) => { HandleCollision(body); };
        }
    }

    public void OnDestroy()
    {
        if (Entity.ContactListenerComponent.IsValid())
        {
            Entity.ContactListenerComponent.OnNewContact -= OnNewContact;
        }
    }

    private void OnNewContact(PhysicsContact obj)
    {
        HandleCollision(obj.Body);
    }

    private void HandleCollision(Node3D body)
    {
        if (_appliedDamage.Value && DisableOnDamage)
        {
            return;
        }

        // The flag is set for any body that collides, not only players, but only on the peer with
        // authority over this entity.
        if (Entity.NetworkComponent.IsValid()
        && Entity.NetworkComponent.HasAuthority())
        {
            _appliedDamage.Value = true;
        }

        if (body is Player player && player.IsValid())
        {
            Node3D parentNode = this.GetEntity<Node3D>();
            HitSound.Play(parentNode.GlobalPosition);
            if (player.NetworkComponent.HasAuthority())
            {
                if (Damage > 0)
                {
                    player.HitPointsComponent.TakeDamage(Damage);
                }

                Vector3 dir = (player.GlobalPosition - parentNode.GlobalPosition);
                dir.Y = 0f;
                // If the player is straight above, this gives a zero vector, and the lift below
                // turns it into (0, 1, 0).
                dir = dir.Normalized();

                Vector3 finalImpulseDir = dir;
                // The horizontal direction gets a fixed upward tilt: (1, 0, 0) becomes (1, 0.5,
                // 0), which normalizes to about (0.894, 0.447, 0).
                finalImpulseDir.Y = 0.5f;
                finalImpulseDir = finalImpulseDir.Normalized();
                if (ReflectOffGround && player.FirstPersonMovementComponent.IsGrounded)
                {
                    finalImpulseDir = (player.GlobalPosition - parentNode.GlobalPosition).Slide(player.FirstPersonMovementComponent.GroundNormal);
                    finalImpulseDir = finalImpulseDir.Normalized();
                }

                // Scaling by mass makes the velocity change about KnockbackPower along the chosen
                // direction, whatever the player weighs.
                player.ApplyCentralImpulseSafe(finalImpulseDir * player.Mass * KnockbackPower);
                if (KillSelfOnHit)
                {
                    Entity.DeathComponent.Kill();
                }
            }
        }
    }

    public override void _Notification(int what) => this.ProcessNotification(what);
}
