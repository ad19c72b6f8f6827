/*
 * Shows or hides all meshes in the exported array at once; the array must be assigned in the
 * inspector before SetVisible runs.
 */
using Godot;
/// <summary>
/// Component for the player mesh.
/// </summary>
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerMeshComponent : Node, IComponent
{
    [Export]
    private MeshInstance3D[] Meshes;

    public void SetVisible(bool visible)
    {
        foreach (var mesh in Meshes)
        {
            mesh.Visible = visible;
        }
    }
}
