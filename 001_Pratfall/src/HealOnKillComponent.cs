/*
 * Subscribes in _EnterTree to the entity's hit-point changes and, when a valid network component
 * reports zero, heals the Player found above it by HealAmount.
 */
using Godot;

[RequireComponent(typeof(NetworkComponent))]
[GlobalClass]
public partial class HealOnKillComponent : Node, IComponent
{
	[Export] public ushort HealAmount =50;

	public override void _EnterTree()
	{
		base._EnterTree();

		// Listen to enemy hitpoints and heal when enemy is killed
		Entity.HitPointsComponent.OnHitPointsChange += (ushort hp, NetworkComponent networkCmp) => {
			if (hp == 0 && networkCmp.IsValid()) {
				var player = networkCmp.GetParentOfType<Player>();
				if (player.IsValid()) {
					player.HitPointsComponent.Heal(HealAmount);
				}
			}
		};
	}
}
