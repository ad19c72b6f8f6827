/*
 * Tracks whether a player carries the crown through a networked boolean that only the authority
 * instance changes. TakeCrown sets it, and a ragdoll drops it. Every change, local or replicated,
 * plays a pickup or drop sound chosen by whether this instance has authority, then refreshes which
 * crown visual is shown. Dropping clears the flag and spawns a networked physics crown at the worn
 * crown's position and rotation. OnReady registers the variable before OnStart subscribes to the
 * ragdoll and local-hiding events.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class PlayerCrownComponent : Node, IComponent
{
    [Export] public Node3D CrownVisual;
    [Export] public Node3D FakeCrownVisual;
    [Export] public PackedScene CrownScene;

    [Export] public AudioClip PickupLocalCrownSound;
    [Export] public AudioClip PickupNonLocalCrownSound;
    [Export] public AudioClip DropLocalCrownSound;
    [Export] public AudioClip DropNonLocalCrownSound;

    /// <summary>
    /// Registered with the entity's network component in OnReady, where its OnValueChanged handler
    /// drives the sounds and visuals.
    /// </summary>
    NetworkVarBool _hasCrown = new(false);
    public bool HasCrown => _hasCrown.Value;

    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(_hasCrown);
        _hasCrown.OnValueChanged += (b) =>
        {
            if (b)
            {
                var player = GetEntity<Node3D>();
                if (Entity.NetworkComponent.HasAuthority())
                    PickupLocalCrownSound.Play(player.GlobalPosition);
                else
                    PickupNonLocalCrownSound.Play(player.GlobalPosition);
            }
            else
            {
                var player = GetEntity<Node3D>();
                if (Entity.NetworkComponent.HasAuthority())
                    DropLocalCrownSound.Play(player.GlobalPosition);
                else
                    DropNonLocalCrownSound.Play(player.GlobalPosition);
            }

            UpdateCrownVisibility();
        };
    }

    public void OnStart()
    {
        Entity.RagdollComponent.OnRagdollChanged += OnRagdollChanged;
        GetEntity<Player>().OnNodesHiddenLocally += OnNodesHiddenLocally;
    }

    public void OnDestroy()
    {
        GetEntity<Player>().OnNodesHiddenLocally -= OnNodesHiddenLocally;
        Entity.RagdollComponent.OnRagdollChanged -= OnRagdollChanged;
    }

    private void OnNodesHiddenLocally(bool obj)
    {
        UpdateCrownVisibility();
    }

    private void UpdateCrownVisibility()
    {
        CrownVisual.Visible = _hasCrown.Value;
        // On the authority instance, holding the crown shows exactly one of the two visuals,
        // chosen by the player's local-hiding visibility flag; without the crown both are hidden.
        if (Entity.NetworkComponent.HasAuthority() == true)
        {
            if (!_hasCrown.Value)
            {
                FakeCrownVisual.Visible = false;
            }
            else
            {
                var player = GetEntity<Player>();
                FakeCrownVisual.Visible = player.NodesHiddenLocallyVisiblity;
                CrownVisual.Visible = !FakeCrownVisual.Visible;
            }
        }
    }

    private void OnRagdollChanged(bool obj)
    {
        if (obj && _hasCrown.Value && Entity.NetworkComponent.HasAuthority())
        {
            _hasCrown.Value = false;
            var crown = Network.ComponentManager.SpawnNetworkPrefab(CrownScene).RootNode as RigidBody3D;
            // The spawned crown takes the worn visual's global pose, so the drop starts where the
            // worn crown was.
            crown.GlobalPosition = CrownVisual.GlobalPosition;
            crown.GlobalRotation = CrownVisual.GlobalRotation;
        }
    }

    public void TakeCrown()
    {
        if (Entity.NetworkComponent.HasAuthority())
            _hasCrown.Value = true;
    }
}
