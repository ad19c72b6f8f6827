/*
 * Renders an item into a SubViewport and saves that image, or an outlined version, as a PNG named
 * after this node. Ticking DoUpdate in the inspector runs a one-time refresh on the next process
 * tick. The refresh feeds the SubViewport's texture to the icon mesh and the outline rect, lines
 * the camera up in Z, and makes the item meshes unshaded. The screenshot button reads whichever
 * viewport GetTargetViewport selects.
 */
using Godot;

[Tool]
[GlobalClass]
public partial class IconScreenshotTaker : Node3D
{
    [ExportToolButton("Take Screenshots")]
    public Callable TakeScreenshot => Callable.From(DoTakeScreenshot);

    [Export] public bool ApplyOutline = true;
    [Export] public bool DoUpdate;

    [Export] public MeshInstance3D Icon;
    [Export] public SubViewport SubViewport;
    [Export] public SubViewport SubViewportOutline;
    [Export] public TextureRect OutlineIcon;
    [Export] public Camera3D Camera;

    public override void _Process(double delta)
    {
        base._Process(delta);
        if (DoUpdate)
        {
            // Clearing the flag first makes each tick of the checkbox trigger exactly one refresh.
            DoUpdate = false;
            UpdateMaterials();
        }
    }

    public Viewport GetTargetViewport()
    {
        if(!ApplyOutline){
            return SubViewport;
        }
        return SubViewportOutline;
    }

    void DoTakeScreenshot()
    {
        Image img = GetTargetViewport().GetTexture().GetImage();
        // The file name comes from this node's Name, so takers with the same name overwrite each
        // other's PNG.
        string path = $"res://assets/icons/{Name}.png";
        Error err = img.SavePng(path);
        if(err != Error.Ok)
        {
            GD.PushError($"Failed to save PNG: {err}");
        }
    }

    void UpdateMaterials()
    {
        // Duplicating keeps the texture change on this mesh instead of editing the shared material
        // resource.
        StandardMaterial3D iconMaterial = (StandardMaterial3D)Icon.GetActiveMaterial(0).Duplicate();
        ViewportTexture tex = new ViewportTexture();
        // The path is this node's Name followed by a SubViewport child, so renaming either breaks
        // the link.
        tex.ViewportPath = $"{Name}/SubViewport";
        iconMaterial.AlbedoTexture = tex;
        Icon.SetSurfaceOverrideMaterial(0, iconMaterial);

        OutlineIcon.Texture = tex;

        // Only Z is copied from this node; the camera keeps its own X and Y.
        Camera.GlobalPosition = new Vector3(Camera.GlobalPosition.X,Camera.GlobalPosition.Y,GlobalPosition.Z);
        // Starting at index 2 skips the first two children; only later children are treated as
        // item content.
        for (int i = 2; i < GetChildCount(); i++)
        {
            // The filter returns true for every node, so the walk covers the whole subtree.
            Helper.IterateChildrenRecursively<MeshInstance3D>(GetChild(i), (Node n) => { return true; },
                (MeshInstance3D n) =>
                {
                    for (int j = 0; j < n.GetSurfaceOverrideMaterialCount(); j++)
                    {
                        if (n.GetActiveMaterial(j).IsValid())
                        {
                            StandardMaterial3D mat = (StandardMaterial3D)n.GetActiveMaterial(j).Duplicate();
                            mat.ShadingMode = StandardMaterial3D.ShadingModeEnum.Unshaded;
                            n.SetSurfaceOverrideMaterial(j, mat);
                        }
                    }
                });
        }
    }
}
