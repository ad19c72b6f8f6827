/*
 * Scales the exported GPU particle node's particle count by Multiplier in OnStart, only under the
 * Compatibility renderer. Notifications are routed through LifecycleHelper in the same way as the
 * other components.
 */
using System.Runtime.CompilerServices;
using Godot;
using Godot.Bridge;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class IncreaseParticlesOnCompatibilityRendererComponent : Node, IComponent, ILifecycleHandler
{
	[Export] public GpuParticles3D Particles;
	[Export] public float Multiplier = 1.0f;

	public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
	private IEntity __internalEntity;

	public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
	public ComponentType GetComponentType() => ComponentType.IncreaseParticlesOnCompatibilityRendererComponent;
	public void RegisterComponent() => EcsHelper.RegisterComponent<IncreaseParticlesOnCompatibilityRendererComponent>(this);
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;
	
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);

	public void OnStart()
	{
		if (GodotHelper.GetRenderer() != GodotRenderer.Compatibility)
		{
			return;
		}
		
		// Amount is an integer, so the scaled product is rounded. For example, 20 particles with
		// Multiplier 0.33 gives 6.6, which rounds to 7.
		Particles.Amount = Mathf.RoundToInt(Particles.Amount * Multiplier);
	}
	public override void _Notification(int what) => ProcessNotification(what);
}
