/*
 * Godot resource editable in the inspector that groups a mesh, optional material, collision shape,
 * particle settings, a packed scene, a chest flag and a dig-out sound.
 */
using Godot;

[GlobalClass]
public partial class InstancedObjectConfig : Resource
{
    [Export] public Mesh Mesh;
    [Export] public Material OverrideMaterial;
    [Export] public Shape3D Shape;
    [Export] public ParticleProcessMaterial ProcessMaterial;
    [Export] public Mesh ParticleDrawMesh;
    [Export] public int ParticleAmount     = 12;
    [Export] public float ParticleLifetime = 1.5f;
    [Export] public float ParticleSpeedscale = 0.8f;
    /// <summary>
    /// The corner at -4 with size 8 gives a box from -4 to 4 on each axis.
    /// </summary>
    [Export] public Aabb ParticleAabb = new(new Vector3(-4, -4, -4), new Vector3(8, 8, 8));
    [Export]
    public PackedScene RealScene;

    [Export]
    public bool IsChest = false;

    [Export]
    public AudioClip DigOutSound;

}
