/*
 * Geometry and physics utilities: the nearest player to a point, a test for whether a contact is a
 * real impact, a rotation whose Y axis follows a surface normal, a ground raycast, and guarded
 * wrappers around Godot's force, impulse and look-at calls. The force and impulse wrappers forward
 * a vector only when all its parts are finite, and otherwise log an error with the node path. The
 * look-at wrappers swap in a perpendicular up hint when the view direction nearly matches up, and
 * leave the rotation alone when the target sits at the origin.
 */
using System;
using Godot;
using Godot.Collections;

public class PhysicsHelper
{
    /// <summary>
    /// Distance is measured from each player's mid-height point. The method keeps the nearest
    /// player among those passing the predicate, and only then applies minDistance as an upper
    /// limit. With players at 3 and 8 and minDistance 5, it returns the first player with distance
    /// 3; if the nearest player is at 6, it returns null with distance -1.
    /// </summary>
    public static Player GetClosestPlayer(Vector3 target, float minDistance, out float distance, Func<Player, bool> predicate = null)
    {
        Player closestPlayer = null;
        float closestDistance = float.MaxValue;

        foreach (Player player in PlayerManager.Instance.GetAllPlayer())
        {
            if (predicate == null || predicate(player))
            {
                var p = player.GlobalPosition + (Vector3.Up * player.PlayerHeight * 0.5f);
                float calcDistance = p.DistanceTo(target);

                if (calcDistance < closestDistance)
                {
                    closestPlayer = player;
                    closestDistance = calcDistance;
                }
            }
        }

        if (closestDistance <= minDistance)
        {
            distance = closestDistance;
            return closestPlayer;
        }

        distance = -1;
        return null;
    }

    public static bool IsProperPhysicsCollision(PhysicsContact contact, float velocityThreshold = 0.9f)
    {
        // Squared lengths are compared to avoid a square root, so the default threshold of 0.9
        // becomes 0.81.
        var sqrVelocity = velocityThreshold * velocityThreshold;

        var contactSqrMagnitude = contact.Velocity.LengthSquared();

        if (!(contactSqrMagnitude > sqrVelocity))
        {
            return false;
        }

        // The velocity must point against the normal. Falling at (0,-1,0) onto a floor with normal
        // (0,1,0) gives a dot of -1 and passes, while sliding along the floor gives 0 and fails.
        var dot = contact.Normal.Dot(contact.Velocity.Normalized());

        if (!(dot < 0))
        {
            return false;
        }

        return true;
    }

    // Function to calculate the basis matrix with the specified "up" vector
    public static Basis BasisWithUpVector(Vector3 normal)
    {
        normal = normal.Normalized();
        Vector3 forward = Vector3.Forward;

        // A normal almost parallel to Forward would make the cross product nearly zero, so Right
        // is used as the reference instead.
        if (Mathf.Abs(normal.Dot(forward)) > 0.99f)
        {
            forward = Vector3.Right;
        }

        // Calculate the new X-axis (tangent), ensuring it's perpendicular to the up-vector
        var xAxis = normal.Cross(forward).Normalized();

        // Recalculate the new Z-axis (bitangent) to ensure orthogonality
        var zAxis = xAxis.Cross(normal).Normalized();

        // Construct the new basis matrix
        var newBasis = new Basis(xAxis, normal, zAxis);

        // Orthonormalize the basis to ensure vectors are perpendicular and normalized
        return newBasis.Orthonormalized();
    }

    /// <summary>
    /// Every call shares this one query object; From, To and CollisionMask are rewritten each time,
    /// so no setting carries over between calls.
    /// </summary>
    private static readonly PhysicsRayQueryParameters3D RayQuery = new PhysicsRayQueryParameters3D();

    public static bool RaycastGround(PhysicsDirectSpaceState3D spaceState, Vector3 from, Vector3 to, out Vector3 pos, out Vector3 normal, out Node obj, bool collideEverything = false, bool collidePlayers = false)
    {
        RayQuery.From = from;
        RayQuery.To = to;

        // The base mask of 5 is reset on every call. Bit 32 is ORed in for players, and
        // collideEverything replaces the whole mask with 557, which already contains the bits of
        // both 5 and 32.
        RayQuery.CollisionMask = 5u;

        if (collidePlayers)
        {
            RayQuery.CollisionMask |= 32u;
        }

        if (collideEverything)
        {
            RayQuery.CollisionMask = 557u;
        }

        var raycastResult = spaceState.IntersectRay(RayQuery);

        if (raycastResult.Count > 0)
        {
            pos = (Vector3)raycastResult[Constants.PositionVariant];
            normal = (Vector3)raycastResult[Constants.NormalVariant];
            obj = (Node)(GodotObject)raycastResult[Constants.ColliderVariant];
            return true;
        }

        pos = Vector3.Zero;
        normal = Vector3.Zero;
        obj = null;
        return false;
    }
}

