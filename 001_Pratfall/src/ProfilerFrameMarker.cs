/*
 * Calls Profiler.StartFrame once per processed frame, ahead of every other node.
 */
using Godot;

public partial class ProfilerFrameMarker : Node
{
	public override void _Ready()
	{
		base._Ready();

		ProcessPriority = int.MinValue;
	}

	public override void _Process(double delta)
	{
		base._Process(delta);

		Profiler.StartFrame();
	}
}
