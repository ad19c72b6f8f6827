/*
 * Turns a holder's hold transform about the vertical axis in fixed steps on each rotation request,
 * syncing the angle through a reliable network float that only the authority changes.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class RotateHolderComponent : Node, IComponent
{
    [Export(PropertyHint.None), ExportGroup("Mappings")] public InteractableComponent Interactable;
    [Export(PropertyHint.None)] public InteractableHolderComponent InteractableHolder;
    [Export(PropertyHint.None)] public AudioStreamPlayer3D Audio;
    [Export(PropertyHint.None), ExportGroup("Settings")] public float RotationAngle = 90;

    private NetworkVarFloat _holderRotation;
    public override void _Ready()
    {
        base._Ready();
        // Seeds the networked angle, in degrees, from the hold transform's current Y rotation.
        _holderRotation = new(Mathf.RadToDeg(InteractableHolder.HoldTransform.Rotation.Y));
        Interactable.Entity.NetworkComponent.RegisterVar(_holderRotation, NetworkMessageSendOption.Reliable);
        _holderRotation.OnValueChanged += OnRotateHolderNetwork;
        
        Interactable.OnRotation += OnRotateHolder;
    }

    private void OnRotateHolderNetwork(float newRotation)
    {
        // Replaces the whole rotation with (0, angle, 0), clearing any X or Z rotation.
        InteractableHolder.HoldTransform.SetRotation(Vector3.Up * Mathf.DegToRad(newRotation));
        Audio.Play();
    }
    private void OnRotateHolder(InteractionComponent interactionComponent, InteractableComponent interactableComponent)
    {
        if(!Interactable.Entity.NetworkComponent.HasAuthority())
            return;
        // C# % keeps the sign, so with a 90 step from 45 the values run -45, -135, -225, -315,
        // then -405 % 360 = -45.
        _holderRotation.Value = (_holderRotation.Value - RotationAngle) % 360;
    }
}
