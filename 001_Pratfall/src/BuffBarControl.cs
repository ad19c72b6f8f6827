/*
 * Shows one player buff as an icon-shaped progress bar. SetPlayerBuffComponent must run before
 * UpdateUI, which reads the stored component on every call to set visibility and fill.
 */
using Godot;

[GlobalClass]
public partial class BuffBarControl : MarginContainer
{
    [Export] public TextureProgressBar TextureProgressBar = null;
    
    private PlayerBuffComponentBase _playerBuffComponent = null;

    public void SetPlayerBuffComponent(PlayerBuffComponentBase playerBuffComponent)
    {
        _playerBuffComponent = playerBuffComponent;
        if (playerBuffComponent.Icon.IsValid())
        {
            TextureProgressBar.TextureUnder = playerBuffComponent.Icon;
            TextureProgressBar.TextureProgress = playerBuffComponent.Icon;
            // The under layer is the same icon in the buff colour at half alpha, so the drained
            // part of the bar stays faintly visible.
            TextureProgressBar.SetTintUnder(new Color(playerBuffComponent.IconColor.R, playerBuffComponent.IconColor.G, playerBuffComponent.IconColor.B, 0.5f));
            TextureProgressBar.SetTintProgress(playerBuffComponent.IconColor);
        }
    }

    public void UpdateUI()
    {
        Visible = _playerBuffComponent.IsEnabled;
        if (_playerBuffComponent.ShowCooldownInBuffBar)
        {
            // PercentageLeft is used as a 0 to 1 fraction: 0.25 gives a value of 25. Buffs that
            // hide their cooldown always show a full bar.
            TextureProgressBar.Value = _playerBuffComponent.PercentageLeft * 100f;
        }
        else
        {
            TextureProgressBar.Value = 100;
        }
    }
}
