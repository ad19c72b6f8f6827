/*
 * Marks a rigid body as rested, on the peer with network authority, once its speed drops below a
 * threshold. OnReady registers the networked rested flag and builds two strategies: activation
 * enables the check and clears the flag, and reset disables it. Each physics tick while enabled
 * samples the body's linear velocity. The first second of enabled time only accumulates lifetime,
 * and after that a frozen body or a frame flagged for skipping is never marked rested.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Godot;
using Godot.Collections;

#pragma warning disable CS9074
[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class ProjectileRagdollComponent : Node, IComponent
{
    [Export] public bool EnabledOnReady;
    [Export] public float ForceMultiplier = 1f;

    [Export] public InteractableComponent InteractableComponent;
    [Export] public ActivationStrategy ActivationStrategy;
    [Export] public ActivationStrategy ResetStrategy;

    [Export] public float LinearVelocityRestingThreshold = .1f;

    public bool IsEnabled => _isEnabled;
    public bool IsRested => _isRested.Value;

    private Vector3 _lastLinearVelocity;
    private Vector3 _previousLastLinearVelocity;
    private float _lifetime;
    private NetworkVarBool _isRested = new(false);
    private bool _ignoreNextRestFrame = false;
    private bool _isEnabled = false;

    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(_isRested, NetworkMessageSendOption.Reliable);

        _isEnabled = EnabledOnReady;
        // The exported strategy is replaced by the instance Instantiate returns, and OnDestroy
        // cleans up that instance.
        ActivationStrategy = ActivationStrategy.Instantiate(Entity, InteractableComponent, (entity, activation) =>
        {
            _isEnabled = true;
            ResetRested();
        });
        ResetStrategy = ResetStrategy.Instantiate(Entity, InteractableComponent, (entity, activation) =>
        {
            _isEnabled = false;
        });
    }

    public void OnDestroy()
    {
        ActivationStrategy.CleanupIfNotNull();
        ResetStrategy.CleanupIfNotNull();
    }

    public void ResetRested()
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            _isRested.Value = false;
            // Skipping one check means the tick right after a reset cannot set the flag again,
            // even if the body is still nearly still.
            _ignoreNextRestFrame = true;
        }
    }

    public void OnPhysicsUpdate(double delta)
    {
        if (!Entity.NetworkComponent.HasAuthority())
            return;

        if (!_isEnabled)
            return;

        _previousLastLinearVelocity = _lastLinearVelocity;
        _lastLinearVelocity = GetEntity<RigidBody3DEntity>().LinearVelocity;

        // Lifetime is not reset on activation, so this grace period only applies to the first
        // second of enabled ticks.
        if (_lifetime < 1f)
            _lifetime += (float)delta;
        else
        {
            // Comparing squared values avoids a square root: the default threshold of 0.1 becomes
            // a limit of 0.01 on the squared speed.
            if (!_ignoreNextRestFrame && !IsRested &&
                !GetEntity<RigidBody3D>().Freeze &&
                _lastLinearVelocity.LengthSquared() <
                LinearVelocityRestingThreshold * LinearVelocityRestingThreshold)
                _isRested.Value = true;
        }

        // This is cleared on every enabled tick, including ticks inside the grace period.
        _ignoreNextRestFrame = false;
    }
}
#pragma warning restore CS9074
