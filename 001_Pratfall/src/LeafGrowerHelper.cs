/*
 * Places a random number of leaf mesh instances on a ring around a point, registers each on the
 * voxel field's chunk at zero scale, then runs a lerp job per leaf that rebuilds its transform
 * with a scale taken from the curve. Each registered leaf is appended to the caller's list, and a
 * player monitor is created only when the caller's one is invalid; its callback unregisters every
 * listed leaf and empties the list.
 */
using Godot;
using System.Collections.Generic;

/// <summary>
/// helper class for spawning leafs with a nice growth animation
/// </summary>
public static class LeafGrowerHelper
{
    public static void GrowLeafs(Vector3 pos, Vector3 normal, Mesh[] meshes, Vector2I amountRange, float radius, float lerpDuration, Curve leafScaleCurve, ref List<(Mesh mesh, Vector3 pos, int index)> spawnedLeafs, ref PlayerMonitorComponent playerMonitor, float leafBaseScale = 1f)
    {
        // spawn random amount of new leafs around perpendicular to normal
        int amount = GD.RandRange(amountRange.X, amountRange.Y);
        for (int i = 0; i < amount; i++)
        {
            // spawn randomly around perpendicular circle
            Mesh mesh = meshes[GD.Randi() % meshes.Length];
            Transform3D leafTransform = Transform3D.Identity;
            float angle = GD.RandRange(0, 360);
            // Unit vector perpendicular to both normal and Up, rotated about normal and scaled by
            // radius; when normal is parallel to Up the cross product is zero, so the offset is
            // zero and the leaf sits on pos.
            Vector3 leafPosition = new Basis(normal, angle) * normal.Cross(Vector3.Up).Normalized() * radius;
            leafTransform.Origin = pos + leafPosition;
            leafTransform = leafTransform.LookingAtSafe(pos + leafPosition + normal, leafPosition);
            // init scale with zero so the spawned leafs are not instantly visible
            leafTransform = leafTransform.Scaled(Vector3.Zero);

            // Without a draw manager the leaf is neither registered nor recorded.
            if (GodotExtensions.IsValid(InstanceDrawManager.Instance))
            {
                int index = ProceduralCaveComponent.Instance.VoxelField.RegisterInstancedMeshOnChunk(pos, mesh, leafTransform, false);
                // grow imposter
                LerpJob.Create((job, t) =>
                {
                    if (GodotExtensions.IsValid(InstanceDrawManager.Instance))
                    {
                        // Rebuilt from identity each tick because the registered transform was
                        // scaled to zero, and scaling it again would stay zero.
                        leafTransform = Transform3D.Identity;
                        leafTransform.Origin = pos + leafPosition;
                        leafTransform = leafTransform.LookingAtSafe(pos + leafPosition + normal, leafPosition);
                        leafTransform = leafTransform.ScaledLocal(leafScaleCurve.Sample(t) * Vector3.One * leafBaseScale);
                        InstanceDrawManager.Instance.UpdateInstance(mesh, index, leafTransform);
                    }
                }, job => { }, lerpDuration);

                // save leaf data for unregistering 
                spawnedLeafs.Add((mesh, pos + leafPosition, index));
            }
        }

        // Ref parameters cannot be captured by a lambda, so the list is captured through this
        // local.
        List<(Mesh mesh, Vector3 pos, int index)> spawnedLeafRef = spawnedLeafs;
        // Later calls with a still-valid monitor only append to the list that monitor will clear.
        if (!GodotExtensions.IsValid(playerMonitor))
        {
            playerMonitor = PlayerMonitorComponent.SpawnMonitor(pos, () =>
            {
                foreach ((Mesh mesh, Vector3 pos, int index) leaf in spawnedLeafRef)
                {
                    ProceduralCaveComponent.Instance.VoxelField.UnregisterInstancedMeshOnChunk(leaf.pos, leaf.index, leaf.mesh);
                }
                spawnedLeafRef.Clear();
            }, 50f);
        }
    }
}
