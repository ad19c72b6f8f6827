/*
 * Marks an entity, which must also have a NetworkComponent, with a coin-chance flag that defaults
 * to true. It supplies the shared entity lookup, type tag and registration members.
 */
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class TrashableComponent : Node, IComponent
{
    [Export] public bool HasCoinChance = true;

    #region Interface methods

    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);

    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    public ComponentType GetComponentType() => ComponentType.TrashableComponent;

    public void RegisterComponent() => EcsHelper.RegisterComponent(this);

    private IEntity __internalEntity;
    #endregion
}
