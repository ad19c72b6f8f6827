/*
 * A noise-graph node that keeps input 0's value and overrides its material with Material wherever
 * input 1 reaches MinThreshold. Elsewhere it keeps input 0's own material.
 */
#pragma warning disable CS0660, CS0661

using Godot;

[Tool]
[GlobalClass, ScriptPath("res://addons/landavel_noise_graph/NoiseNodeResource_SetMaterial.cs")]
public partial class NoiseNodeResource_SetMaterial : NoiseNodeResource_TwoInputOneOutput
{
	[Export] public float Material = 0;
	[Export] public float MinThreshold = 0;

	public NoiseNodeResource_SetMaterial() : base()
	{
		TypeName = "Set Material";
	}


	#region operations
	private (float, float) ApplyOperation(float a, float matA, float b, float matB)
	{
		// This check is inclusive (>=), unlike Select's strict >. With MinThreshold 0, b = 0 takes
		// Material, and b = -0.1 keeps matA.
		if (b >= MinThreshold)
			return (a, Material);
		else
			return (a, matA);
	}
	
	public override (float, float) GetValue2D(NoiseGraphResource noiseGraph, float x, float y, float z)
	{
		// Input 1 only decides which material wins; its value never reaches the output.
		var (a, matA) = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z);
		var (b, matB) = GetValue3DOfInputIndex(noiseGraph, 1, x, y, z);
		return ApplyOperation(a, matA, b, matB);
	}
	public override (float, float) GetValue3D(NoiseGraphResource noiseGraph, float x, float y, float z, float yBiomeOffset)
	{
		var (a, matA) = GetValue3DOfInputIndex(noiseGraph, 0, x, y, z, yBiomeOffset);
		var (b, matB) = GetValue3DOfInputIndex(noiseGraph, 1, x, y, z, yBiomeOffset);
		return ApplyOperation(a, matA, b, matB);
	}
	#endregion
}
