using System;
using System.Collections.Generic;
using System.ComponentModel;
using Godot;
using Godot.Collections;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerJourneyRecordComponent : Node, IComponent, ILifecycleHandler
{
    /// <summary>
    /// Seconds between periodic samples in the current segment. A value of zero or less makes the
    /// check in _Process pass every frame, so a sample is taken each frame.
    /// </summary>
    [Export] public float RecordInterval = 5.0f;
    private float _currentDelay = 0;
    private float _speedrunDelay = 0;
    /// <summary>
    /// One list per life: a new segment starts on resurrect and on restart. Each entry is (x, y, z,
    /// total time) plus whether the player was dead when sampled.
    /// </summary>
    public List<List<(Vector4, bool)>> PositionsGraphs = new();

    /// <summary>
    /// Filled only while the current mode is Speedrun, once per second, as (x, y, z, total time).
    /// </summary>
    public List<Vector4> SpeedrunPositions = new();

    private float _totalTime = 0f;

    private IEntity __internalEntity;

    public float GetTotalTime() => _totalTime;


    public void OnStart()
    {
        GameEventBus.OnGameEventReceived += OnGameEventReceived;
        // A new segment is opened on resurrect, so the point recorded at death closes the previous
        // life's list and is never joined to the next spawn.
        Entity.DeathComponent.OnResurrect += () => { PositionsGraphs.Add(new()); };
        // The death point is recorded before any new segment exists, so it lands in the life that
        // just ended.
        Entity.DeathComponent.OnDeath += () => { RecordCurrentPosition(); };
        // Seeds the first segment. RecordCurrentPosition writes nothing while the list is empty.
        PositionsGraphs.Add(new());
    }

    public void OnDestroy()
    {
        GameEventBus.OnGameEventReceived -= OnGameEventReceived;
    }

    private void OnGameEventReceived(GameplayTag tag, IGameEvent eventData)
    {
        if (tag == GameplayTags.Game_Restart)
        {
            // Restart clears both histories and all timers, then reopens one empty segment so
            // recording resumes at once.
            PositionsGraphs.Clear();
            PositionsGraphs.Add(new());
            SpeedrunPositions.Clear();
            _currentDelay = 0;
            _speedrunDelay = 0;
            _totalTime = 0;
        }

        // A win adds a final point outside the interval schedule, so the route ends where the
        // player finished.
        if (tag == GameplayTags.Stats_Gameplay_Win)
        {
            RecordCurrentPosition();
        }
    }

    public override void _Process(double delta)
    {
        base._Process(delta);
        _currentDelay += (float)delta;

        // Both timers accumulate every frame, even outside speedrun mode. The speedrun timer only
        // holds back its samples, not the clock.
        _speedrunDelay += (float)delta;
        _totalTime += (float)delta;
        // Samples are skipped while no game mode manager is valid. The surplus over one second
        // keeps building and is drained one second per frame once it becomes valid again.
        if (_speedrunDelay >= 1f && GameModeManager.Instance.IsValid())
        {
            // Subtracting instead of zeroing carries the overshoot forward. A frame that ends at
            // 1.03 leaves 0.03, so the samples stay on whole-second spacing.
            _speedrunDelay -= 1f;

            if (GameModeManager.Instance.GetCurrentModeType() == GameModeType.Speedrun)
            {
                RigidBody3DEntity player = this.GetEntity<RigidBody3DEntity>();
                SpeedrunPositions.Add(new(player.GlobalPosition.X, player.GlobalPosition.Y, player.GlobalPosition.Z,
                    _totalTime));
            }
        }

        if (_currentDelay >= RecordInterval)
        {
            // Same carry-over as the speedrun timer. With an interval of 5 and a frame ending at
            // 5.02, 0.02 remains, so later samples stay near 10, 15 and onward.
            _currentDelay = _currentDelay - RecordInterval;
            RecordCurrentPosition();
        }
    }

    private void RecordCurrentPosition()
    {
        // After a restart or OnStart there is always at least one segment. The check only guards
        // the case where none exists yet.
        if (PositionsGraphs.Count > 0)
        {
            // Always appends to the newest segment, which belongs to the current life.
            List<(Vector4, bool)> list = PositionsGraphs[^1];
            RigidBody3DEntity player = this.GetEntity<RigidBody3DEntity>();
            (Vector4, bool) data = (
                new Vector4(player.GlobalPosition.X, player.GlobalPosition.Y, player.GlobalPosition.Z, _totalTime),
                player.DeathComponent.IsDead());
            list.Add(data);
        }
    }


    #region Generated

    public override void _Notification(int what) => ProcessNotification(what);


// Godot's own source generator writes these members; this hand-written copy would clash with it.
#if false
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal static new System.Collections.Generic.List<Godot.Bridge.MethodInfo> GetGodotMethodList()
    {
        System.Collections.Generic.List<Godot.Bridge.MethodInfo> methods = new(6);
        methods.Add(new(MethodName.GetTotalTime,
            new(Variant.Type.Float, "", PropertyHint.None, "", PropertyUsageFlags.Default, false),
            MethodFlags.Normal, null, null));
        methods.Add(new(MethodName.OnStart,
            new(Variant.Type.Nil, "", PropertyHint.None, "", PropertyUsageFlags.Default, false),
            MethodFlags.Normal, null, null));
        methods.Add(new(MethodName.OnDestroy,
            new(Variant.Type.Nil, "", PropertyHint.None, "", PropertyUsageFlags.Default, false),
            MethodFlags.Normal, null, null));
        methods.Add(new(MethodName._Process,
            new(Variant.Type.Nil, "", PropertyHint.None, "", PropertyUsageFlags.Default, false),
            MethodFlags.Normal,
            new() { new(Variant.Type.Float, "delta", PropertyHint.None, "", PropertyUsageFlags.Default, false) }, null));
        methods.Add(new(MethodName.RecordCurrentPosition,
            new(Variant.Type.Nil, "", PropertyHint.None, "", PropertyUsageFlags.Default, false),
            MethodFlags.Normal, null, null));
        methods.Add(new(MethodName._Notification,
            new(Variant.Type.Nil, "", PropertyHint.None, "", PropertyUsageFlags.Default, false),
            MethodFlags.Normal,
            new() { new(Variant.Type.Int, "what", PropertyHint.None, "", PropertyUsageFlags.Default, false) }, null));
        return methods;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal static new System.Collections.Generic.List<Godot.Bridge.PropertyInfo> GetGodotPropertyList()
    {
        System.Collections.Generic.List<Godot.Bridge.PropertyInfo> properties = new(4);
        properties.Add(new(Variant.Type.Float, PropertyName.RecordInterval, PropertyHint.None, "", PropertyUsageFlags.ScriptVariable | PropertyUsageFlags.Default, true));
        properties.Add(new(Variant.Type.Float, PropertyName._currentDelay, PropertyHint.None, "", PropertyUsageFlags.ScriptVariable, false));
        properties.Add(new(Variant.Type.Float, PropertyName._speedrunDelay, PropertyHint.None, "", PropertyUsageFlags.ScriptVariable, false));
        properties.Add(new(Variant.Type.Float, PropertyName._totalTime, PropertyHint.None, "", PropertyUsageFlags.ScriptVariable, false));
        return properties;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void SaveGodotObjectData(Godot.Bridge.GodotSerializationInfo info)
    {
        base.SaveGodotObjectData(info);
        info.AddProperty(PropertyName.RecordInterval, Variant.From<float>(this.RecordInterval));
        info.AddProperty(PropertyName._currentDelay, Variant.From<float>(this._currentDelay));
        info.AddProperty(PropertyName._speedrunDelay, Variant.From<float>(this._speedrunDelay));
        info.AddProperty(PropertyName._totalTime, Variant.From<float>(this._totalTime));
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void RestoreGodotObjectData(Godot.Bridge.GodotSerializationInfo info)
    {
        base.RestoreGodotObjectData(info);
        if (info.TryGetProperty(PropertyName.RecordInterval, out var _value_RecordInterval))
            this.RecordInterval = _value_RecordInterval.As<float>();
        if (info.TryGetProperty(PropertyName._currentDelay, out var _value__currentDelay))
            this._currentDelay = _value__currentDelay.As<float>();
        if (info.TryGetProperty(PropertyName._speedrunDelay, out var _value__speedrunDelay))
            this._speedrunDelay = _value__speedrunDelay.As<float>();
        if (info.TryGetProperty(PropertyName._totalTime, out var _value__totalTime))
            this._totalTime = _value__totalTime.As<float>();
    }
#endif

    /// <summary>
    /// Cached nullable entity reference
    /// </summary>
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);

    /// <summary>
    /// Get the entity as the specified type with caching
    /// </summary>
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);

    public ComponentType GetComponentType() => ComponentType.PlayerJourneyRecordComponent;

    public void RegisterComponent()
    {
        EcsHelper.RegisterComponent(this);
    }

    #region ILifecycleHandler

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

    #endregion

// Godot's own source generator writes these members; this hand-written copy would clash with it.
#if false
    public new class MethodName : Node.MethodName
    {
        public new static readonly Godot.StringName GetTotalTime = "GetTotalTime";

        public new static readonly Godot.StringName OnStart = "OnStart";

        public new static readonly Godot.StringName OnDestroy = "OnDestroy";

        public new static readonly Godot.StringName _Process = "_Process";

        public new static readonly Godot.StringName RecordCurrentPosition = "RecordCurrentPosition";

        public new static readonly Godot.StringName _Notification = "_Notification";
    }

    public new class PropertyName : Node.PropertyName
    {
        public new static readonly Godot.StringName RecordInterval = "RecordInterval";

        public new static readonly Godot.StringName _currentDelay = "_currentDelay";

        public new static readonly Godot.StringName _speedrunDelay = "_speedrunDelay";

        public new static readonly Godot.StringName _totalTime = "_totalTime";
    }

    public new class SignalName : Node.SignalName
    {
    }
#endif

    #endregion
}
