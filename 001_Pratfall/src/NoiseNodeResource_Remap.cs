/*
 * A noise-graph node that linearly rescales its single input's value from the From range to the To
 * range. The second value of the input's pair passes through unchanged.
 */
#pragma warning disable CS0660, CS0661

using Godot;

[Tool]
[GlobalClass, ScriptPath("res://addons/landavel_noise_graph/NoiseNodeResource_Remap.cs")]
public partial class NoiseNodeResource_Remap : NoiseNodeResource_OneInputOneOutput
{
	[Export] public float FromMin = 0;
	[Export] public float ToMin = 0;
	[Export] public float FromMax = 1;
	[Export] public float ToMax = 1;

	public NoiseNodeResource_Remap() : base()
	{
		TypeName = "Remap";
	}


	#region operations
	public override (float, float) GetValue2D(NoiseGraphResource noiseGraph, float x, float y, float z)
	{
		var (v, m) = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z);
		// Godot's Remap does not clamp. With From 0..1 and To -1..1, an input of 0.5 gives 0, and
		// an input of 2 gives 3.
		return (Mathf.Remap(v, FromMin, FromMax, ToMin, ToMax), m);
	}

	public override (float, float) GetValue3D(NoiseGraphResource noiseGraph, float x, float y, float z, float yBiomeOffset)
	{
		var (v, m) = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z, yBiomeOffset);
		return (Mathf.Remap(v, FromMin, FromMax, ToMin, ToMax), m);
	}
	#endregion
}
