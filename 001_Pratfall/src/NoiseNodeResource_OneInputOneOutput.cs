/*
 * Base for single-input nodes: it reports one input and sets slot 0 with both an input and an
 * output, then adds a spacer and a sampled preview texture.
 */
using Godot;

[Tool]
[GlobalClass]
public abstract partial class NoiseNodeResource_OneInputOneOutput : NoiseNodeResource
{
    protected override int GetInputCount()
    {
        return 1;
    }

    public override void SetupGraphNode(GraphNode node, GraphEdit graph, NoiseGraphResource noiseGraph, int seed)
    {
        base.SetupGraphNode(node, graph, noiseGraph, seed);
        node.SetSlot(0, true, 0, Colors.White,
            true, 0, Colors.White);
        
        AddPinSpacer(node);
        AddTextureSampled(node, graph, noiseGraph, seed);
    }
}
