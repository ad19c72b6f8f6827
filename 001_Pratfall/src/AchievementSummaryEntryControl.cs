/*
 * Godot control exposing an icon texture and title label, assigned in the editor.
 */
using Godot;

[GlobalClass]
public partial class AchievementSummaryEntryControl : Control
{
	[Export] public TextureRect Icon;
	[Export] public Label Title;
}
