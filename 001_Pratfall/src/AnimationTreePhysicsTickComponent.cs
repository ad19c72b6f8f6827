/*
 * Advances an AnimationTree by hand from the physics loop: _Ready turns off the tree's own
 * processing, then each _PhysicsProcess call steps it by that frame's delta.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class AnimationTreePhysicsTickComponent : Node, IComponent
{
    [Export] public AnimationTree AnimationTree;

    private IEntity __internalEntity;

    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);

    public override void _Ready()
    {
        base._Ready();

        // With Active off the tree does not advance by itself, so only the Advance call below
        // moves it.
        AnimationTree.Active = false;
    }

    public override void _PhysicsProcess(double delta)
    {
        base._PhysicsProcess(delta);

        // Steps the tree by the physics delta, so its pace follows the physics rate.
        AnimationTree.Advance(delta);
    }

    public ComponentType GetComponentType() => ComponentType.AnimationTreePhysicsTickComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent(this);
}
