/*
 * Spins the propeller every physics tick by an amount that grows with the entity's speed and
 * decays steadily, clamped between zero and MaxSpeed.
 */
using Godot;

[RequireComponent(typeof(NetworkComponent))]
[GlobalClass]
public partial class HatFallPropellerComponent : Node, IComponent, ILifecycleHandler
{
    [Export] public Node3D Propeller;
    [Export] public float Dampening = 0.1f;
    [Export] public float RotationSpeedPerVelocity = 1f;
    [Export] public float MaxSpeed = 20;
	float _currentSpeed;
    public void OnPhysicsUpdate(double delta)
    {
        var velocity = GetEntity<RigidBody3D>().LinearVelocity.Length();
        _currentSpeed += (float)delta*velocity*RotationSpeedPerVelocity;
        _currentSpeed -= (float)delta*Dampening;
        _currentSpeed = Mathf.Clamp(_currentSpeed, 0, MaxSpeed);
        // The clamped speed is used as an angle per tick, so the turn rate also depends on the
        // physics tick rate.
        Propeller.RotateObjectLocal(Vector3.Up, _currentSpeed);
    }
}