public static class PhysicsHelperExtension
{
    public static void ApplyCentralImpulseSafe(this RigidBody3D rigidBody3D, Vector3 impulse)
    {
        // IsFinite rejects NaN and infinite parts; such an impulse is dropped and logged instead
        // of reaching the physics engine.
        if (impulse.IsFinite())
        {
            rigidBody3D.ApplyCentralImpulse(impulse);
        }
        else
        {
            Log.Error($"Apply Central impulse failed:\n {impulse} to rigid body: {rigidBody3D.GetPath()}");
        }
    }

    public static void ApplyForceSafe(this RigidBody3D rigidBody3D, Vector3 force)
    {
        if (force.IsFinite())
        {
            rigidBody3D.ApplyForce(force);
        }
        else
        {
            Log.Error($"Apply force failed:\n {force} to rigid body: {rigidBody3D.GetPath()}");
        }
    }

    public static void ApplyCentralForceSafe(this RigidBody3D rigidBody3D, Vector3 force)
    {
        if (force.IsFinite())
        {
            rigidBody3D.ApplyCentralForce(force);
        }
        else
        {
            Log.Error($"Apply central force failed:\n {force} to rigid body: {rigidBody3D.GetPath()}");
        }
    }


    public static void ApplyImpulseSafe(this RigidBody3D rigidBody3D, Vector3 force)
    {
        if (force.IsFinite())
        {
            rigidBody3D.ApplyImpulse(force);
        }
        else
        {
            Log.Error($"Apply impulse failed:\n {force} to rigid body: {rigidBody3D.GetPath()}");
        }
    }

    public static void ApplyTorqueImpulseSafe(this RigidBody3D rigidBody3D, Vector3 force)
    {
        if (force.IsFinite())
        {
            rigidBody3D.ApplyTorqueImpulse(force);
        }
        else
        {
            Log.Error($"Apply torque impulse failed:\n {force} to rigid body: {rigidBody3D.GetPath()}");
        }
    }

    public static void ApplyCentralImpulseSafe(this PhysicalBone3D bone, Vector3 impulse)
    {
        if (impulse.IsFinite())
        {
            bone.ApplyCentralImpulse(impulse);
        }
        else
        {
            Log.Error($"Apply Central impulse failed:\n {impulse} to bone: {bone.GetPath()}");
        }
    }

    public static void LookAtSafe(this Node3D node, Vector3 target, Vector3 up = default)
    {
	    if (up.IsZeroApprox())
	    {
		    up = Vector3.Up;
	    }
	    
        var ourPosition = node.GlobalPosition;

        var toTarget = (ourPosition - target).Normalized();

        // Godot's LookAt cannot use an up vector parallel to the view direction. Above 0.99, a
        // perpendicular right vector serves as the up hint instead, and Abs makes the sign of
        // toTarget irrelevant.
        if (Mathf.Abs(toTarget.Dot(up)) > 0.99f)
        {
            var right = up.Cross(toTarget);

            if (right.IsZeroApprox())
            {
                // If up and toTarget are exactly parallel, their cross product is zero, so a
                // second vector is derived through Forward; if that is also zero, the node is left
                // as it is.
                right = up.Cross(toTarget.Cross(Vector3.Forward));
            }

            if (!right.IsZeroApprox())
            {
                // Closer than 0.01 units (a squared distance of 0.0001), no usable direction can
                // be formed, so the node keeps its rotation.
                if (ourPosition.DistanceSquaredTo(target) > 0.0001f)
                {
                    node.LookAt(target, right);
                }
            }
        }
        else
        {
            if (ourPosition.DistanceSquaredTo(target) > 0.0001f)
            {
                node.LookAt(target, up);
            }
        }
    }

    public static Transform3D LookingAtSafe(this Transform3D node, Vector3 target, Vector3 up)
    {
	    if (up.IsZeroApprox())
	    {
		    up = Vector3.Up;
	    }
	    
        var ourPosition = node.Origin;

        // When both points coincide, this normalizes to zero, so the dot is 0 and the path below
        // returns the transform unchanged.
        var toTarget = (ourPosition - target).Normalized();

        if (Mathf.Abs(toTarget.Dot(up)) > 0.99f)
        {
            var right = up.Cross(toTarget);

            if (right.IsZeroApprox())
            {
                right = up.Cross(toTarget.Cross(Vector3.Forward));
            }

            return node.LookingAt(target, right);
        }

        if (ourPosition.DistanceSquaredTo(target) > 0.0001f)
        {
            return node.LookingAt(target, up);
        }
        return node;
    }

    public static Basis LookingAtSafe(this Basis node, Vector3 from, Vector3 target, Vector3 up)
    {
	    if (up.IsZeroApprox())
	    {
		    up = Vector3.Up;
	    }
	    
        var toTarget = (from - target).Normalized();

        if (Mathf.Abs(toTarget.Dot(up)) > 0.99f)
        {
            var right = up.Cross(toTarget);

            if (right.IsZeroApprox())
            {
                right = up.Cross(toTarget.Cross(Vector3.Forward));
            }

            // From takes the place of an origin; the node's own basis comes back only when from
            // and target are within 0.01 units of each other.
            return Basis.LookingAt(target - from, right);
        }
        
        if (from.DistanceSquaredTo(target) > 0.0001f)
        {
            return Basis.LookingAt(target - from, up);
        }
        return node;
    }
}
