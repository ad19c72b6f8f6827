/*
 * Shows one input action's keyboard and gamepad bindings and lets the player rebind, clear or
 * restore each one. _Ready wires the buttons. The rebind buttons open a listen dialog whose
 * callback checks for conflicts with other actions, asks for confirmation if any exist, and then
 * stores the event through SettingsManager. Every change path ends in UpdateUI, which re-reads the
 * current events and remapping flags to set button states and the changed marker. DisplayName and
 * ActionName are read by the UpdateUI call at the end of _Ready.
 */
using Godot;
using System;
using System.Collections.Generic;

[GlobalClass]
[ScriptPath("res://scripts/ui/controls/InputRemappingControl.cs")]
public partial class InputRemappingControl : UIControlBase
{
	[Export]
	public Label ActionTitle;

	[Export]
	public Button ButtonKeyboard;

	[Export]
	public Button ButtonResetKeyboard;

	[Export]
	public Button ButtonGamepad;

	[Export]
	public Button ButtonResetGamepad;

	[Export]
	public Button RestoreButton;

	[Export]
	public Control ChangedRect;

	[Export]
	public ButtonPromptStaticControl ButtonPromptKeyboard;

	[Export]
	public ButtonPromptStaticControl ButtonPromptGamepad;

	public string DisplayName;

	public StringName ActionName;

	public override void _Ready()
	{
		base._Ready();
		ButtonResetKeyboard.Pressed += new Action(delegate
		{
			// Stores a null event for the keyboard slot of this action, then refreshes so the
			// reset and restore buttons match the new state.
			SettingsManager.Current.Input.SetRemapping(ActionName, InputType.KeyboardAndMouse, null);
			UpdateUI();
		});
		ButtonResetGamepad.Pressed += new Action(delegate
		{
			SettingsManager.Current.Input.SetRemapping(ActionName, InputType.Gamepad, null);
			UpdateUI();
		});
		RestoreButton.Pressed += new Action(delegate
		{
			// Resets both device slots. Focus moves to ButtonKeyboard because UpdateUI may just
			// have disabled RestoreButton.
			ApplyDefaultValue();
			ButtonKeyboard.GrabFocus();
		});
		ButtonKeyboard.Pressed += new Action(delegate
		{
			ShowListenUI(InputType.KeyboardAndMouse);
		});
		ButtonGamepad.Pressed += new Action(delegate
		{
			ShowListenUI(InputType.Gamepad);
		});
		UpdateUI();
	}

	private void ShowListenUI(InputType inputType)
	{
		ListenInputUIViewController.Instance.Show(inputType, Localization.InputRemappingDialogTitleText, inputType == InputType.KeyboardAndMouse ? Localization.InputRemappingDialogKeyboardText : Localization.InputRemappingDialogGamepadText, Localization.DialogCancelText, new Action<bool, InputEvent>(delegate(bool success, InputEvent inputEvent)
		{
			// A false success leaves bindings and UI unchanged.
			if (success)
			{
				// Lists other actions already bound to this event for the same device type. Their
				// names are replaced in place by display names for the message.
				List<string> actionsWithEvent = InputSettingsHelper.GetActionsWithEvent(inputEvent, inputType);
				if (actionsWithEvent.Count > 0)
				{
					for (int i = 0; i < actionsWithEvent.Count; i++)
					{
						actionsWithEvent[i] = InputActions.GetInputActionName(actionsWithEvent[i]);
					}
					string value = Localization.InputRemappingDialogDuplicatesText + string.Join(", ", actionsWithEvent);
					DialogUIViewController.Instance.Show(new DialogUIShowOptions
					{
						Title = Localization.InputRemappingDialogDuplicatesTitleText,
						Message = value,
						CancelButtonText = Localization.DialogCancelText,
						HideCancelButton = false,
						OkButtonText = Localization.DialogConfirmText
					}, new Action<bool>(delegate(bool b)
					{
						// Only a confirmed dialog stores the duplicate binding. This code does not
						// unbind the other actions.
						if (b)
						{
							SettingsManager.Current.Input.SetRemapping(ActionName, inputType, inputEvent);
							UpdateUI();
						}
					}));
				}
				else
				{
					SettingsManager.Current.Input.SetRemapping(ActionName, inputType, inputEvent);
					UpdateUI();
				}
			}
		}));
	}

	public void Focus()
	{
		ButtonKeyboard.GrabFocus();
	}

	public override void ApplyDefaultValue()
	{
		SettingsManager.Current.Input.ResetRemapping(ActionName, InputType.KeyboardAndMouse);
		SettingsManager.Current.Input.ResetRemapping(ActionName, InputType.Gamepad);
		UpdateUI();
	}

	private void UpdateUI()
	{
		ActionTitle.Text = DisplayName;
		InputEvent currentEvent;
		bool hasRemapping;
		// Per-device reset buttons follow the returned bool. RestoreButton and ChangedRect follow
		// the hasRemapping flags instead, so a remapped gamepad alone enables Restore and shows
		// ChangedRect. The fetched events themselves are not used here.
		bool currentKeyboard = InputSettingsHelper.GetCurrentEventFor(ActionName, InputType.KeyboardAndMouse, out currentEvent, out hasRemapping);
		InputEvent currentEvent2;
		bool hasRemapping2;
		bool currentGamepad = InputSettingsHelper.GetCurrentEventFor(ActionName, InputType.Gamepad, out currentEvent2, out hasRemapping2);
		// Prompts are refreshed from the action name, not from the events fetched above.
		ButtonPromptKeyboard.UpdateWithActionName(ActionName);
		ButtonPromptGamepad.UpdateWithActionName(ActionName);
		ButtonResetKeyboard.Disabled = !currentKeyboard;
		ButtonResetGamepad.Disabled = !currentGamepad;
		RestoreButton.Disabled = !hasRemapping && !hasRemapping2;
		ChangedRect.Visible = (hasRemapping || hasRemapping2);
	}
}
