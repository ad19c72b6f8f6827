/*
 * Holds inspector-editable particle settings as a saveable Godot resource; it stores values and
 * runs no logic.
 */
using Godot;

[GlobalClass]
public partial class DynamicParticleSystem : Resource {
    /// <summary>
    /// Export exposes each field in the editor and serializes it with the resource.
    /// </summary>
    [Export] public Mesh[] Meshes;
    [Export] public int NumParticles = 10;
    [Export] public float SpawnRadius = 1f;
    [Export] public Vector2 VelocityRange = new(2f, 5f);
    [Export] public bool RandomVelocity = false;
    [Export] public Vector2 LifeTime = new(1f, 3f);
    [Export] public float ShrinkDuration = 0.2f;
    [Export] public float Scale = 1f;
}
