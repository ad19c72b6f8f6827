using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class WaterBubbleComponent : Node3D, IComponent
{
}
