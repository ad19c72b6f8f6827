/*
 * Plays BarkSound at the entity's position each time a countdown drawn at random from BarkDelay
 * runs out, then draws a new one; the countdown stops while the entity is dead.
 */
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class RandomBarkComponent : Node, IComponent
{
    [Export] public AudioClip BarkSound;
    /// <summary>
    /// X and Y are the shortest and longest wait in seconds, so (3, 8) spaces barks 3 to 8 seconds
    /// apart.
    /// </summary>
    [Export] public Vector2 BarkDelay = new Vector2(3, 8);

    private float _barkTimer;

    public void OnReady()
    {
        _barkTimer = (float)GD.RandRange(BarkDelay.X, BarkDelay.Y);
    }

    public void OnUpdate(double delta)
    {
        RigidBody3DEntity rigidBody3DEntity = this.GetEntity<RigidBody3DEntity>();
        if (Entity.DeathComponent.IsDead()) return;

        var globalPos = rigidBody3DEntity.GlobalPosition;
        _barkTimer -= (float)delta;
        if (_barkTimer <= 0)
        {
            _barkTimer = (float)GD.RandRange(BarkDelay.X, BarkDelay.Y);
            BarkSound.Play(globalPos);
        }
    }
}
