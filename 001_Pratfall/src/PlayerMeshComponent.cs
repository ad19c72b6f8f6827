/// <summary>
/// Component for the player mesh.
/// </summary>
[GlobalClass]
[Icon(ResourceConstants.ICON_COMPONENT)]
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
