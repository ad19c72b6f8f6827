/*
 * Scene node that exposes a GameplayTagContainer as an entity component; when ready it initializes
 * the container, and it reports its component type and registers itself through the shared entity
 * helpers.
 */
using System.Diagnostics.CodeAnalysis;
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class GameplayTagComponent : Node, IComponent
{
    [Export]
    public GameplayTagContainer Tags;

    [AllowNull]
    private IEntity __internalEntity;

    public override void _Ready()
    {
        base._Ready();

        // Tags may be left unassigned in the inspector, and then Init is skipped.
        if (Tags.IsValid())
        {
            Tags.Init();
        }
    }

    /// <summary>
    /// The backing field is passed by reference to the helper on every access.
    /// </summary>
    public  IEntity  Entity => EcsHelper.GetEntityRef(ref __internalEntity, this);

    public T GetEntity<T>() where T : class
    {
        return Entity.CastEntityTo<T>();
    }

    public ComponentType GetComponentType()
    {
        return ComponentType.GameplayTagComponent;
    }

    public void RegisterComponent()
    {
        this.RegisterComponent<GameplayTagComponent>();
    }
}
