/*
 * A focusable button row that shows its background only while focused and raises OnButtonPressed
 * when UI accept is pressed while it has focus. Its owner must call OnUIUpdate each frame, and
 * hovering the mouse moves focus to it.
 */
using Godot;
using System;

[GlobalClass]
public partial class ButtonUIControl : UIControlBase
{
	[ExportGroup("Mappings")]
	[Export] public Label Title;
	[Export] public Button Button;
	[Export] public Control BackgroundRect;

	public Action OnButtonPressed;

	private bool _hadFocusLastFrame = false;

	public override void _EnterTree()
	{
		base._EnterTree();
		Button.MouseEntered += ButtonOnMouseEntered;
	}

	public override void _ExitTree()
	{
		base._ExitTree();
		Button.MouseEntered -= ButtonOnMouseEntered;
	}

	private void ButtonOnMouseEntered()
	{
		GrabFocus();
	}

	public void OnUIUpdate(double delta)
	{
		if (!IsEnabled)
		{
			return;
		}

		bool hasFocus = HasFocus();

		if (hasFocus && Input.IsActionJustPressed(InputActions.UiAccept))
		{
			OnButtonPressedInternal();
		}

		// Background visibility only changes on a focus transition, compared with the state from
		// the previous call.
		if (hasFocus != _hadFocusLastFrame)
		{
			if (hasFocus)
			{
				BackgroundRect.Visible = true;
			}
			else
			{
				BackgroundRect.Visible = false;
			}
		}

		_hadFocusLastFrame = hasFocus;
	}

	protected virtual void OnButtonPressedInternal()
	{
		if (!IsEnabled)
		{
			return;
		}

		OnButtonPressed?.Invoke();
	}

	public override void SetEnabled(bool enabled)
	{
		base.SetEnabled(enabled);
		Button.Disabled = !enabled;
		// When disabled, the inner Button also stops taking focus.
		Button.FocusMode = enabled ? FocusModeEnum.All : FocusModeEnum.None;
	}
}
