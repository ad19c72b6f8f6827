/*
 * Attaches an exported Texture2D icon to an entity. As an IComponent, it resolves its entity
 * lazily through EcsHelper and reports its type as IconComponent.
 */
using System.Runtime.CompilerServices;
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class IconComponent : Node, IComponent
{
	[Export]
	public Texture2D Icon;

	// IComponent implementation
	private IEntity __internalEntity;
	public IEntity Entity
	{
		get
		{
			return EcsHelper.GetEntityRef(ref __internalEntity, this);
		}
	}
	public T GetEntity<T>() where T : class
	{
		return EcsHelper.CastEntityTo<T>(Entity);
	}

	public ComponentType GetComponentType()
	{
		return ComponentType.IconComponent;
	}

	public void RegisterComponent()
	{
		EcsHelper.RegisterComponent<IconComponent>(this);
	}
}
