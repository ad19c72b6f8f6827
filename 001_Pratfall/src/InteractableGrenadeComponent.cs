/*
 * Links grenade detonation to handling: any drop starts detonation, picking it up stops
 * detonation, and once it explodes it can no longer be interacted with.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
[Meta(typeof(IComponent))]
public partial class InteractableGrenadeComponent : Node
{
	#region Statics
	
	#endregion
	
	#region Enums
	
	#endregion

	#region Signals
	
	#endregion

	#region Export Variables
    
	[Export] public InteractableComponent Interactable;

	#endregion

	#region Public Variables
	#endregion

	#region Private Variables
	#endregion

	#region Godot Events

	public void OnStart()
	{
		// Detonation starts whether the item was thrown or simply dropped, since wasThrown is
		// ignored.
		Interactable.OnDropped += (component, interactableComponent, wasThrown) =>
		{
			Entity.ExplosionComponent.StartDetonation();
        };
		Interactable.OnPickedUp += (_, _) =>
		{
			Entity.ExplosionComponent.StopDetonation();
		};
		Entity.ExplosionComponent.OnExplosion += (_) =>
		{
			Interactable.IsInteractable = false;
        };
	}
	#endregion
	
	#region Public Methods
    
	public override void _Notification(int what) => this.ProcessNotification(what);
	#endregion

	#region Private Methods
	#endregion
}
