/*
 * A list row for one locally blocked player. LoadWithPlayer keeps the player id and fills the
 * title and platform icon from a block-list entry, and ApplyResolvedName can later replace the
 * shown name. Pressing the row opens a yes/cancel dialog, and only a yes unblocks the stored id
 * and then fires OnUnblocked.
 */
using System;
using Godot;

public partial class BlockedPlayerUIControl : ButtonUIControl
{
    [Export] public TextureRect PlatformIcon = null;
    public Action OnUnblocked = null;
    
    private string _playerId = null;
    
    public void LoadWithPlayer(LocalBlockListEntry playerEntry)
    {
        _playerId = playerEntry.PlayerId;
        Title.Text = playerEntry.PlayerName;
        PlatformIcon.Texture = PlatformIconManager.Instance.GetIconForPlatform(playerEntry.PlatformType);
    }

    public void ApplyResolvedName(string username)
    {
        // Returns early when the row or its title is no longer valid, so a name that arrives after
        // the row is gone changes nothing.
        if (!this.IsValid() || !Title.IsValid()) return;
        Title.Text = username;
    }

    protected override void OnButtonPressedInternal()
    {
        DialogUIShowOptions options = new DialogUIShowOptions
        {
            Title = Localization.UnblockTitleText,
            Message = Localization.UnblockPlayerText,
            OkButtonText = Localization.DialogYesText,
            CancelButtonText = Localization.DialogCancelText
        };
        DialogUIViewController.Instance.Show(options, response =>
        {
            if (response)
            {
                LocalBlockListManager.UnblockPlayer(_playerId);
                OnUnblocked?.Invoke();
            }
        });
        
        // The base handler runs as soon as the dialog opens, not after the answer, which comes
        // back through the callback.
        base.OnButtonPressedInternal();
    }
}
