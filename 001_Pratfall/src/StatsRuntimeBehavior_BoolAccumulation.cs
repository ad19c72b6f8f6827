using Godot;

/// <summary>
/// Counts the valid events with its tag and unlocks when the count reaches Target. The count is a
/// network var: the authority adds to it and every peer sees its value.
/// </summary>
[GlobalClass, Tool]
public partial class StatsRuntimeBehavior_BoolAccumulation : StatsRuntimeBehavior
{
	[Export] public int Target = 1;

	protected readonly NetworkVarInt _accumulated = new();

	/// <summary>
	/// The unlock rule: 10 of a target of 10 unlocks, 9 does not.
	/// </summary>
	public static bool IsTargetReached(int accumulated, int target) => accumulated >= target;

	protected override void OnSetup()
	{
		StatsRuntimeComponent.Entity.NetworkComponent.RegisterVar(_accumulated);
	}

	protected override void OnReset()
	{
		if (StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
		{
			_accumulated.Value = 0;
		}
	}

	protected override void OnGameEvent(IGameEvent eventData)
	{
		OnValueAdded(GetEventValue(eventData));
	}

	/// <summary>
	/// What one event adds; here every event counts once.
	/// </summary>
	protected virtual int GetEventValue(IGameEvent eventData) => 1;

	protected virtual void OnValueAdded(int value)
	{
		if (!StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority())
		{
			return;
		}

		_accumulated.Value += value;
		RequestSave();

		if (!IsUnlocked && StatsConfig.Achievement.IsValid())
		{
			Game.Platform.UpdateAchievementProgress(StatsConfig.Achievement, _accumulated.Value, Target);
		}

		TryUnlock();
	}

	protected override bool CanUnlock() => IsTargetReached(_accumulated.Value, Target);

	public override bool GetProgress(out float current, out float max)
	{
		current = _accumulated.Value;
		max = Target;
		return true;
	}
}
