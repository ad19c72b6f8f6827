/*
 * Acts as a list row for one mod manifest, showing its name and mirroring its loaded state in a
 * toggle. Each frame it polls focus to show a highlight and raise OnFocus, and an accept press
 * while focused raises OnButtonPressed unless disabled. Hovering the title or toggle grabs focus.
 */
using System;
using Godot;

[GlobalClass]
public partial class ModEntryUIController : UIControlBase
{
	[Export] public Label Title;
	[Export] public CheckButton EnableButton;

	/// <summary>
	/// When visible the button has focus. 
	/// </summary>
	[Export] public Control BackgroundRect;

	public Action<ModEntryUIController> OnButtonPressed;
	public Action<ModEntryUIController> OnFocus;

	/// <summary>
	/// Edge-detects focus changes, so the highlight toggles and OnFocus fires once per focus gain
	/// rather than every frame.
	/// </summary>
	private bool _hadFocusLastFrame;
	
	public ModManifest Manifest
	{
		get;
		private set;
	}

	public override void _EnterTree()
	{
		base._EnterTree();
		Title.MouseEntered += GrabFocus;
		EnableButton.MouseEntered += GrabFocus;
	}

	public override void _ExitTree()
	{
		base._ExitTree();
		// Mirrors the subscriptions in _EnterTree, so re-entering the tree doesn't stack duplicate
		// handlers.
		Title.MouseEntered -= GrabFocus;
		EnableButton.MouseEntered -= GrabFocus;
	}

	public override void _Process(double delta)
	{
		base._Process(delta);
		
		bool hasFocus = HasFocus();
		
		if (hasFocus && Input.IsActionJustPressed(InputActions.UiAccept))
		{
			OnButtonPressedInternal();
		}
		
		if (hasFocus != _hadFocusLastFrame)
		{
			if (hasFocus)
			{
				BackgroundRect.Visible = true;
				OnFocus?.Invoke(this);
			}
			else
			{
				BackgroundRect.Visible = false;
			}
		}
		
		_hadFocusLastFrame = hasFocus;
	}

	public void SetManifest(ModManifest manifest)
	{
		Manifest = manifest;

		// A null manifest is stored but leaves the previous title text showing.
		if (manifest != null)
		{
			Title.Text = manifest.Name;
		}
	}

	public void SetLoaded(bool isLoaded)
	{
		EnableButton.ButtonPressed = isLoaded;
	}

	private void OnButtonPressedInternal()
	{
		if (!IsEnabled)
		{
			return;
		}
		
		OnButtonPressed?.Invoke(this);
	}

	public override void SetEnabled(bool enabled)
	{
		base.SetEnabled(enabled);
		
		// Still render focus BG but don't let the button be pressed when not enabled.
		EnableButton.Disabled = !enabled;
		// With FocusModeEnum.None, the disabled toggle cannot take focus itself.
		EnableButton.FocusMode = enabled ? FocusModeEnum.All : FocusModeEnum.None;
	}
}
