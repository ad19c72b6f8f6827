/*
 * Each frame it shows up to three flare icons and a vertical recovery bar from the local player's
 * flare component, hiding spent icons by making them transparent. OnStart captures the visible
 * tint from the first icon, which OnUpdate reuses.
 */
using Godot;

[GlobalClass, ScriptPath("res://scripts/ui/hud/FlareBarUIController.cs")]
public partial class FlareBarUIController : Node, ILifecycleHandler
{
    [Export] public Control ProgressBar;
    [Export] public Control Flare1;
    [Export] public Control Flare2;
    [Export] public Control Flare3;

    private Color _initialFlareColor;
    
    public void OnStart()
    {
        _initialFlareColor = Flare1.SelfModulate;
    }
    
    public void OnUpdate(double delta)
    {
        if (!Player.LocalPlayer.IsValid())
        {
            return;
        }

        ThrowFlareComponent throwFlareComponent = Player.LocalPlayer.ThrowFlareComponent;

        Flare1.SelfModulate = throwFlareComponent.CurrentFlares >= 1 ? _initialFlareColor : Colors.Transparent;
        Flare2.SelfModulate = throwFlareComponent.CurrentFlares >= 2 ? _initialFlareColor : Colors.Transparent;
        Flare3.SelfModulate = throwFlareComponent.CurrentFlares >= 3 ? _initialFlareColor : Colors.Transparent;
        
        // The fill counts full flares plus the partial recovery in progress. For example, with 10
        // seconds per flare, 1 flare held, 4 seconds recovered and a maximum of 3, the height is
        // 14 / 30 * 156 ≈ 72.8 pixels.
        float recoveryTime = (throwFlareComponent.FlareRecoverySeconds * throwFlareComponent.CurrentFlares) + throwFlareComponent.CurrentFlareRecoveryTime;
        ProgressBar.CustomMinimumSize = new Vector2(48, (recoveryTime / (throwFlareComponent.FlareRecoverySeconds * throwFlareComponent.MaxFlares)) * 156);
    }

    public override void _Notification(int what) => this.ProcessNotification(what);
}
