/*
 * Plays the assigned 3D sound each time the linked interactable fires its primary action; nothing
 * happens until OnStart subscribes the handler.
 */
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractablePlaySoundComponent : Node, IComponent {
    [Export] public InteractableComponent Interactable;
    [Export] public AudioStreamPlayer3D SoundPlayer;
    
    public void OnStart() {
        Interactable.OnPrimaryAction += (component, interactableComponent) => {
            SoundPlayer.Play();
        };
    }
}
