/*
 * Moves a copied collision shape each physics frame as if it were a child of SimulatedParentNode
 * at SimulatedLocalTransform. SetupDropCallback listens for drops on both the original and the
 * current interactable. The first drop from either one unsubscribes both, then frees the copy and
 * this component.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableColliderTrackingComponent : Node, IComponent
{
	[Export]
	public CollisionShape3D OriginalShape;
	[Export]
	public CollisionShape3D ShapeCopy;
	[Export]
	public InteractableComponent OriginalInteractable;
	[Export]
	public InteractableComponent CurrentInteractable;
	
	[Export]
	public Node3D SimulatedParentNode;
	[Export]
	public Transform3D SimulatedLocalTransform;
	
	public void SetupDropCallback()
	{
		OriginalInteractable.OnDropped += OnDroppedInteractable;
		CurrentInteractable.OnDropped += OnDroppedInteractable;
	}
	
	private void OnDroppedInteractable(InteractableComponent interactable, InteractableHolderComponent interactableHolder, bool wasThrown)
	{
		// Both handlers are removed so a drop from the other interactable cannot run this cleanup
		// a second time.
		CurrentInteractable.OnDropped -= OnDroppedInteractable;
		OriginalInteractable.OnDropped -= OnDroppedInteractable;
		
		ShapeCopy.QueueFree();
		
		QueueFree();
	}
	
	public override void _PhysicsProcess(double delta)
	{
		base._PhysicsProcess(delta);
		
		if (SimulatedParentNode.IsValid())
		{
			// With an unrotated parent at x=2 and a local offset of x=1, the copy is placed at
			// x=3.
			var newTransform = SimulatedParentNode.GlobalTransform * SimulatedLocalTransform;
			// A non-finite result is skipped, so the copy stays where it was last placed.
			if (newTransform.IsFinite())
			{
				ShapeCopy.GlobalTransform = newTransform;
			}
		}
	}
	
	#region ECS
	private IEntity __internalEntity;
	public IEntity Entity => EcsHelper.GetEntityRef(ref __internalEntity, this); 
	public T GetEntity<T>() where T : class => EcsHelper.CastEntityTo<T>(Entity);
	public ComponentType GetComponentType() => ComponentType.InteractableColliderTrackingComponent;
	public void RegisterComponent() => EcsHelper.RegisterComponent(this);
	#endregion
}
