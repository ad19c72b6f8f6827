/*
 * A buff with no behaviour of its own: it registers network variables when ready, hooks and
 * unhooks the base events on start and destroy, forwards notifications, and leaves its effect
 * hooks empty.
 */
using Godot;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/component.svg")]
public partial class PlayerBuffComponent_FreezePop : PlayerBuffComponentBase, IComponent, ILifecycleHandler
{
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
    }

    protected override void OnEffectEnd()
    {
    }

    public override void _Notification(int what)
    {
        ProcessNotification(what);
    }
}
