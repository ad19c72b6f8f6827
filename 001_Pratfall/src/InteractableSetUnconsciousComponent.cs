/*
 * Makes the entity that receives a health potion from this interactable unconscious for Duration
 * seconds.
 */
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableSetUnconsciousComponent : Node, IComponent
{
	[Export] public float Duration = 5f;

	public void OnStart()
	{
		Entity.InteractableHealthPotionComponent.OnApplyHealthPotion += (entity) =>
		{
			// Only the peer with authority over the affected entity applies the effect.
			if (entity.NetworkComponent.HasAuthority())
			{
				entity.PlayerUnconsciousComponent.SetUnconsciousFor(Duration);
			}
		};
	}
}
