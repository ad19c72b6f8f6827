/*
 * Implements a one-shot horn. When the primary action fires on the peer with network authority,
 * the horn either honks or, if it was already used, plays an empty sound. A honk knocks back and
 * kills bat flyers within range, pushes other players away, and sets a replicated "used" flag. A
 * reliable network event carries a bool so other peers replay the matching sound and effects. The
 * flag's change handler swaps between the full and empty models. OnReady registers the flag and
 * wires the handler, OnStart subscribes to input and events, and OnDestroy removes the event
 * subscription.
 */
using System.Collections.Generic;
using Godot;
using Pratfall;

[RequireComponent<NetworkComponent>]
[GlobalClass, Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class InteractableBatHornComponent : Node, IComponent
{
    [Export] public InteractableComponent Interactable;

    [Export] public AudioClip HonkClip;
    [Export] public AudioClip EmptyClip;

    [Export] public GpuParticles3D BigShockwaveParticles;
    [Export] public GpuParticles3D SmallShockwaveParticles;

    [Export] public int Range = 10;

    [Export] public float PlayerPushbackForce = 500f;

    // Visible
    [Export] public Node3D NodeFull;
    [Export] public Node3D NodeEmpty;

    /// <summary>
    /// Replicated "used" flag; it starts false, so the horn begins full.
    /// </summary>
    private NetworkVarBool _wasUsed = new NetworkVarBool(false);
    
    #region LifecycleMethods

    public void OnReady()
    {
        // NETWORKING
        Entity.NetworkComponent.RegisterVar(_wasUsed, NetworkMessageSendOption.Reliable);
        // Sets the initial full look, since the change handler only runs when the value changes.
        NodeFull.Visible = true;
        NodeEmpty.Visible = false;
        _wasUsed.OnValueChanged += (bool b) =>
        {
            if (b)
            {
                NodeFull.Visible = false;
                NodeEmpty.Visible = true;
            }
            else
            {
                NodeFull.Visible = true;
                NodeEmpty.Visible = false;
            }
        };
    }

    public void OnStart()
    {
        // Setup interactable
        Interactable.OnPrimaryAction += (component, interactableComponent) =>
        {
            var node3D = GetEntity<Node3D>();
            // Only the authority applies effects and changes state; other peers react through
            // OnNetworkEventReceived.
            if (Entity.NetworkComponent.HasAuthority())
            {
                if (_wasUsed)
                {
                    EmptyClip.Play(node3D.GlobalPosition);
                    // A false payload tells other peers to play only the empty sound.
                    Entity.NetworkComponent.SendEvent(Constants.EventIdUseAirHorn, new NetworkEvent<bool>(false),
                        NetworkMessageSendOption.Reliable);
                    return;
                }
                Honk();
                // The event goes out before the flag is set; the flag then makes later presses
                // take the empty branch.
                Entity.NetworkComponent.SendEvent(Constants.EventIdUseAirHorn, new NetworkEvent<bool>(true),
                    NetworkMessageSendOption.Reliable);
                _wasUsed.Value = true;

                List<Node> batFlyingMovementComponents;
                if (NodeInstanceRegistry.Instance.GetInstancesDict()
                        .TryGetValue(typeof(BatFlyingMovementComponent), out batFlyingMovementComponents) &&
                    batFlyingMovementComponents != null && batFlyingMovementComponents.Count > 0)
                {
                    foreach (var batFlyingMovementComponent in batFlyingMovementComponents)
                    {
                        var n = batFlyingMovementComponent as BatFlyingMovementComponent;
                        // Compares squared distances to avoid a square root: with Range 10 the
                        // limit is 100, so a bat 9 units away (81) is hit.
                        if (n.GetEntity<Node3D>().GlobalPosition.DistanceSquaredTo(node3D.GlobalPosition) <= Range * Range && n.IsValid())
                        {
                            n.KnockbackAndKillFrom(node3D.GlobalPosition);
                        }
                    }
                }
                
                foreach (var player in PlayerManager.Instance.GetAllPlayer())
                {
                    // The local player is the one honking, so it is not pushed.
                    if (player == Player.LocalPlayer)
                    {
                        continue;
                    }

                    if (player.GlobalPosition.DistanceSquaredTo(node3D.GlobalPosition) <= Range * Range)
                    {
                        // The push direction runs from the local player's position to the target
                        // player, not from the horn.
                        var impulse = (player.GlobalPosition - Player.LocalPlayer.GlobalPosition);
                        impulse = impulse.Normalized();
                        // Adds upward lift before renormalising: (1,0,0) becomes (1,0.2,0), about
                        // (0.98,0.20,0) after normalising, then times 500 by default.
                        impulse.Y += 0.2f;
                        impulse = impulse.Normalized();
                        impulse = impulse.Normalized() * PlayerPushbackForce;
                        player.FirstPersonMovementComponent.KnockbackPlayer(impulse);
                    }
                }
            }
        };
        
        // Received events are handled through a named method so OnDestroy can unsubscribe it.
        Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
    }

    public void OnDestroy()
    {
        Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
    }

    private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
    {
        if (eventId == Constants.EventIdUseAirHorn)
        {
            // A true payload replays the full honk, and a false one plays only the empty sound at
            // the horn.
            if (eventData.GetEvent<NetworkEvent<bool>>().Value)
            {
                Honk();
            }
            else
            {
                var node3D = GetEntity<Node3D>();
                EmptyClip.Play(node3D.GlobalPosition);
            }
        }
    }

    private void Honk()
    {
        var node3D = GetEntity<Node3D>();
        HonkClip.Play(node3D.GlobalPosition);
        // Starts both shockwave particle systems together with the sound.
        BigShockwaveParticles.SetEmitting(true);
        SmallShockwaveParticles.SetEmitting(true);
    }

    #endregion
    
    #region EntityMethods
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;
    
    #endregion
}
