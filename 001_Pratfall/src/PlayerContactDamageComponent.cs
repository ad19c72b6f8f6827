/*
 * Applies periodic contact damage to a player standing on damaging ground, and runs only on the
 * instance with network authority. OnUpdate accumulates grounded time per ground material and
 * calls ApplyDamageFrom once per interval. ApplyDamageFrom subtracts hit points, sends a reliable
 * contact-damage event and plays the sound locally. Other instances play the same sound when that
 * event arrives through OnNetworkEventReceived.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class PlayerContactDamageComponent : Node, IComponent
{
    [Export] public float DamageInterval = 0.5f;
    [Export] public AudioClip DamageSound;

    /// <summary>
    /// Seconds accumulated on the current damaging material; reset whenever the ground material
    /// changes.
    /// </summary>
    private float _currentTime;
    private MaterialConfig _lastMaterial;

    public void OnReady()
    {
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
    }

    public void OnDestroy()
    {
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdContactDamage)
        {
            ShowDamageEffect();
        }
    }

    public void ApplyDamageFrom(MaterialConfig config, bool resetTime = true)
    {
        if (!Entity.NetworkComponent.HasAuthority())
            return;

        // Recording the material here keeps the next OnUpdate from seeing the same ground as a
        // change and resetting the timer.
        _lastMaterial = config;
        if (resetTime)
        {
            _currentTime = 0f;
        }
        Entity.HitPointsComponent.TakeDamage(config.Damage);
        Entity.NetworkComponent.SendEvent<NetworkEvent>(Constants.EventIdContactDamage, default, NetworkMessageSendOption.Reliable);
        ShowDamageEffect();

        PlayerHudController.Instance.ShowDamageVignette(0.5f);
    }

    private void ShowDamageEffect()
    {
        var player = GetEntity<Node3D>();
        DamageSound.Play(player.GlobalPosition);
    }

    public void OnUpdate(double delta)
    {
        if (!Entity.NetworkComponent.HasAuthority())
            return;

        if (Entity.DeathComponent.IsDead() || Entity.RagdollComponent.IsRagdollEnabled)
            return;

        var material = Entity.FirstPersonMovementComponent.CurrentGroundMaterial;
        if (Entity.FirstPersonMovementComponent.IsGrounded)
        {
            if (material != _lastMaterial)
            {
                _currentTime = 0f;
                _lastMaterial = material;
            }

            if (material.IsValid())
            {
                if (material.Damage > 0)
                {
                    _currentTime += (float)delta;
                    if (_currentTime > DamageInterval)
                    {
                        // Subtracting rather than zeroing keeps the overshoot: with an interval of
                        // 0.5 and frames of 0.2, damage lands at 0.6 and the next count starts
                        // from 0.1.
                        _currentTime -= DamageInterval;
                        ApplyDamageFrom(material, false);
                    }
                }
            }
        }
    }
}
