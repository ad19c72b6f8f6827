/*
 * Shows or hides all listed nodes together on a roll seeded by this node's rounded global
 * position. The same spot therefore always gives the same result.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class NodeRandomizerComponent : Node3D, IComponent, ILifecycleHandler
{
    [Export] public Godot.Node3D[] Nodes;
    [Export] public float Chance = 10f;

    public void OnStart()
    {
        var rng = new Pcg32(ProceduralCaveComponent.Instance.GetPositionSeed(GlobalPosition.RoundToVector3I()));
        int random = rng.Next(0, 10000);
        // Maps the roll onto a percent scale, so Chance is a percentage. A roll of 950 gives 9.5,
        // which is below the default 10, so the nodes are shown.
        float rand = random / 100f;

        if (rand < Chance)
        {
            foreach (var t in Nodes)
            {
                t.Visible = true;
            }

            return;
        }
        
        foreach (var t in Nodes)
        {
            t.Visible = false;
        }
    }
}
