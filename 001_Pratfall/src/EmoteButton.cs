/*
 * A single emote button: it tints its texture for enabled, disabled and hovered states and plays
 * its emote on the local player when triggered. Every Godot notification is passed on to
 * ProcessNotification.
 */
using Godot;

[GlobalClass]
public partial class EmoteButton : Control, ILifecycleHandler
{
    [Export] public TextureRect TextureRect;
    [Export] public Color NormalColor = Colors.White;
    [Export] public Color DisabledColor = Colors.Gray;
    [Export] public Color HoveredColor = Colors.DarkGray;

    [Export] public Label Title;
    [Export] public bool IsEnabled = true;

    [Export] public AnimationStateEmoteType EmoteType;

    public void OnStart()
    {
        // Cancels this control's own rotation so the title reads level.
        Title.RotationDegrees = -RotationDegrees;
        TextureRect.SelfModulate = IsEnabled ? NormalColor : DisabledColor;
    }

    public void SetHovered(bool hovered)
    {
        // A disabled button keeps DisabledColor and ignores hover.
        if(IsEnabled)
        {
            TextureRect.SelfModulate = hovered ? HoveredColor : NormalColor;
        }
    }

    public void TriggerPressed()
    {
        if(Player.LocalPlayer.IsValid() && Player.LocalPlayer.PlayerEmoteComponent.IsValid())
        {
            Player.LocalPlayer.PlayerEmoteComponent.PlayEmote(EmoteType);
        }
    }

    public override void _Notification(int what)
    {
        this.ProcessNotification(what);
    }
}
