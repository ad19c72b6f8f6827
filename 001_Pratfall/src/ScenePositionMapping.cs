/*
 * Pairs a packed scene with an offset and networked flag, editable in the inspector.
 */
using Godot;

[GlobalClass]
public partial class ScenePositionMapping : Resource
{
	[Export]
	public PackedScene Scene;
	[Export]
	public Vector3 SceneOffset = Vector3.Zero;
	[Export]
	public bool Networked = true;
}
