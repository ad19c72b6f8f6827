/*
 * Lowers gravity on the owning rigid body and plays a sound while the effect is active. The
 * entity's gravity scale is set to `GravityScale` on start and to 1 on end. Network variables are
 * registered in `_Ready`, and events are registered in `OnStart` and unregistered in `OnDestroy`.
 */
using Godot;

[GlobalClass]
[ScriptPath("res://scripts/gameplay/components/PlayerBuffComponent_LowGravity.cs")]
[Icon("res://addons/tdd_shared_code/editor/icons/component.svg")]
public partial class PlayerBuffComponent_LowGravity : PlayerBuffComponentBase,
    IComponent, ILifecycleHandler
{
    [Export]
    public float GravityScale = 0.5f;
    [Export]
    public AudioStreamPlayer3D LowGravitySound;

    #region IComponent & IEntityComponent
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
        var rb = GetEntity<RigidBody3DEntity>();
        rb.GravityScale = GravityScale;

		LowGravitySound.SetPlaying(true);
    }

    protected override void OnEffectEnd()
    {
        var rb = GetEntity<RigidBody3DEntity>();
        // The scale is reset to a fixed 1 rather than a saved value, so any other scale set before
        // the effect started is lost.
        rb.GravityScale = 1;

		LowGravitySound.SetPlaying(false);
    }
    #endregion

    #region ILifecycleHandler
    public override void _Notification(int what) => this.ProcessNotification(what);
    #endregion
}
