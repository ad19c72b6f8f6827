/*
 * Exposes an editor-assigned TextureRect named Icon on this control.
 */
using Godot;

[GlobalClass]
[ScriptPath("res://scripts/ui/controls/PlayerFaceControl.cs")]
public partial class PlayerFaceControl : Control
{
	[Export]
	public TextureRect Icon;
}
