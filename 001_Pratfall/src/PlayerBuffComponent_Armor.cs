/*
 * Armor buff: when the effect starts, the authority hands ArmorAmount to the player's health
 * component, and ending the effect does nothing. Network variables are registered in _Ready, and
 * event subscriptions follow the OnStart/OnDestroy lifecycle.
 */
using Godot;

[GlobalClass, Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
[ScriptPath("res://scripts/gameplay/components/PlayerBuffComponent_Armor.cs")]
public partial class PlayerBuffComponent_Armor : PlayerBuffComponentBase, IComponent, ILifecycleHandler
{
    [Export]
    public ushort ArmorAmount = 50;

    public override void _Ready()
    {
        RegisterNetworkVars(Entity);
    }

    public void OnStart()
    {
        RegisterEvents();
    }

    public void OnDestroy()
    {
        UnregisterEvents();
    }

    protected override void OnEffectStart()
    {
        // Other peers skip this, so only the authority changes armor.
        if (Entity.NetworkComponent.HasAuthority())
        {
            Entity.PlayerHealthComponent.SetArmor(ArmorAmount);
        }
    }
    protected override void OnEffectEnd()
    {
    }

    public override void _Notification(int what) => this.ProcessNotification(what);
}
