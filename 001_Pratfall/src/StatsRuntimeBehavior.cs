using Godot;

/// <summary>
/// Runtime half of one stat. StatsRuntimeComponent works on its own copy of each configured
/// behaviour: it hands it the lifecycle calls and the game events, and the behaviour decides when
/// its stat unlocks. Only the entity's authority unlocks a stat; it records the stat in the
/// savegame, unlocks the platform achievement and sends Stats_Unlocked.
/// </summary>
[GlobalClass, Tool]
public partial class StatsRuntimeBehavior : Resource
{
	[Export] public StatsConfig StatsConfig;

	/// <summary>
	/// The game event this stat listens to. An event that names an entity only counts for that
	/// entity's stats.
	/// </summary>
	[Export] public GameplayTag Tag;

	public StatsRuntimeComponent StatsRuntimeComponent { get; private set; }

	public bool IsUnlocked { get; private set; }

	/// <summary>
	/// Value changes of a stat with this set ask the component to write the savegame at its next
	/// save interval.
	/// </summary>
	protected virtual bool SaveInIntervals => false;

	/// <summary>
	/// Keeps asking for saves after the stat is unlocked; without it an unlocked stat stops asking.
	/// </summary>
	protected virtual bool SaveAlways => false;

	/// <summary>
	/// Binds this copy to its component; a stat the savegame already lists starts unlocked.
	/// </summary>
	public void Setup(StatsRuntimeComponent statsRuntimeComponent)
	{
		StatsRuntimeComponent = statsRuntimeComponent;
		IsUnlocked = SavegameManager.CurrentSavegame.UnlockedStatConfigs.Contains(StatsConfig.PersistentId);
		OnSetup();
	}

	public void Start() => OnStart();

	public void ResetStat() => OnReset();

	public void Update(double delta) => OnUpdate(delta);

	public void ReceiveGameEvent(GameplayTag tag, IGameEvent eventData)
	{
		if (!Equals(Tag, tag))
		{
			return;
		}

		var entity = GetEventEntity(eventData);
		if (entity != null && entity != StatsRuntimeComponent.Entity)
		{
			return;
		}

		if (IsValidEvent(eventData))
		{
			OnGameEvent(eventData);
		}
	}

	public virtual bool GetProgress(out float current, out float max)
	{
		current = IsUnlocked ? 1 : 0;
		max = 1;
		return false;
	}

	protected virtual void OnSetup() { }

	protected virtual void OnStart() { }

	protected virtual void OnReset() { }

	protected virtual void OnUpdate(double delta) { }

	protected virtual void OnGameEvent(IGameEvent eventData) { }

	protected virtual bool IsValidEvent(IGameEvent eventData) => true;

	protected virtual bool CanUnlock() => false;

	/// <summary>
	/// Runs when the stat unlocks, before the savegame lists it.
	/// </summary>
	protected virtual void OnSetUnlocked(bool unlocked) { }

	protected void TryUnlock()
	{
		if (IsUnlocked || !StatsRuntimeComponent.Entity.NetworkComponent.HasAuthority() || !CanUnlock())
		{
			return;
		}

		IsUnlocked = true;
		OnSetUnlocked(true);

		var savegame = SavegameManager.CurrentSavegame;
		if (!savegame.UnlockedStatConfigs.Contains(StatsConfig.PersistentId))
		{
			savegame.UnlockedStatConfigs.Add(StatsConfig.PersistentId);
			savegame.NewlyUnlockedStats.Add(StatsConfig.PersistentId);
			SavegameManager.Save();
		}

		if (StatsConfig.Achievement.IsValid())
		{
			Game.Platform.UnlockAchievement(StatsConfig.Achievement);
		}

		GameEventBus.Instance.SendEvent(GameplayTags.Stats_Unlocked,
			new GameEvent<StatsConfig, StatsRuntimeComponent>(StatsConfig, StatsRuntimeComponent));
	}

	protected void RequestSave()
	{
		if (SaveInIntervals && (SaveAlways || !IsUnlocked))
		{
			StatsRuntimeComponent.RequestSave();
		}
	}

	/// <summary>
	/// The entity an event is about: the first value of the event shapes that carry one, else null.
	/// </summary>
	private static IEntity GetEventEntity(IGameEvent eventData) => eventData switch
	{
		GameEvent<IEntity> e => e.Value,
		GameEvent<IEntity, int> e => e.Value1,
		GameEvent<IEntity, float> e => e.Value1,
		GameEvent<IEntity, IEntity> e => e.Value1,
		GameEvent<IEntity, float, MaterialConfig> e => e.Value1,
		_ => null,
	};
}
