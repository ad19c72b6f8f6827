using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableVendingMachineComponent : Node3D, IComponent
{
}
