/*
 * Holds editor-set data for an entity: a scene, a self-network flag, a material override and an
 * amount defaulting to 3. It supplies the shared entity lookup, type tag and registration members.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class ExtractableComponent : Node, IComponent
{
    [Export]
    public PackedScene Scene;

    [Export] public bool IsSelfNetworkComponent;

    [Export]
    public MaterialConfig MaterialOverride;

    [Export] public int Amount = 3;

    #region Interface methods

    /// <summary>
    /// The backing field is passed by reference, so the helper can read and write it when resolving
    /// the owning entity.
    /// </summary>
    public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);

    public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
    public ComponentType GetComponentType() => ComponentType.ExtractableComponent;

    public void RegisterComponent() => EcsHelper.RegisterComponent(this);

    private IEntity __internalEntity;
    #endregion
}
