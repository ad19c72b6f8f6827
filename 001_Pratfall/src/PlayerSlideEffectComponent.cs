/*
 * Drives a ground-material-specific slide effect for a networked player. On the authoritative
 * peer, IsSliding checks the cursor, grounding, speed, slope and how far the velocity direction
 * differs from the movement input. OnPhysicsUpdate then replicates a slide only after it has
 * lasted more than 0.1 s. Every peer reacts to the replicated flag or to a ground-material change
 * by choosing an effect from a per-material cache. On the next physics tick it disables the
 * previous effect and enables the new one.
 */
using System.Collections.Generic;
using Godot;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class PlayerSlideEffectComponent : Node, IComponent, ILifecycleHandler
{
    /// <summary>
    /// Open interval for the dot product between normalized velocity and input direction; with the
    /// defaults, dot must be above -1 and below 0.75 (angle over about 41 degrees).
    /// </summary>
    [Export]
    public Vector2 SlidingDotRange = new Vector2(-1f, 0.75f);

    [Export]
    public float MinSlidingSpeed = 0.3f;

    /// <summary>
    /// One instantiated effect per ground material, created lazily and reused for the life of the
    /// component.
    /// </summary>
    private Dictionary<MaterialConfig, SlidingEffect> _slidingEffects =
        new Dictionary<MaterialConfig, SlidingEffect>();

    private AudioStream _defaultSlidingSound;

    /// <summary>
    /// Written only by the authority peer; other peers read it to decide both sliding and which
    /// effect to show.
    /// </summary>
    private readonly NetworkVarBool _isSliding = new(false);

    private float _slideDuration;

    private MaterialConfig _currentGroundMaterial;

    /// <summary>
    /// Compared against _currentSlidingEffect each physics tick, so effect swaps are applied in one
    /// place.
    /// </summary>
    private SlidingEffect _lastSlidingEffect;
    private SlidingEffect _currentSlidingEffect;

    #region Lifecycle

    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(_isSliding, NetworkMessageSendOption.Reliable);

        // Fires on every peer, so remote players also pick the effect that matches their locally
        // known ground material.
        _isSliding.OnValueChanged += (b) =>
        {
            if (b)
            {
                _currentSlidingEffect = GetCurrentSlidingEffectDependingOnGround();
            }
            else
            {
                _currentSlidingEffect = null;
            }
        };
    }

    /// <summary>
    /// Returns null for an invalid ground material; otherwise returns the cached effect or
    /// instantiates the material's scene, parents it to the entity and caches it.
    /// </summary>
    private SlidingEffect GetCurrentSlidingEffectDependingOnGround()
    {
        var currentGroundMaterial = Entity.FirstPersonMovementComponent.CurrentGroundMaterial;
        if (currentGroundMaterial.IsValid())
        {
            if (_slidingEffects.TryGetValue(currentGroundMaterial, out var cachedSlidingEffect))
            {
                return cachedSlidingEffect;
            }

            var instantiatedScene = (SlidingEffect)currentGroundMaterial.SlidingEffectScene.Instantiate();
            _slidingEffects.Add(currentGroundMaterial, instantiatedScene);

            var entityNode = GetEntity<Node3D>();
            entityNode.AddChild(instantiatedScene);
            // Only copies the entity position when it is finite, leaving the default local
            // placement otherwise.
            if (entityNode.GlobalPosition.IsFinite())
            {
                instantiatedScene.GlobalPosition = entityNode.GlobalPosition;
            }

            return instantiatedScene;
        }

        return null;
    }

    public void OnPhysicsUpdate(double delta)
    {
        if (IsSliding())
        {
            _slideDuration += (float)delta;
        }
        else
        {
            _slideDuration = 0;
        }

        // Debounce: a slide must last longer than 0.1 s of physics time before it is replicated,
        // e.g. 7 ticks at 60 Hz.
        if (Entity.NetworkComponent.HasAuthority())
        {
            _isSliding.Value = _slideDuration > 0.1f;
        }

        // Only the previous effect is disabled; cached effects stay in the tree as children of the
        // entity.
        if (_currentSlidingEffect != _lastSlidingEffect)
        {
            if (_lastSlidingEffect.IsValid())
            {
                _lastSlidingEffect.SetEnabled(false);
            }

            _lastSlidingEffect = _currentSlidingEffect;

            if (_currentSlidingEffect.IsValid())
            {
                _currentSlidingEffect.SetEnabled(_isSliding.Value);
            }
        }

        if (_currentGroundMaterial != Entity.FirstPersonMovementComponent.CurrentGroundMaterial)
        {
            _currentGroundMaterial = Entity.FirstPersonMovementComponent.CurrentGroundMaterial;

            // Leaving valid ground clears the effect, which is disabled on the next tick by the
            // swap block above.
            if (!_currentGroundMaterial.IsValid())
            {
                _currentSlidingEffect = null;
                return;
            }

            _currentSlidingEffect = _isSliding.Value ? GetCurrentSlidingEffectDependingOnGround() : null;
        }
    }

    #endregion

    private bool IsSliding()
    {
        try
        {
            // Non-authority peers mirror the replicated flag, so _slideDuration keeps counting on
            // them too.
            if (!Entity.NetworkComponent.HasAuthority())
            {
                return _isSliding.Value;
            }

            if (InputManager.IsCursorVisible)
            {
                return false;
            }

            if (!Entity.FirstPersonMovementComponent.IsGrounded)
            {
                return false;
            }

            var rigidBody = GetEntity<RigidBody3D>();

            // Squared comparison avoids a square root: 0.3 becomes 0.09.
            if (rigidBody.LinearVelocity.LengthSquared() < (MinSlidingSpeed * MinSlidingSpeed))
            {
                return false;
            }

            var groundNormal = Entity.FirstPersonMovementComponent.GroundNormal;
            // Ground whose normal is within about 18 degrees of straight up counts as flat, so no
            // slide.
            if (groundNormal.Dot(Vector3.Up) > 0.95f)
            {
                return false;
            }

            var inputVector = Input.GetVector(InputActions.MoveLeft, InputActions.MoveRight,
                InputActions.MoveBackward, InputActions.MoveForward);
            var dirVector = Entity.FirstPersonMovementComponent.GetMovementDirectionInput(inputVector);
            var dot = rigidBody.LinearVelocity.Normalized().Dot(dirVector.Normalized());
            if (dot > SlidingDotRange.X && dot < SlidingDotRange.Y)
            {
                return true;
            }
        }
        catch
        {
            // ignored
        }

        return false;
    }

    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }
}
