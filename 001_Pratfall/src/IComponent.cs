/// <summary>
/// Component contract exposing its owning entity, a typed entity lookup, its component type and a
/// registration call.
/// </summary>
public interface IComponent
{
	IEntity Entity { get; }

	T GetEntity<T>() where T : class;
	ComponentType GetComponentType();
	void RegisterComponent();
}
