/*
 * An editor tool that scatters copies of a prefab around this node when its Spawn button is
 * pressed, and frees all children when Remove is pressed. SpawnObjects first queues every existing
 * child for freeing. It then seeds both a System.Random, which picks positions, and Godot's global
 * generator, which picks rotation and size, from Seed, so the same Seed gives the same layout.
 * Each instance is placed at a random point in a box around the node, optionally dropped onto the
 * ground by a downward raycast and tilted to the hit normal.
 */
using Godot;

[GlobalClass, Tool]
public partial class ProceduralSpawner : Node3D
{
    [ExportGroup("Mappings")]
    [Export] public PackedScene PrefabToSpawn;

    [ExportGroup("Settings")]
    [ExportSubgroup("Distribution")]
    [Export] public int Seed;
    [Export] public float Amount = 10;
    [Export] public float Radius = 100;
    [Export] public float HeightRange = 20;

    [ExportSubgroup("Position")]
    [Export] public bool RaycastToGround = false;
    [Export] public bool AlignWithGround = false;
    [Export] public float GroundOffset = 0;

    [ExportSubgroup("Style")]
    [Export] public bool RandomizeSize = false;
    [Export] public Vector2 SizeRange = new Vector2(0.5f, 1.5f);
    [Export] public bool RandomizeRotation = false;

    [ExportToolButton("Spawn")]
    public Callable SpawnButton => Callable.From(SpawnObjects);
    [ExportToolButton("Remove")]
    public Callable RemoveButton => Callable.From(RemoveObjects);

    public void SpawnObjects()
    {
        GD.Print("SPAWNING");
        foreach (Node child in GetChildren())
        {
            child.QueueFree();
        }
        var random = new System.Random(Seed);
        GD.Seed((ulong)Seed);
        // Amount is a float, so the count is the number of whole i below it: 10 gives 10 instances
        // and 10.5 gives 11.
        for (int i = 0; i < Amount; i++)
        {
            SpawnObject(random);
        }
    }

    public void RemoveObjects()
    {
        GD.Print("SPAWNING");
        foreach (Node child in GetChildren())
        {
            child.QueueFree();
        }
    }

    private void SpawnObject(System.Random random)
    {
        Vector3 pos = Vector3.Zero;
        // NextSingle is in [0, 1), so each axis offset falls in [-Radius, Radius). With Radius 100
        // that is -100 up to just below 100.
        pos.X = (random.NextSingle() * 2 - 1) * Radius;
        pos.Y = (random.NextSingle() * 2 - 1) * HeightRange;
        pos.Z = (random.NextSingle() * 2 - 1) * Radius;
        // The offsets are relative to this node, so the spawn box follows the spawner's world
        // position.
        pos += GlobalPosition;

        Vector3 up = Vector3.Up;
        // The ray runs 1000 units straight down and tests only collision layer bit 1. On a miss,
        // pos and up are left as they were.
        if (RaycastToGround)
        {
            PhysicsDirectSpaceState3D spaceState = GetWorld3D().DirectSpaceState;
            var fromTo = new PhysicsRayQueryParameters3D
            {
                From = pos,
                To = pos + Vector3.Down * 1000f,
                CollisionMask = 1
            };

            var result = spaceState.IntersectRay(fromTo);
            if (result.Count > 0)
            {
                Vector3 hitPosition = (Vector3)result["position"];
                up = (Vector3)result["normal"];

                pos = hitPosition + up * GroundOffset;
            }
        }

        Node3D node = (Node3D)PrefabToSpawn.Instantiate();
        AddChild(node);
        // Owning the instances by the edited scene root makes the editor save them with the scene.
        node.Owner = GetTree().GetEditedSceneRoot();
        node.GlobalPosition = pos;

        var globalTrans = node.GlobalTransform;

        if (AlignWithGround)
        {
            // This rotates the instance's current up axis onto the ground normal. It is applied on
            // the left, in world space, and Orthonormalized then also strips any scale from the
            // basis.
            globalTrans.Basis = new Basis(new Quaternion(globalTrans.Basis.Y.Normalized(), up.Normalized())) * globalTrans.Basis;
            globalTrans.Basis = globalTrans.Basis.Orthonormalized();
        }

        node.GlobalTransform = globalTrans;

        if (RandomizeRotation)
        {
            // GD.Randf draws from the global generator seeded in SpawnObjects. The spin is about
            // the node's own up axis, by an angle in [0, 2π).
            node.Rotate(node.Basis.Y, GD.Randf() * Mathf.DegToRad(360.0f));
        }

        if (RandomizeSize)
        {
            float size = (float)GD.RandRange(SizeRange.X, SizeRange.Y);
            node.SetScale(Vector3.One * size);
        }
    }
}
