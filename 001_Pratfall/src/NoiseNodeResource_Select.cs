/*
 * A noise-graph node that gates input 0 by input 1. Where input 1 exceeds MinThreshold, input 0's
 * value is scaled by SelectMultiplier; elsewhere NotSelectValue is returned.
 */
#pragma warning disable CS0660, CS0661

using Godot;

[Tool]
[GlobalClass, ScriptPath("res://addons/landavel_noise_graph/NoiseNodeResource_Select.cs")]
public partial class NoiseNodeResource_Select : NoiseNodeResource_TwoInputOneOutput
{
	[Export] public float NotSelectValue = 0;
	[Export] public float MinThreshold = 0;
	[Export] public float SelectMultiplier = 1;

	public NoiseNodeResource_Select() : base()
	{
		TypeName = "Select";
	}


	#region operations
	float ApplyOperation(float a, float b)
	{
		// The comparison is strict, so with MinThreshold 0 a selector of exactly 0 yields
		// NotSelectValue.
		if (b > MinThreshold)
			return a * SelectMultiplier;
		else
			return NotSelectValue;
	}	
	
	public override (float, float) GetValue2D(NoiseGraphResource noiseGraph, float x, float y, float z)
	{
		var (a, m) = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z);
		// Only input 1's value is read; the returned second value always comes from input 0.
		var (b, _) = GetValue3DOfInputIndex(noiseGraph, 1, x, y, z);
		return (ApplyOperation(a, b), m);
	}

	public override (float, float) GetValue3D(NoiseGraphResource noiseGraph, float x, float y, float z, float yBiomeOffset)
	{
		var (a, m) = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z, yBiomeOffset);
		var (b, _) = GetValue3DOfInputIndex(noiseGraph, 1, x, y, z, yBiomeOffset);
		return (ApplyOperation(a, b), m);
	}
	#endregion
}
