/*
 * Multiplies the exported directional light's energy by Multiplier in OnStart, but only when
 * GodotHelper reports the Compatibility renderer; with any other renderer the light is left as
 * set. Godot notifications arrive through _Notification and are passed to LifecycleHelper with
 * this node.
 */
using System.Runtime.CompilerServices;
using Godot;
using Godot.Bridge;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class IncreaseLightIntensityOnCompatibilityRendererComponent : Node, IComponent, ILifecycleHandler
{
	[Export] public DirectionalLight3D Light;
	[Export] public float Multiplier = 1.0f;

	public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
	private IEntity __internalEntity;
	
	public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
	public ComponentType GetComponentType() => ComponentType.IncreaseLightIntensityOnCompatibilityRendererComponent;
	public void RegisterComponent() => EcsHelper.RegisterComponent<IncreaseLightIntensityOnCompatibilityRendererComponent>(this);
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
		
		// This scales the current value in place, so energy 2 with Multiplier 1.5 becomes 3, and a
		// second OnStart would give 4.5.
		Light.LightEnergy *= Multiplier;
	}
	public override void _Notification(int what) => ProcessNotification(what);
}
