/*
 * Exposes two buttons, assigned in the editor, inside a box container: a main one and a delete
 * one.
 */
using Godot;

[GlobalClass]
public partial class CharacterEditorPresetControl : BoxContainer
{
    [Export] public Button Button;
    [Export] public Button DeleteButton;
}
