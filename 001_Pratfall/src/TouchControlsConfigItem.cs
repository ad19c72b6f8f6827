/*
 * Saved layout for one touch control; scale and opacity default to 1.
 */
using Godot;

[GlobalClass]
public partial class TouchControlsConfigItem : Resource {
    [Export] public Vector2 Position;
    [Export] public float Scale = 1f;
    [Export] public float Opacity = 1f;
}
