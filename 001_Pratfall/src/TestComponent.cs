/*
 * Godot node serving as a component with an exported target parent and integer value. On ready it
 * schedules a delayed job that moves its entity node under NewParent if that node is valid. Entity
 * lookup, casting and registration are delegated to EcsHelper.
 */
using Godot;

using Vector2 = System.Numerics.Vector2;
using ImGuiNET;

[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class TestComponent : Godot.Node, IComponent
{
	[Export] public Node NewParent;
	[Export] public int Value;

    private IEntity __internalEntity;
	public IEntity Entity { get => EcsHelper.GetEntityRef(ref __internalEntity, this); }

	public override void _Ready()
	{
		base._Ready();

		// The reparent is deferred through WaitJob rather than done directly inside _Ready.
		WaitJob.Create((job)=>
		{
			if (NewParent.IsValid())
				GetEntity<Node>().Reparent(NewParent);
		}, 20);
	}

	#region EcsNode
	public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);

	public ComponentType GetComponentType() => ComponentType.TestComponent;

	public void RegisterComponent() => EcsHelper.RegisterComponent<TestComponent>(this);

	public override string ToString()
	{
		return $"Test Value: {Value}";
	}
	#endregion EcsNode
}
