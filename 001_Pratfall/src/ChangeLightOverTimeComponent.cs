/*
 * Records the light's starting energy, and its range if it is an omni light, when the node is
 * ready. It then wires an activation strategy so that each activation starts one timed
 * interpolation job. At each step of the job, energy and range are the start values scaled by
 * curve samples, and the color is taken from the gradient. Any unset curve or gradient is skipped,
 * and activations are ignored while the current job handle is still valid.
 */
using System.Runtime.CompilerServices;
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class ChangeLightOverTimeComponent : Node, IComponent, ILifecycleHandler
{
	[ExportCategory("Mappings")]
	[Export] public InteractableComponent InteractableComponent;
	[Export] public Light3D Light;
	[Export] public ActivationStrategy StartLightChangeActivation;

	[ExportCategory("Light Settings")]
	[Export] public float TotalTime = 1f;
	[Export] public Curve EnergyMultiCurve;
	[Export] public Gradient ColorGradient;

	[ExportCategory("OmniLight Settings")]
	[Export] public Curve OmniRangeMultiCurve;

	/// <summary>
	/// Captured once in OnReady so the curves always scale the original values and never compound.
	/// For example, a start energy of 2 and a curve sample of 0.5 gives an energy of 1.
	/// </summary>
	float _startEnergy;
	float _startOmniRange;
	OmniLight3D _omniLight;
	JobHandle _changeJob;
	private IEntity __internalEntity;

	#region Lifecycle
	public void OnReady()
	{
		_startEnergy = Light.LightEnergy;
		if (Light is OmniLight3D omni)
		{
			_omniLight = omni;
			_startOmniRange = _omniLight.OmniRange;
		}

		// The instantiated strategy overwrites the exported one, so OnDestroy cleans up the live
		// instance.
		StartLightChangeActivation = StartLightChangeActivation.Instantiate(Entity, InteractableComponent, (entity, _) =>
		{
			StartChange();
		});
	}
	public void OnDestroy()
	{
		StartLightChangeActivation.CleanupIfNotNull();
	}

	void StartChange()
	{
		// Prevents overlapping jobs from writing the light at the same time.
		if (_changeJob.IsValid()) return;

		_changeJob = LerpJob.Create((job, t) =>
		{
			if (Light.IsValid() && EnergyMultiCurve != null)
				Light.LightEnergy = _startEnergy * EnergyMultiCurve.Sample(t);
			if (Light.IsValid() && ColorGradient != null)
				Light.LightColor = ColorGradient.Sample(t);

			// _omniLight stays null for non-omni lights, so this branch never runs for them.
			if (_omniLight.IsValid() && OmniRangeMultiCurve != null)
				_omniLight.OmniRange = _startOmniRange * OmniRangeMultiCurve.Sample(t);
		}, j => { }, TotalTime);
	}
	#endregion

	#region Ecs
	public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
	public T GetEntity<T>() where T : class => Entity.CastEntityTo<T>();
	public ComponentType GetComponentType() => ComponentType.ChangeLightOverTimeComponent;
	public void RegisterComponent() { EcsHelper.RegisterComponent(this); }
	#endregion

	#region Universal
	[MethodImpl(MethodImplOptions.AggressiveInlining)] public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;
	[MethodImpl(MethodImplOptions.AggressiveInlining)] public override void _Notification(int what) => ProcessNotification(what);
	[MethodImpl(MethodImplOptions.AggressiveInlining)] public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
	#endregion
}
