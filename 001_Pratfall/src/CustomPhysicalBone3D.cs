/*
 * Physical bone that queues torque impulses in a public list, then applies and clears them during
 * each force-integration step.
 */
using Godot;
using System.Collections.Generic;

[GlobalClass]
public partial class CustomPhysicalBone3D : PhysicalBone3D
{
    public List<Vector3> Torque = new List<Vector3>();

    public override void _IntegrateForces(PhysicsDirectBodyState3D state)
    {
        base._IntegrateForces(state);
        foreach (Vector3 torque in Torque)
        {
            state.ApplyTorqueImpulse(torque);
        }
        Torque.Clear();
    }
}
