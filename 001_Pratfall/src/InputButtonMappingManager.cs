/*
 * Godot node exposing an editor-set dictionary from input source to button mapping through a
 * static Instance assigned in _Ready.
 */
using Godot;

[GlobalClass]
public partial class InputButtonMappingManager : Node {
	public static InputButtonMappingManager Instance;

	[ExportGroup("Mappings")]
	[Export]
	public Godot.Collections.Dictionary<InputSource, InputSourceButtonMapping> InputSourceButtonMappings = new();

	public override void _Ready() {
		Instance = this;
	}
}
