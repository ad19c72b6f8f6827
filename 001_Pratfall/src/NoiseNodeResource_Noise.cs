/*
 * Samples a FastNoiseLite instance as a graph leaf, seeded from the graph seed plus a per-node
 * offset. The 3D path can remap height before sampling: it treats negated y minus the biome offset
 * as a height, bends that height through a piecewise curve, then maps it back. Both paths return a
 * zero biome offset.
 */
using Godot;

[Tool]
[GlobalClass]
public partial class NoiseNodeResource_Noise : NoiseNodeResource
{
    [Export]
    public int SeedOffset;
    
    [Export]
    public bool EnableCoordCurve;
    
    [Export]
    public Vector3 CoordMultiplier = new(1f, 1f, 1f);
    
    [Export]
    public float InitialSlope = 4f;
    
    [Export]
    public float FinalSlope = 1f;

    [Export]
    public float SlopeBegin;
    
    [Export]
    public float SlopeEnd = 200f;
    
    [Export]
    public FastNoiseLite Noise;

    public NoiseNodeResource_Noise()
    {
        TypeName = "Noise";
        Noise = new FastNoiseLite();
    }

    protected override void InternalCacheWithSeed(NoiseGraphResource noiseGraph, int seed)
    {
        base.InternalCacheWithSeed(noiseGraph, seed);
        // Runs after the base caching, so seed 10 with offset 3 gives the noise seed 13.
        Noise.Seed = seed + SeedOffset;
    }

    public override (float, float) GetValue2D(NoiseGraphResource noiseGraph, float x, float y, float z)
    {
        var noiseValue3D = Noise.GetNoise3D(x * CoordMultiplier.X,
            y * CoordMultiplier.Y,
            z * CoordMultiplier.Z);
            
        return (noiseValue3D, 0);
    }

    public override (float, float) GetValue3D(NoiseGraphResource noiseGraph, float x, float y, float z, float yBiomeOffset)
    {
        if (EnableCoordCurve)
        {
            var slopeBegin = SlopeBegin;
            var slopeEnd = SlopeEnd;
            var initialSlope = InitialSlope;

            // This is what we would like to see from our function before we pass it into the Noise
            var initialCoordY = -y - yBiomeOffset;

            // Fraction of the way through the slope band, 0 at SlopeBegin and 1 at SlopeEnd. It is
            // only used inside the band.
            var range01 = (initialCoordY - slopeBegin) / (slopeEnd - slopeBegin);
            float adjustedCoordY = 0;
            if (initialCoordY < SlopeBegin)
            {
                // Below the band, height is scaled by the initial slope alone.
                adjustedCoordY = initialSlope * initialCoordY;
            }
            else if (initialCoordY < SlopeEnd)
            {
                // We want to modify the extreme initialSlopes to be smoother and to eventually flatten out
                var t = range01;
                // The subtracted term's derivative eases the local slope from initialSlope at t =
                // 0 down to 1 at t = 1. With the defaults (4, 0, 200), height 200 gives 800 -
                // 3*200*0.5 = 500.
                adjustedCoordY = initialSlope * slopeBegin +
                                 initialSlope * (initialCoordY - slopeBegin) -
                                 (initialSlope - 1f) * (slopeEnd - slopeBegin) * (t * t * t - 0.5f * t * t * t * t);
            }
            else
            {
                range01 = 1f;
                // Above the band, the curve continues at slope 1 from its value at t = 1, so with
                // the defaults height 300 maps to 500 + 100 = 600.
                adjustedCoordY = initialSlope * slopeBegin +
                                 initialSlope * (slopeEnd - slopeBegin) -
                                 (initialSlope - 1f) * (slopeEnd - slopeBegin) * (range01 * range01 * range01 - 0.5f * range01 * range01 * range01 * range01) +
                                 (initialCoordY - slopeEnd);
            }

            // Maps back to y space. CoordMultiplier.Y is not applied on this path; the curve takes
            // its place.
            y = -adjustedCoordY - yBiomeOffset;

            var noiseValue3D = Noise.GetNoise3D(x * CoordMultiplier.X,
                y,
                z * CoordMultiplier.Z);
                
            return (noiseValue3D, 0);
        }
        else
        {
            var noiseValue3D = Noise.GetNoise3D(x * CoordMultiplier.X,
                y * CoordMultiplier.Y,
                z * CoordMultiplier.Z);
            
            return (noiseValue3D, 0);
        }
    }

    public override void SetupGraphNode(GraphNode node, GraphEdit graph, NoiseGraphResource noiseGraph, int seed)
    {
        base.SetupGraphNode(node, graph, noiseGraph, seed);
        // Slot 0 has no input and one output.
        node.SetSlot(0, false, 0, Colors.White, 
            true, 0, Colors.White);
        
        AddTextureSampled(node, graph, noiseGraph, seed);
    }
}
