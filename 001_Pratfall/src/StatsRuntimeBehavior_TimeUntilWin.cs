/*
 * Measures seconds elapsed since reset and allows unlocking only while that time stays within
 * MaxSecondsUntilWin, on top of the base bool behavior's own condition.
 */
using Godot;

[GlobalClass, Tool, ScriptPath("res://scripts/stats/StatsRuntimeBehavior_TimeUntilWin.cs")]
public partial class StatsRuntimeBehavior_TimeUntilWin : StatsRuntimeBehavior_Bool
{
	[Export] public float MaxSecondsUntilWin = 10;

	double _duration;
	protected override void OnReset()
	{
		if (StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
		{
			_duration = 0;
		}
	}

	public override string ToString()
	{
		return $"({base.GetClass()}) {StatsConfig.Name} unlocked: {IsUnlocked} value: {_duration}";
	}

	protected override bool CanUnlock()
	{
		// The bound is inclusive: with the default 10, exactly 10.0 seconds still passes and 10.01
		// fails.
		return base.CanUnlock() && _duration <= MaxSecondsUntilWin;
	}
	protected override void OnUpdate(double delta)
	{
		// Time is added before the base update runs.
		_duration += delta;

		base.OnUpdate(delta);
	}

	public override bool GetProgress(out float current, out float max)
	{
		current = (float)_duration;
		max = MaxSecondsUntilWin;
		return false;
	}
}
