/*
 * Godot resource exposing meshes, a scale range and a per-unit amount range in the inspector.
 */
using Godot;

[GlobalClass]
public partial class InstancedMeshSpawnSetting : Resource
{
    [Export]
    public Mesh[] Meshes;
    [Export]
    public Vector2 ScaleRange = new(1, 1);
    [Export]
    public Vector2I AmountPerUnit = new(1, 3);
}
