/*
 * Opens the character editor when the local player uses the linked interactable, and hides the
 * listed nodes while the editor shows.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableShowCharacterEditorComponent : Node, IComponent
{
	[Export] public InteractableComponent Interactable;
	[Export] public Node3D[] NodesToHide;


	public void OnStart()
	{
		Interactable.OnLocalInteraction += (component, interactableComponent) =>
		{
			CharacterEditorUIController.Instance.Show();
		};
	}

	public void OnUpdate(double delta)
	{
		foreach (Node3D node in NodesToHide)
		{
			// Reset each frame, so the nodes reappear once the editor closes.
			node.Visible = !CharacterEditorUIController.Instance.IsVisible();
		}
	}
}
