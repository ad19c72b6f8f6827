/*
 * Godot control pairing gray and color icons with bounce, yarn-ball and world-position state.
 */
using Godot;

[GlobalClass]
public partial class BiomeMarkerControl : Control
{
	[Export] public TextureRect IconGray;
	[Export] public TextureRect IconColor;
	public bool HasBounced = false;
	public bool IsYarnBall = false;
	public Vector3 WorldPosition;
}
