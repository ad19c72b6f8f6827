using Godot;

/// <summary>
/// This class handles the networking side of the score counter
/// </summary>
[Component]
[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableScoreCounterComponent : Node, IComponent, ILifecycleHandler {
    /// <summary>
    /// Holds the digit 0 to 9; only the authority writes it, and the registered network var carries
    /// it to every peer.
    /// </summary>
    private NetworkVarInt _count = new(0);
    [Export] public InteractableComponent InteractableCountUp;
    [Export] public InteractableComponent InteractableCountDown;
    [Export] public Node3D[] NumberMeshes;
    [Export] public AudioClip CountChangedSound;
    
    
    public void OnReady() {
        Entity.NetworkComponent.RegisterVar(_count, NetworkMessageSendOption.Reliable);

        // Shows only the mesh whose index equals the digit; meshes are expected in order 0 to 9.
        _count.OnValueChanged += (count) => {
            for (int i = 0; i < NumberMeshes.Length; i++) {
                NumberMeshes[i].Visible = (i == count);
            }
        };
    }

    public void OnStart()
    {
        InteractableCountUp.OnInteraction += (interaction, interactable) => {
            var entity = this.GetEntity<Node3D>();
            
            // The sound plays on every peer that sees the press, before and independent of the
            // authority check.
            CountChangedSound.Play(entity.GlobalPosition, -1);
            
            // If i am the authority just change both localy and over synk
            if (Entity.NetworkComponent.HasAuthority())
            {
                // Wraps 9 back to 0.
                _count.Value = (_count.Value+1) % 10;
            }
        };
        
        InteractableCountDown.OnInteraction += (interaction, interactable) => {
            var entity = this.GetEntity<Node3D>();
            
            CountChangedSound.Play(entity.GlobalPosition, -1);
            
            // If i am the authority just change both localy and over synk
            if (Entity.NetworkComponent.HasAuthority())
            {
                // Adding 10 before the modulo keeps the result non-negative, so 0 wraps to 9
                // instead of giving -1.
                _count.Value = (_count.Value-1+10) % 10;
            }
        };
    }
}
