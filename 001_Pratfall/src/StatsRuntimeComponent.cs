using System.Collections.Generic;
using Godot;

/// <summary>
/// Keeps an entity's stats. Each configured behaviour is duplicated on ready, so entities never
/// share stat state; game events and lifecycle calls go to every copy, the stats reset after each
/// level load, and saves the behaviours ask for are written at most once per SaveIntervalSeconds.
/// </summary>
[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class StatsRuntimeComponent : Node, IComponent, ILifecycleHandler
{
	[Export] public StatsRuntimeBehavior[] StatsRuntimeBehaviors;
	[Export] public float SaveIntervalSeconds = 30;

	private readonly List<StatsRuntimeBehavior> _behaviors = new();
	private bool _saveRequested;
	private double _timeSinceSave;

	public void OnReady()
	{
		foreach (var behavior in StatsRuntimeBehaviors)
		{
			var runtimeBehavior = (StatsRuntimeBehavior)behavior.Duplicate();
			runtimeBehavior.Setup(this);
			_behaviors.Add(runtimeBehavior);
		}

		GameEventBus.OnGameEventReceived += OnGameEventReceived;
	}

	public void OnStart()
	{
		LevelManager.Instance.OnPostLevelLoad += OnPostLevelLoad;

		foreach (var behavior in _behaviors)
		{
			behavior.Start();
		}
	}

	public void OnDestroy()
	{
		GameEventBus.OnGameEventReceived -= OnGameEventReceived;
		if (LevelManager.Instance.IsValid())
		{
			LevelManager.Instance.OnPostLevelLoad -= OnPostLevelLoad;
		}
	}

	public void OnUpdate(double delta)
	{
		foreach (var behavior in _behaviors)
		{
			behavior.Update(delta);
		}

		_timeSinceSave += delta;
		if (_saveRequested && _timeSinceSave >= SaveIntervalSeconds)
		{
			_saveRequested = false;
			_timeSinceSave = 0;
			SavegameManager.Save();
		}
	}

	public IReadOnlyList<StatsRuntimeBehavior> GetStatBehaviors()
	{
		return _behaviors;
	}

	public StatsRuntimeBehavior GetStatsRuntimeBehavior(StatsConfig statsConfig)
	{
		foreach (var behavior in _behaviors)
		{
			if (behavior.StatsConfig == statsConfig)
			{
				return behavior;
			}
		}

		return null;
	}

	/// <summary>
	/// A stat without a behaviour here counts as unlocked when the savegame lists it.
	/// </summary>
	public bool IsUnlocked(StatsConfig statsConfig)
	{
		var behavior = GetStatsRuntimeBehavior(statsConfig);
		if (behavior != null)
		{
			return behavior.IsUnlocked;
		}

		return SavegameManager.CurrentSavegame.UnlockedStatConfigs.Contains(statsConfig.PersistentId);
	}

	public void RequestSave()
	{
		_saveRequested = true;
	}

	private void OnPostLevelLoad()
	{
		foreach (var behavior in _behaviors)
		{
			behavior.ResetStat();
		}
	}

	private void OnGameEventReceived(GameplayTag tag, IGameEvent eventData)
	{
		foreach (var behavior in _behaviors)
		{
			behavior.ReceiveGameEvent(tag, eventData);
		}
	}
}
