/*
 * Shows a stat's progress on a 3D label as a three-digit counter whose color changes with each
 * full thousand. It refreshes once on start and then about once per second. The stats behavior is
 * looked up when needed until one is found.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Godot;
using Godot.Bridge;
using Godot.Collections;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
[ScriptPath("res://scripts/gameplay/components/TrackerHatNumberComponent.cs")]
public partial class TrackerHatNumberComponent : Node, IComponent, ILifecycleHandler
{
    [Export]
    public Label3D Label;
    [Export]
    public StatsConfig TargetStats;
    [Export]
    public Color[] TextColors;

    private StatsRuntimeBehavior _statsRuntimeBehavior;
    private float _timer = 0;

    public void OnStart()
    {
        UpdateNumber();
    }

    public void OnUpdate(double delta)
    {
        _timer += (float)delta;

        // Overshoot is kept: a frame that pushes the timer to 1.03 triggers a refresh and leaves
        // 0.03.
        if (_timer > 1)
        {
            _timer -= 1;
            UpdateNumber();
        }
    }

    private void UpdateNumber()
    {
        // The lookup is retried on every refresh until it gives a valid behavior.
        if (!_statsRuntimeBehavior.IsValid())
        {
            _statsRuntimeBehavior = Entity.StatsRuntimeComponent.GetStatsRuntimeBehavior(TargetStats);
        }

        if (_statsRuntimeBehavior.IsValid())
        {
            _statsRuntimeBehavior.GetProgress(out float progress, out float maxThreshold);

            // For progress 2345.7, remaining is 345 and rotation is 2; with two TextColors the
            // color is TextColors[0]. The "000" format pads small values, so progress 7 shows as
            // "007". TextColors needs at least one entry for the modulo.
            int remaining = (int)progress % 1000;

            int rotation = (int)progress / 1000;

            Color color = TextColors[rotation % TextColors.Length];

            Label.Text = $"{remaining:000}";
            Label.Modulate = color;
        }
    }

    #region Godot

    public ComponentType GetComponentType()
    {
        return ComponentType.TrackerHatNumberComponent;
    }
    public void RegisterComponent()
    {
        EcsHelper.RegisterComponent(this);
    }
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.Update;
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
    public override void _Notification(int what) => this.ProcessNotification(what);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    private IEntity __internalEntity;
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);

    #endregion
}
