using System;
using Godot;

/// <summary>
/// Component for making entities susceptible to explosions. When hit by a
/// non-random explosion it invokes OnHitByNonRandomExplosion and sends its gameplay event.
/// </summary>
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class ExplosionReceiverComponent : Node, IComponent, ILifecycleHandler
{
	[Export] public GameplayTag Event;
	[Export] public bool OnlyOnce = false;

	public Action OnHitByNonRandomExplosion;

	private bool _wasHit;

	public void OnHitByExplosion(Vector3 position, bool isRandomExplosion)
	{
		// Random explosions are ignored
		if (!isRandomExplosion)
		{
			// Ignore after hit the first time
			if (OnlyOnce)
				if (_wasHit)
					return;

			// Set even when OnlyOnce is false, so enabling OnlyOnce later still remembers an
			// earlier hit.
			_wasHit = true;

			OnHitByNonRandomExplosion?.Invoke(); // Deprecated hardcoded, please use GameplayTag

			// Sent on every accepted hit, alongside the callback, so both listeners fire together.
			GameEventBus.Instance.SendEvent(Event, new GameEvent());
		}
	}
}
