/*
 * When the entity's hit points reach zero, knocks back the player owning the network component
 * reported with the change: pushes them away from the entity, makes them unconscious for two
 * seconds and plays a hit sound there.
 */
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class KnockbackOnHitComponent : Node, IComponent
{
    [Export] public AudioClip HitSound;

    public override void _EnterTree()
    {
        base._EnterTree();

        Entity.HitPointsComponent.OnHitPointsChange += (hp, networkCmp) =>
        {
            if (hp == 0)
            {
                if (networkCmp.IsValid())
                {
                    var player = Helper.GetParentOfType<Player>(networkCmp);

                    if (player.IsValid())
                    {
                        var Node3D = this.GetEntity<Node3D>();

                        // Points from the entity to the player and is flattened, so the push is
                        // horizontal before the tilt below.
                        var dir = player.GlobalPosition - Node3D.GlobalPosition;
                        dir.Y = 0;
                        dir = dir.Normalized();

                        // Tilts the flat direction upward: (1,0,0) becomes (1,0.5,0) normalized,
                        // about (0.89,0.45,0).
                        var upDir = dir;
                        upDir.Y = 0.5f;
                        upDir = upDir.Normalized();

                        // Scaling by mass gives every player the same speed change of about 10
                        // units per second.
                        player.ApplyImpulseSafe(upDir * player.Mass * 10f);
                        player.PlayerUnconsciousComponent.SetUnconsciousFor(2f);

                        HitSound.Play(Node3D.GlobalPosition);
                    }
                }
            }
        };
    }
}
