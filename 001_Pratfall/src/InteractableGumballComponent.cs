/*
 * A networked gumball pickup: when a player with network authority uses it, it is marked used and
 * either pops that player's visible bubble (PopChance percent of the time) or blows the bubble
 * once. The gumball is freed when the bubble pops or BlowOnce returns false. The used flag is sent
 * reliably, and its change handler hides the gumball on each peer. Freeing is done only on the
 * side with authority.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class InteractableGumballComponent : Node3D, IComponent
{
    [Export]
    public InteractableComponent Interactable;

    [Export]
    public int PopChance = 30;

    private Player _lastAffectedPlayer;
    private NetworkVarBool _wasUsed = new NetworkVarBool(false);

    public void OnReady()
    {
        Entity.NetworkComponent.RegisterVar(_wasUsed, NetworkMessageSendOption.Reliable);
        _wasUsed.OnValueChanged += (b) => 
        { 
            if (b) 
            { 
                GetEntity<Node3D>().Visible = false;
                
                // Only peers without authority are blocked from interacting again here.
                if (!Entity.NetworkComponent.HasAuthority())
                {
                    Interactable.IsInteractable = false;
                }
            } 
        };
    }

    public void OnStart()
    {
        Interactable.OnPrimaryAction += (component, interactableComponent) => 
        { 
            var player = component.GetEntity<Player>();
            
            if (player.IsValid() && player.NetworkComponent.HasAuthority())
            {
                _wasUsed.Value = true;
                _lastAffectedPlayer = player;
                
                if (player.PlayerGumballComponent.IsBubbleVisible && GD.RandRange(0, 99) < PopChance)
                {
                    player.PlayerGumballComponent.Pop();
                    DestroyGumball();
                }
                else if (!player.PlayerGumballComponent.BlowOnce())
                {
                    DestroyGumball();
                }
            }
        };
    }

    public override void _Process(double delta)
    {
        if (Entity.NetworkComponent.HasAuthority())
        {
            if (Interactable.GetIsCurrentlyBeeingHeld() && _wasUsed)
            {
                var player = Interactable.CurrentInteractableHolder.GetEntity<Player>();
            
                // While the gumball is still held after use, a visible bubble pops and the gumball
                // is freed once the check with true returns false.
                if (player.IsValid() && player.PlayerGumballComponent.IsBubbleVisible && !Interactable.GetIsCurrentlyBeeingHeld(true))
                {
                    player.PlayerGumballComponent.Pop();
                    DestroyGumball();
                }
            }
            else if (_wasUsed)
            {
                // Used but no longer held: the last user's bubble pops if that player is still
                // valid, then the gumball is freed.
                if (_lastAffectedPlayer.IsValid())
                    _lastAffectedPlayer.PlayerGumballComponent.Pop();
                
                DestroyGumball();
            }
        }
    }

    private void DestroyGumball()
    {
        if (Entity.NetworkComponent.HasAuthority())
            GetEntity<Node3D>().QueueFree();
    }
}
