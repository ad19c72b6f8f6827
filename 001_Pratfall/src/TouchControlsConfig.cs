/*
 * Resource that holds one layout entry per touch control id.
 */
using Godot;

[GlobalClass]
public partial class TouchControlsConfig : Resource {
    [Export] public Godot.Collections.Dictionary<TouchControlId, TouchControlsConfigItem> Items;
}
