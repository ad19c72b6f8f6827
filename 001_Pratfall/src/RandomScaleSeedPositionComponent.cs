/*
 * Scales the entity by NodeScale times a factor from a Pcg32 seeded by the cave's seed for the
 * entity's rounded global position, once, when the component starts.
 */
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class RandomScaleSeedPositionComponent : Node3D, IComponent
{
    [Export] public Node3D NodeToScale;
    [Export] public Vector2 ScaleRange = new Vector2(1, 1);
    [Export] public Vector3 NodeScale = Vector3.One;

    public void OnStart()
    {
        Node3D node3D = this.GetEntity<Node3D>();

        //Scale
        ulong seed1 = ProceduralCaveComponent.Instance.GetPositionSeed(node3D.GlobalPosition.RoundToVector3I());
        Pcg32 rand = new Pcg32(seed1);
        node3D.Scale = NodeScale * rand.Next(ScaleRange.X, ScaleRange.Y);
    }
}
