/*
 * Lets a player mark this statue as their checkpoint and later revives an entity at it.
 * Interaction disables the statue and, on the authority only, passes it to the interacting
 * entity's checkpoint component. Mark and Unmark change a networked bool only on the authority.
 * The bool's change handler, set up in OnReady, updates interactability, light and particles.
 * TriggerRevive revives the given entity on a deferred call, then marks the chunk entity dead and,
 * if DestroyOnRevive is set, frees the statue.
 */
using Godot;

[RequireComponent<NetworkComponent>]
[GlobalClass]
public partial class CheckpointStatueComponent : Node, IComponent, ILifecycleHandler {
  [Export] public InteractableComponent Interactable;
  [Export] public Node3D RespawnPoint;
  [Export] public MeshInstance3D LightMesh;
  [Export] public Color EnabledLightColor = Colors.Gray;
  [Export] public Color DisabledLightColor = Colors.Gray;
  [Export] public int NewHealth = 50;
  [Export] public AudioClip SetCheckpointSound;
  [Export] public GpuParticles3D EnabledParticles;
  [Export] public GpuParticles3D ParticlesToDisable;
  [Export] public bool DestroyOnRevive = true;

  private NetworkVarBool _isMarked = new(false);

  public void OnReady() {
    if (LightMesh.IsValid()) {
      // The active material is duplicated first so that later Emission changes tint only this
      // statue, not every mesh sharing the material.
      LightMesh.SetSurfaceOverrideMaterial(0, (StandardMaterial3D)LightMesh.GetActiveMaterial(0).Duplicate());
    }

    // A reusable statue with the hydrant-revive setting turned off is hidden from interaction and
    // dark from the start.
    if (DestroyOnRevive == false && CustomGameManager.GetGameSettings(CustomGameSettings.DisableHydrantRevive, false)) {
      Interactable.IsVisibleAsInteractionCondition += (component, interactableComponent) => false;
      if (LightMesh.IsValid()) {
        ((StandardMaterial3D)LightMesh.GetActiveMaterial(0)).Emission = DisabledLightColor;
      }
    }

    Entity.NetworkComponent.RegisterVar(_isMarked);
    // With DestroyOnRevive, marking disables interaction and unmarking enables it again.
    _isMarked.OnValueChanged += (b) => {
      if (DestroyOnRevive) {
        Interactable.IsInteractable = !b;

        if (LightMesh.IsValid()) {
          ((StandardMaterial3D)LightMesh.GetActiveMaterial(0)).Emission = EnabledLightColor;
        }
      } else {
        // This does kinda mean that the checkpoint hydrant will one shot to disable the revive.
        if (b) {
          Interactable.IsInteractable = false;

          if (LightMesh.IsValid()) {
            ((StandardMaterial3D)LightMesh.GetActiveMaterial(0)).Emission = DisabledLightColor;
          }
        }
      }

      EnabledParticles.Emitting = b;
    };
  }

  public override void _EnterTree() {
    base._EnterTree();

    Interactable.OnInteraction += (component, interactableComponent) => {
      // Interaction is disabled straight away on every peer, but only the authority assigns the
      // checkpoint.
      Interactable.IsInteractable = false;

      if (Entity.NetworkComponent.HasAuthority()) {
        component.Entity.PlayerCheckpointComponent.SetCheckpointComponent(this);
      }
    };
  }

  public void TriggerRevive(IEntity entity) {
    EnabledParticles.Emitting = false;
    if (ParticlesToDisable.IsValid()) {
      ParticlesToDisable.Emitting = false;
    }
    // The revive runs deferred, so the statue may already be freed by then; the validity check
    // guards that.
    DeferredManager.Instance.Schedule(() => {
      var node = this.GetEntity<Node3D>();
      if (node.IsValid()) {
        if (RespawnPoint.IsValid()) {
          entity.PlayerReviveComponent.RequestRevive(RespawnPoint.GlobalPosition, NewHealth, true, false, true, true);
        } else {
          // Without a RespawnPoint, the entity is revived at the statue's own position.
          entity.PlayerReviveComponent.RequestRevive(node.GlobalPosition, NewHealth, true, false, true, true);
        }

        if (Entity.ChunkEntityComponent.IsValid()) {
          Entity.ChunkEntityComponent.MarkDead();
        }

        if (DestroyOnRevive) {
          node.QueueFree();
        }
      }
    });
  }

  public void Mark() {
    if (Entity.NetworkComponent.HasAuthority()) {
      var node = this.GetEntity<Node3D>();
      SetCheckpointSound.Play(node.GlobalPosition);
      // Setting the value runs the OnValueChanged handler registered in OnReady.
      _isMarked.Value = true;
      if (Entity.ChunkEntityComponent.IsValid()) {
        // While the statue is marked it is taken out of chunk registration, and Unmark registers
        // it again.
        Entity.ChunkEntityComponent.UnRegister();
      }
    }
  }

  public void Unmark() {
    if (Entity.NetworkComponent.HasAuthority()) {
      _isMarked.Value = false;
      if (Entity.ChunkEntityComponent.IsValid()) {
        Entity.ChunkEntityComponent.Register();
      }
    }
  }
}
