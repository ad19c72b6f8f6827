/*
 * Makes a rigid body react to a reference node's motion as if by inertia. Each physics update
 * works out the reference's velocity and acceleration from its position in the previous step and
 * pushes the body against that acceleration, then adds a push against the reference's turning.
 * OnStart must run first so the stored position and basis exist.
 */
using System.Runtime.CompilerServices;
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass]
public partial class ApplyPhysicsDeltaComponent : Node3D, ILifecycleHandler
{
    [Export] public Node3D Reference;
    [Export] public RigidBody3D RigidBody;
    [Export] public float ForceMultiplier = 1f;

    private Vector3 _prevAnchorPos;
    private Basis _prevAnchorBasis;
    private Vector3 _prevAnchorVel;

    public void OnStart()
    {
        _prevAnchorPos = Reference.GlobalPosition;
        _prevAnchorBasis = Reference.GlobalTransform.Basis;
    }

    public void OnPhysicsUpdate(double delta)
    {
        float t = (float)delta;
        var curPos = Reference.GlobalPosition;

        var curBasis = Reference.GlobalTransform.Basis.Orthonormalized();

        var curVel = (curPos - _prevAnchorPos) / t;

        // Stored velocity starts at zero, so on the first update a 0.1 m move in a 0.02 s step
        // gives velocity 5 and acceleration 250.
        var accel = (curVel - _prevAnchorVel) / t;

        RigidBody.ApplyCentralForceSafe(-accel * RigidBody.Mass * 0.5f * ForceMultiplier);

        var prevRot = _prevAnchorBasis.GetRotationQuaternion();
        var currRot = curBasis.GetRotationQuaternion();
        var deltaRot = currRot * prevRot.Inverse();
        float angle = deltaRot.GetAngle();
        var axis = deltaRot.GetAxis();

        // Skips near-zero rotations, where the axis is not meaningful.
        if (angle > 0.0001f)
        {
            var angularVel = axis * angle / t;
            RigidBody.ApplyCentralForceSafe(-angularVel * 0.2f * ForceMultiplier);
        }

        _prevAnchorPos = curPos;
        _prevAnchorVel = curVel;
        _prevAnchorBasis = curBasis;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.PhysicUpdate;

    public override void _Notification(int what) => ProcessNotification(what);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
}
