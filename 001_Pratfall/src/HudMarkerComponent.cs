/*
 * Keeps a HUD marker's distance label up to date. Each frame it measures the distance from the
 * owning entity to the local player, hides the label box past a threshold, and otherwise writes
 * the rounded distance with a metre or foot suffix. OnStart adds the component to
 * NodeInstanceRegistry and OnDestroy removes it. Godot notifications are routed through
 * LifecycleHelper, and GetUpdateType asks for per-frame updates.
 */
using System.Runtime.CompilerServices;
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class HudMarkerComponent : Node3D, IComponent, ILifecycleHandler
{
	[Export]
	public bool Enabled = true;

	[Export]
	public bool ShowOffScreenAtBorder = true;

	[Export]
	public float MaxDistance = -1f;

	[Export]
	public float MinDistance = -1f;

	[Export]
	public Control Control;

	[Export]
	public bool ShowDistance;

	[Export]
	public Control DistanceLabelBox;

	[Export]
	public Label DistanceLabel;

	[Export]
	public float MinDistanceToShowLabel = 100f;

	private int _lastDistance = -1;

	public void OnStart()
	{
		NodeInstanceRegistry.Instance.RegisterNode(this);
	}

	public void OnDestroy()
	{
		NodeInstanceRegistry.Instance.UnregisterNode(this);
	}

	public void OnUpdate(double delta)
	{
		// Control is read only when ShowDistance and Enabled are both true, so in that case it
		// must be assigned.
		if (ShowDistance && Enabled && Control.Visible)
		{
			if (!Player.LocalPlayer.IsValid())
			{
				return;
			}

			// Distance is measured from the owning entity's Node3D, not from this marker node.
			float num = this.GetEntity<Node3D>().GlobalPosition.DistanceTo(Player.LocalPlayer.GlobalPosition);
			// The threshold is an upper bound despite its name: with the default 100, a distance
			// of 150 hides the box and 80 shows it.
			if (num > MinDistanceToShowLabel)
			{
				DistanceLabelBox.Visible = false;
				return;
			}

			DistanceLabelBox.Visible = true;
			int num2 = Helper.ConvertMetersToUserUnits(num);
			// Text is reassigned only when the rounded value changes. Because _lastDistance starts
			// at -1, the first visible update always writes.
			if (num2 != _lastDistance)
			{
				_lastDistance = num2;
				// Only the suffix comes from this setting, and the number is the helper's
				// converted value.
				if (SettingsManager.Current.General.UseMetricUnits)
				{
					DistanceLabel.Text = $"{num2}m";
				}
				else
				{
					DistanceLabel.Text = $"{num2}ft";
				}
			}
		}
	}

	// IComponent implementation
	private IEntity __internalEntity;
	public IEntity Entity
	{
		get
		{
			// The entity is resolved through EcsHelper, which is given the backing field by
			// reference.
			return EcsHelper.GetEntityRef(ref __internalEntity, this);
		}
	}
	public T GetEntity<T>() where T : class
	{
		return EcsHelper.CastEntityTo<T>(Entity);
	}

	public ComponentType GetComponentType()
	{
		return ComponentType.HudMarkerComponent;
	}

	public void RegisterComponent()
	{
		EcsHelper.RegisterComponent<HudMarkerComponent>(this);
	}

	// ILifecycleHandler implementation
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType()
	{
		return LifecycleUpdateType.Update;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what)
	{
		LifecycleHelper.ProcessNotification(this, this, what);
	}

	public override void _Notification(int what)
	{
		ProcessNotification(what);
	}
}
