/*
 * Abstract base for nodes with two inputs and one output. It declares the input count and builds
 * the GraphNode with two unit-typed input rows, and the output shares row 0.
 */
#pragma warning disable CS0660, CS0661

using Godot;

[Tool]
[GlobalClass, ScriptPath("res://addons/landavel_noise_graph/NoiseNodeResource_TwoInputOneOutput.cs")]
public abstract partial class NoiseNodeResource_TwoInputOneOutput : NoiseNodeResource
{
	protected override int GetInputCount()
	{
		// Both shown subclasses treat index 0 as the source of value and material and index 1 as
		// the condition.
		return 2;
	}
	public override void SetupGraphNode(GraphNode node, GraphEdit graph, NoiseGraphResource noiseGraph, int seed)
	{
		// The base setup runs first, then the two slot rows and the sampled texture are added.
		base.SetupGraphNode(node, graph, noiseGraph, seed);

		// input port 0
		node.SetSlot(0,
			true, (int)PortType.Unit, Colors.White,
			true, (int)PortType.Unit, Colors.White,
			null, null, true
		);
		// label 0
		AddPinSpacer(node);
		// input port 1
		node.SetSlot(1,
			true, (int)PortType.Unit, Colors.White,
			false, (int)PortType.Unit, Colors.White,
			null, null, true
		);
		// label 1
		AddPinSpacer(node);
		// output port 0
		AddTextureSampled(node, graph, noiseGraph, seed);
	}
}
