using Godot;

/// <summary>
/// Base of every screen. Show and Hide go through UIViewControllerManager, which keeps the shown
/// screens on a stack, toggles RootLayer (fading RootControl when it is set) and calls
/// ViewDidAppear / ViewDidDisappear; while a screen is the visible top of the stack the manager
/// calls its OnUIUpdate every frame and hands it GUI focus changes.
/// </summary>
public abstract partial class UIViewControllerBase : Node
{
    [ExportGroup("Mappings")]
    [Export] public CanvasLayer RootLayer;
    [Export] public Control RootControl;
    [Export] public Control DefaultFocusControl;

    /// <summary>
    /// Set by the manager on every focus change while this screen is on top, so focus returns to
    /// it when the screen is shown again.
    /// </summary>
    public Control LastFocusedControl { get; set; }

    /// <summary>
    /// The screen that was on top when this one was shown; cleared when it is hidden.
    /// </summary>
    public UIViewControllerBase ParentViewController { get; set; }

    public override void _Ready()
    {
        base._Ready();

        // A screen whose layer is visible in its scene is shown through the manager like any other,
        // so it is on the stack and gets ViewDidAppear.
        if (RootLayer.Visible)
        {
            RootLayer.Visible = false;
            Show();
        }
    }

    public bool IsVisible()
    {
        return RootLayer.Visible;
    }

    /// <summary>
    /// Does nothing when already visible, so a screen is never pushed twice.
    /// </summary>
    public virtual void Show()
    {
        if (IsVisible())
            return;

        UIViewControllerManager.Instance.ShowViewController(this, UIViewControllerAnimationType.Fade);
    }

    /// <summary>
    /// Does nothing when already hidden, so the manager never pops a screen for a hidden one.
    /// </summary>
    public virtual void Hide()
    {
        if (!IsVisible())
            return;

        UIViewControllerManager.Instance.HideViewController(this, UIViewControllerAnimationType.Fade);
    }

    /// <summary>
    /// A screen covers the one beneath it, which is hidden until this one is hidden again, so input
    /// never reaches a screen behind another; an overlay returns true to leave it visible.
    /// </summary>
    public virtual bool ShowAsOverlay()
    {
        return false;
    }

    public virtual void ViewDidAppear()
    {
        ResetFocus();
    }

    public virtual void ViewDidDisappear()
    {
    }

    public virtual void OnUIUpdate(double delta)
    {
    }

    public virtual void OnGuiFocusChanged(Control node)
    {
    }

    /// <summary>
    /// Gives focus back to the control that had it last, or else to the default one.
    /// </summary>
    public void ResetFocus()
    {
        if (LastFocusedControl.IsValid() && LastFocusedControl.Visible)
        {
            LastFocusedControl.GrabFocus();
        }
        else if (DefaultFocusControl.IsValid() && DefaultFocusControl.Visible)
        {
            DefaultFocusControl.GrabFocus();
        }
    }
}
