/*
 * Puts any player who enters the trigger area into unconsciousness for StunDuration, using the
 * trigger's body-entered signal that is hooked when the node is ready.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class StunAreaComponent : Node, IComponent
{
    [Export] public Area3D Trigger;
    [Export] public float StunDuration = 10;

    public override void _Ready()
    {
        base._Ready();

        Trigger.BodyEntered += (body) =>
        {
            // Bodies that are not a Player are ignored, and the validity check skips freed
            // players.
            if (body as Player is Player pl && pl.IsValid())
            {
                pl.PlayerUnconsciousComponent.SetUnconsciousFor(StunDuration);
            }
        };
    }

    #region Generated Code
    private IEntity __internalEntity;

    public IEntity Entity
    {
        get => EcsHelper.GetEntityRef(ref __internalEntity, this);
    }

    public T GetEntity<T>() where T : class
    {
        return EcsHelper.CastEntityTo<T>(Entity);
    }

    public ComponentType GetComponentType() => ComponentType.StunAreaComponent;
    public void RegisterComponent() => EcsHelper.RegisterComponent<StunAreaComponent>(this);
    #endregion
}
