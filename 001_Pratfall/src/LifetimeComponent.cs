/*
 * Counts up time and kills the entity once Duration seconds have passed; time accrues only on the
 * network authority, or when there is no network component, and pauses while the optional
 * interactable is held.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class LifetimeComponent : Node3D, IComponent, ILifecycleHandler
{
	[Export] public InteractableComponent OptionalInteractable;
	[Export] public float Duration = 5;

	private float _lifeTime;

	public void OnUpdate(double delta)
	{
		var netCmp = Entity.NetworkComponent;
		var isAuth = !netCmp.IsValid() || netCmp.HasAuthority();

		if (isAuth)
		{
			if (OptionalInteractable.IsValid())
			{
				if (OptionalInteractable.GetIsCurrentlyBeeingHeld())
				{
					return;
				}
			}
			
			_lifeTime += (float)delta;

			if (_lifeTime >= Duration)
			{
				Entity.DeathComponent.Kill();
			}
		}
	}
}
