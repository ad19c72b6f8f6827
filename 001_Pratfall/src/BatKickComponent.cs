/*
 * Knocks a player away from this entity when they touch it. The push is a mass-scaled impulse
 * tilted upward, and it also leaves the player unconscious and plays a hit sound. A shared
 * timestamp enforces a cooldown between kicks. Contacts are ignored while the entity is dead or
 * all players are paused. OnStart must run first to subscribe to contacts.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class BatKickComponent : Node, IComponent
{
    [Export] public float KickForce = 10f;
    [Export] public float KickCooldown = 3f;
    [Export] public AudioClip HitSound;

    private ulong _lastKickTime = 0;

    public void OnStart()
    {
        Entity.ContactListenerComponent.OnNewContact += OnNewContact;
    }

    private void OnNewContact(PhysicsContact contact)
    {
        if (Entity.DeathComponent.IsDead()) return;

        if (PlayerManager.Instance.AreAllPlayersPaused)
            return;

        var tickElapsedSinceLastKick = Time.GetTicksMsec() - _lastKickTime;
        // The cooldown is in seconds and ticks are in milliseconds, so 3 becomes 3000 ms.
        if (tickElapsedSinceLastKick < KickCooldown * 1000f)
            return;

        if (contact.Body is Player player && player.IsValid())
        {
            var bat = GetEntity<Node3D>();

            var direction = (player.GlobalPosition - bat.GlobalPosition);
            direction.Y = 0;
            direction = direction.Normalized();

            // Upward arc component
            var kickDirection = direction;
            // A unit horizontal vector (1,0,0) becomes (1,0.5,0), then about (0.894,0.447,0),
            // which is roughly 27° upward.
            kickDirection.Y = 0.5f;
            kickDirection = kickDirection.Normalized();
            
            player.ApplyImpulseSafe(kickDirection * player.Mass * KickForce);
            player.PlayerUnconsciousComponent.SetUnconsciousFor(2);
        
            HitSound.Play(bat.GlobalPosition);

            // This only updates after an actual kick, so contacts with non-players never restart
            // the cooldown.
            _lastKickTime = Time.GetTicksMsec();
        }
    }
}
