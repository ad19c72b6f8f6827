/*
 * Shows the prompt for one input action as a mapped icon or as text, based on the button mapping
 * for the input source the prompt should reflect. UpdateUI does the work and runs on entering the
 * tree, when the last input source changes, when settings are saved, and when UpdateWithActionName
 * sets a new action. The two event subscriptions made on entering the tree are removed on exit.
 */
using Godot;
using Godot.Collections;
using System;

[GlobalClass]
public partial class ButtonPromptStaticControl : Control
{
    [Export] public StringName ActionName;
    [Export] public InputType InputType;

    [ExportGroup("Mappings")]
    [Export] public TextureRect Icon;
    [Export] public Panel IconBackground;
    [Export] public Label Text;

    public override void _EnterTree()
    {
        base._EnterTree();
        InputManager.OnLastInputSourceChanged += OnLastInputSourceChanged;
        SettingsManager.OnSettingsSaved += OnSettingsChanged;

        UpdateUI();
    }

    public override void _ExitTree()
    {
        base._ExitTree();
        InputManager.OnLastInputSourceChanged -= OnLastInputSourceChanged;
        SettingsManager.OnSettingsSaved -= OnSettingsChanged;
    }

    private void OnLastInputSourceChanged(InputSource inputSource)
    {
        UpdateUI();
    }

    private void OnSettingsChanged()
    {
        UpdateUI();
    }

    public void UpdateWithActionName(StringName actionName)
    {
        ActionName = actionName;
        UpdateUI();
    }

    private void UpdateUI()
    {
        // The control stays hidden unless a mapped event or a key fallback is found below, so an
        // action with no events shows nothing.
        Visible = false;

        Array<InputEvent> inputEvents = InputMap.ActionGetEvents(ActionName);
        // KeyboardAndMouse prompts always use the keyboard mapping, whatever was last used; other
        // types follow the last input source.
        InputSource inputSource = InputType == InputType.KeyboardAndMouse ? InputSource.Keyboard : InputManager.LastInputSource;

		// A Gamepad prompt never shows keyboard glyphs: if the last input was not a gamepad, the
		// fallback gamepad source's mapping is used instead.
		if (InputType == InputType.Gamepad && !InputManager.IsInputSourceGamepad(inputSource))
		{
			inputSource = InputManager.FallbackGamepadInputSource;
		}

		InputSourceButtonMapping mapping = InputButtonMappingManager.Instance.InputSourceButtonMappings[inputSource];

        // Find the first InputEvent that has a mapping
        foreach (InputEvent inputEvent in inputEvents)
        {
            InputSourceButtonMappingEntry mappingEntry = mapping.GetForInputEvent(inputEvent);

            if (mappingEntry != null)
            {
                Visible = true;

                Icon.Visible = mappingEntry.Icon != null;
                Icon.Texture = mappingEntry.Icon;


                // An entry with an icon shows only the icon; an entry without one shows the
                // event's own text.
                Text.Text = mappingEntry.Icon == null ? inputEvent.AsText() : string.Empty;
                Text.Visible = mappingEntry.Icon == null;
                return;
            }
        }

        // Fall back to original since no mapping found
		if (InputType == InputType.KeyboardAndMouse)
		{
            // Only keyboard prompts get this fallback: the first key event in the action is shown
            // even without a mapping entry, while other prompt types stay hidden.
            foreach (InputEvent inputEvent in inputEvents)
            {
                if (inputEvent is InputEventKey eventKey)
                {
                    Visible = true;

                    Icon.Visible = false;

                    // Prefers the key label, then the physical keycode, then the keycode, skipping
                    // any that are Key.None.
                    Text.Text = OS.GetKeycodeString(eventKey.KeyLabel != Key.None ? eventKey.KeyLabel :
                        eventKey.PhysicalKeycode != Key.None ? eventKey.PhysicalKeycode :
                        eventKey.Keycode);

                    Text.Visible = true;

                    return;
                }
            }
		}
	}
}
