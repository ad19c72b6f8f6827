/*
 * Produces a density and a material id for a point in a dirt cave by combining four FastNoiseLite
 * samplers with two depth curves. CacheNodesWithSeed has to run before GetValue3D, because it
 * seeds the samplers, each with a fixed offset so they give different fields. GetValue3D adds a
 * depth-warped base noise to depth-weighted detail noise, picks material 2 where that sum is
 * strong enough, and remaps the negated sum into a density between -0.5 and 0.5.
 */
using Godot;

[GlobalClass]
public partial class NoiseNodeResource_Master_DirtCave : NoiseNodeResource_Master
{
	[Export]
	public FastNoiseLite NoiseA = null;

	[Export]
	public FastNoiseLite NoiseB = null;

	[Export]
	public FastNoiseLite NoiseC = null;

	[Export]
	public FastNoiseLite NoiseD = null;

	[Export]
	public Curve CoordCurveY1 = null;

	[Export]
	public Curve CoordCurveY2 = null;

	public override void CacheNodesWithSeed(NoiseGraphResource noiseGraph, int seed)
	{
		Seed = seed;
		NoiseA.Seed = seed;
		NoiseB.Seed = seed + 3;
		NoiseC.Seed = seed + 4125;
		NoiseD.Seed = seed + 14;
	}

	public override (float, float) GetValue3D(NoiseGraphResource noiseGraph, float x, float y, float z, float yBiomeOffset)
	{
		float density = 0f;
		float material = 0f;
		float baseNoise = Mathf.Clamp(GetNoiseValue(NoiseA, x, y, z, Vector3.One, enableCoordCurve: true, 0f, 200f, 4f, yBiomeOffset), -1f, 1f);
		float detailNoise = GetNoiseValue(NoiseB, x, y, z, Vector3.One, enableCoordCurve: false, 75f, 200f, 4f, yBiomeOffset);
		detailNoise = Mathf.Clamp(detailNoise, 0f, 1f);
		// Detail weight is CoordCurveY1 sampled at -y; every exported field must be assigned, or
		// these calls throw NullReferenceException.
		float detailWeight = 1f * CoordCurveY1.Sample(-y);
		detailNoise *= detailWeight;
		float combined = baseNoise + detailNoise;
		float materialWeight = 1f * CoordCurveY2.Sample(-y);
		// The 0.26 threshold applies to the combined value after it is scaled by CoordCurveY2 at
		// the same depth.
		if (combined * materialWeight >= 0.26f)
		{
			material = 2f;
		}
		float noiseValue = GetNoiseValue(NoiseC, x, y, z, Vector3.One, enableCoordCurve: false, 75f, 200f, 4f, yBiomeOffset);
		// The mask is 1 only where NoiseC lies strictly between 0.6 and 1.
		float mask = ((noiseValue > 0.6f && noiseValue < 1f) ? 1f : 0f);
		if (GetNoiseValue(NoiseD, x, y, z, Vector3.One, enableCoordCurve: false, 75f, 200f, 4f, yBiomeOffset) * mask >= 10f)
		{
			material = 10f;
		}
		density = combined;
		// Example: combined -0.2 negates to 0.2, maps to 0.6, smoothsteps to about 0.68 and ends
		// at about 0.18.
		density *= -1f;
		density = Mathf.Clamp(density, -1f, 1f);
		density = (density + 1f) * 0.5f;
		density = Mathf.SmoothStep(0.1f, 0.9f, density);
		density -= 0.5f;
		return (density, material);
	}

	private float GetNoiseValue(FastNoiseLite noise, float x, float y, float z, Vector3 coordMultiplier, bool enableCoordCurve, float slopeBegin, float slopeEnd, float initialSlope, float yBiomeOffset)
	{
		Vector3 multiplier = coordMultiplier;
		if (enableCoordCurve)
		{
			float begin = slopeBegin;
			float end = slopeEnd;
			float slope = initialSlope;
			// Depth grows with slope initialSlope up to slopeBegin, eases through a t³ - t⁴/2
			// blend to slope 1 at slopeEnd, then continues at slope 1; with begin 0, end 200,
			// slope 4, depth 200 becomes 500.
			float depth = -y - yBiomeOffset;
			float t = (depth - begin) / (end - begin);
			float warpedDepth = 0f;
			if (depth < slopeBegin)
			{
				warpedDepth = slope * depth;
			}
			else if (depth < slopeEnd)
			{
				warpedDepth = slope * begin + slope * (depth - begin) - (slope - 1f) * (end - begin) * (t * t * t - 0.5f * t * t * t * t);
			}
			else
			{
				t = 1f;
				warpedDepth = slope * begin + slope * (end - begin) - (slope - 1f) * (end - begin) * (t * t * t - 0.5f * t * t * t * t) + (depth - end);
			}
			y = -warpedDepth - yBiomeOffset;
			// The warped y skips the Y multiplier.
			return noise.GetNoise3D(x * multiplier.X, y, z * multiplier.Z);
		}
		return noise.GetNoise3D(x * multiplier.X, y * multiplier.Y, z * multiplier.Z);
	}
}
