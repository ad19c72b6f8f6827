using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class WorldEnvironmentBlendComponent : Node, IComponent
{
    [Export] public Color FlareColor = Colors.White;

    /// <summary>
    /// The colour flares take on in the current biome.
    /// </summary>
    public Color GetFlareColor()
    {
        return FlareColor;
    }
}
