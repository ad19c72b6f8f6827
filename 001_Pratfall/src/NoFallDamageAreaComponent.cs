/*
 * Keeps landings inside a trigger volume from doing fall damage to players. Entering players get
 * this component's damage hook added to their fall-damage component and are stored in a list.
 * Leaving removes both, and OnDestroy unhooks whoever is still listed. While players are inside,
 * each physics tick can also clear their pending fall damage. The hook returns zero damage and,
 * with Bounce on, throws a valid rigid body back upward.
 */
using System.Collections.Generic;
using Godot;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class NoFallDamageAreaComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public Area3D Trigger;
    [Export] public bool CancelFallDamageContinuously = true;
    [Export] public AudioClip LandingSound;
    [Export] public bool Bounce = true;
    
    /// <summary>
    /// Holds the players currently inside the trigger, so the physics tick and OnDestroy can reach
    /// them.
    /// </summary>
    private List<Player> _playersInBody = new List<Player>();

    public void OnEnterTree()
    {
        Trigger.BodyEntered += TriggerOnBodyEntered;
        Trigger.BodyExited += TriggerOnBodyExited;
    }

    public void OnExitTree()
    {
        // The trigger may already be freed when this node leaves the tree, so it is unsubscribed
        // only while still valid.
        if (Trigger.IsValid())
        {
            Trigger.BodyEntered -= TriggerOnBodyEntered;
            Trigger.BodyExited -= TriggerOnBodyExited;
        }
    }

    public void OnDestroy()
    {
        if (this.IsValid())
        {
            foreach (var player in _playersInBody)
            {
                if (player.IsValid())
                {
                    player.PlayerFallDamageComponent.OnBeforeDamage -= OnBeforeDamage;
                }
            }
            
            _playersInBody.Clear();
        }
    }

    /// <summary>
    /// This clears stored fall damage every tick as long as a player stays inside, not only at
    /// landing.
    /// </summary>
    public void OnPhysicsUpdate(double delta)
    {
        if (CancelFallDamageContinuously)
        {
            foreach (var player in _playersInBody)
            {
                player.PlayerFallDamageComponent.ClearFallDamage();
            }
        }
    }

    private void TriggerOnBodyEntered(Node3D body)
    {
        if (body is Player player)
        {
            player.PlayerFallDamageComponent.OnBeforeDamage += OnBeforeDamage;
            _playersInBody.Add(player);
        }
    }

    private void TriggerOnBodyExited(Node3D body)
    {
        if (body is Player player)
        {
            player.PlayerFallDamageComponent.OnBeforeDamage -= OnBeforeDamage;
            _playersInBody.Remove(player);
        }
    }

    private float OnBeforeDamage(IEntity entity, Vector3 velocity, float damage)
    {
        // Once this component is gone, the damage passes through unchanged.
        if (this.IsValid() == false)
        {
            return damage;
        }
        
        // With Bounce off the landing is simply absorbed: no impulse and no sound.
        if (Bounce == false)
        {
            return 0f;
        }
        
        if (damage == 0f)
        {
            return 0f;
        }

        if (entity.IsEntityValid() == false)
        {
            return 0f;
        }

        if (entity is RigidBody3DEntity rigidBody && rigidBody.IsValid())
        {
            // Godot reflects a vector across the normal's line, which flips the sideways part, and
            // the negation flips it back. A landing velocity of (3,-10,0) therefore becomes
            // (3,10,0). With mass 2 and the 0.5 factor, the impulse is (3,10,0).
            var impulse = -velocity.Reflect(Vector3.Up) * 0.5f * rigidBody.Mass;
            rigidBody.ApplyCentralImpulseSafe(impulse);
            LandingSound.Play(rigidBody.GlobalPosition);
        }

        return 0f;
    }
}
