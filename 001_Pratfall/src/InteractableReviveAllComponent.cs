/*
 * Lets players use an interactable to revive the dead. OnStart wires a handler that plays an error
 * sound when nobody is dead. Otherwise it can disable the point after one use, and asks to revive
 * the local player at RevivePoint. A custom-game setting hides the prompt and greys the light.
 */
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableReviveAllComponent : Node, IComponent {
    [Export] public bool Enabled = true;
    [Export] public InteractableComponent Interactable;
    [Export] public MeshInstance3D LightMesh;
    [Export] public Color DisabledLightColor = Colors.Gray;
    [Export] public Node3D RevivePoint;
    [Export] public bool OnlyOnce = true;
    [Export] public AudioClip ErrorSound;
    [Export] public GpuParticles3D ParticlesToDisable;
    
    public void OnStart() {
        if (!Enabled) {
            return;
        }
        
        // Copying the material first keeps the emission changes below from altering other meshes
        // that share it.
        LightMesh.SetSurfaceOverrideMaterial(0, (StandardMaterial3D) LightMesh.GetActiveMaterial(0).Duplicate());

        if (CustomGameManager.GetGameSettings<bool>(CustomGameSettings.DisableHydrantRevive)) {
            // No hydrants (no visual interaction) in custom rounds
            Interactable.IsVisibleAsInteractionCondition += (_component, _interactableComponent) => {
                return false;
            };
            ((StandardMaterial3D) LightMesh.GetActiveMaterial(0)).Emission = DisabledLightColor;
        }
        
        // This is still subscribed when the custom setting hides the prompt.
        Interactable.OnInteraction += (component, interactableComponent) => {
            if (!AnyPlayerDead()) {
                Node3D entity = GetEntity<Node3D>();
                ErrorSound.Play(entity.GlobalPosition);
                return;
            }
            
            // Disabling happens on any use while someone is dead, even when the local player is
            // alive.
            if (OnlyOnce) {
                Interactable.IsInteractable = false;
                ParticlesToDisable.Emitting = false;
                ((StandardMaterial3D) LightMesh.GetActiveMaterial(0)).Emission = DisabledLightColor;
            }
            
            if (Player.LocalPlayer.DeathComponent.IsDead()) {
                Player.LocalPlayer.PlayerReviveComponent.RequestRevive(RevivePoint.GlobalPosition, 150);
            }
        };
    }
    
    /// <summary>
    /// Returns at the first dead player; an empty player list yields false.
    /// </summary>
    bool AnyPlayerDead() {
        foreach (var player in PlayerManager.Instance.GetAllPlayer()) {
            if (player.DeathComponent.IsDead()) {
                return true;
            }
        }

        return false;
    }
}
