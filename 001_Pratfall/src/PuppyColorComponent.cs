/*
 * Gives each mesh a random tint from a static set of ten materials, built from the gradient by the
 * first instance to become ready.
 */
using Godot;

[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class PuppyColorComponent : Node3D, IComponent
{
    [Export] public MeshInstance3D MeshInstance;
    [Export] public GradientTexture1D GradientTexture1D;

    private static StandardMaterial3D[] _randomMaterials;

    private void SetupColorsIfNeeded()
    {
        if (_randomMaterials == null)
        {
            _randomMaterials = _randomMaterials = new StandardMaterial3D[10];
            for (int i = 0; i < _randomMaterials.Length; i++)
            {
                var mat = (StandardMaterial3D)MeshInstance.GetSurfaceOverrideMaterial(0).Duplicate();
                // Sample positions are i/10, so 0, 0.1 … 0.9, and the gradient's end at 1.0 is
                // never used.
                mat.AlbedoColor = GradientTexture1D.Gradient.Sample((float)i / _randomMaterials.Length);
                _randomMaterials[i] = mat;
            }
        }
    }

    public override void _Ready()
    {
        base._Ready();
        SetupColorsIfNeeded();
        // The unsigned random value modulo 10 picks an index from 0 to 9.
        MeshInstance.SetSurfaceOverrideMaterial(0,_randomMaterials[GD.Randi() % _randomMaterials.Length]);
    }
}
