using Godot;

/// <summary>
/// This attaches to a coin entity,
/// it holds the coin value and the time the coin spawned
/// </summary>
[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class GoldCoinComponent : Node, IComponent
{
    [Export] public int Value = 1;

    public double SpawnTime;
    public ulong Id;

    private IEntity __internalEntity;

    public override void _EnterTree()
    {
        // Milliseconds since engine start, set each time the node enters the tree.
        SpawnTime = Time.GetTicksMsec();
    }

    public override void _PhysicsProcess(double delta)
    {
        base._PhysicsProcess(delta);

        // Gravity is forced back to 1 on every physics tick, overriding any other change to the
        // body's gravity scale.
        this.GetEntity<RigidBody3DCheapEntity>().GravityScale = 1;
    }


    // IComponent Interface
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);
    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);

    public ComponentType GetComponentType() => ComponentType.GoldCoinComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent<GoldCoinComponent>(this);
}
