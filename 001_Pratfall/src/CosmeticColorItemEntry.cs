/*
 * A button exposing two controls assigned in the editor: a selection marker and a background.
 */
using Godot;

[GlobalClass]
public partial class CosmeticColorItemEntry : Button
{
    [Export] public Control SelectedControl;
    [Export] public Control Background;
}
