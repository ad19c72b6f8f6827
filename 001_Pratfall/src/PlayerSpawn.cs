/*
 * Marks a spawn point and decides whether it is free. It checks a box around the node against
 * physics layer 1 and reports the spot as taken if any player body overlaps it. Spawn position and
 * rotation come from the node's global transform.
 */
using System.Collections.Generic;
using Godot;

[GlobalClass]

public partial class PlayerSpawn : Node3D
{
    [Export]
    public Vector3 SpawnAreaSize = new(2, 2, 2);

    public bool IsAvailable()
    {
        // A hidden spawn point is never available, whatever overlaps it.
        if (!IsVisible())
        {
            return false;
        }

        PhysicsDirectSpaceState3D spaceState = GetWorld3D().DirectSpaceState;
        PhysicsShapeQueryParameters3D query = new()
        {
            Shape = new BoxShape3D
            {
                Size = SpawnAreaSize
            },
            Transform = GlobalTransform,
            CollideWithBodies = true,
            CollisionMask = 0b00000000_00000000_00000000_00000001
        };

        Godot.Collections.Array<Godot.Collections.Dictionary> results = spaceState.IntersectShape(query);

        foreach (Godot.Collections.Dictionary result in results)
        {
            Node3D colliderNode = result["collider"].As<Node3D>();

            if (!GodotExtensions.IsValid(colliderNode))
            {
                continue;
            }

            // Only a Player blocks the spawn point; other bodies on layer 1 that overlap the box
            // do not.
            if (colliderNode is Player)
            {
                return false;
            }
        }

        return true;
    }

    public Vector3 GetSpawnPosition()
    {
        // Spawns one unit above the node's origin, e.g. a node at (4, 0, 2) gives (4, 1, 2).
        return new Vector3(GlobalPosition.X, GlobalPosition.Y + 1, GlobalPosition.Z);
    }

    public Vector3 GetSpawnRotation()
    {
        return GlobalRotation;
    }
}
