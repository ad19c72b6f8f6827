/*
 * Stores the player's input rebindings in serializable form and rebuilds Godot's InputMap from
 * them. Each action has one entry holding an optional keyboard-or-mouse event and an optional
 * gamepad event, with a separate flag for each category saying whether it is overridden. The small
 * event classes copy the needed fields out of Godot InputEvents and build fresh events back from
 * them. SetRemapping and ResetRemapping edit the entry list, save the settings and then call
 * Apply, which reloads the project's default bindings and replaces only the overridden categories
 * of each listed action.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Godot;

public class InputSettingsKeyRemapping_Key
{
    public InputSettingsKeyRemapping_Key() { }

    /// <summary>
    /// Copies fields only from key or mouse-button events. Any other event type leaves every
    /// property at its default, and GetInputEvent then rebuilds it as a key event with default
    /// values.
    /// </summary>
    public InputSettingsKeyRemapping_Key(InputEvent e)
    {
        if (e is InputEventKey eventKey)
        {
            Keycode = eventKey.Keycode;
            PhysicalKeycode = eventKey.PhysicalKeycode;
            KeyLabel = eventKey.KeyLabel;
            Unicode = eventKey.Unicode;
            Location = eventKey.Location;
            CommandOrControlAutoremap = eventKey.CommandOrControlAutoremap;
            AltPressed = eventKey.AltPressed;
            ShiftPressed = eventKey.ShiftPressed;
            CtrlPressed = eventKey.CtrlPressed;
            MetaPressed = eventKey.MetaPressed;
        }

        if (e is InputEventMouseButton eventMouseButton)
        {
            MouseButton = eventMouseButton.ButtonIndex;
            MouseButtonMask = eventMouseButton.ButtonMask;
            CommandOrControlAutoremap = eventMouseButton.CommandOrControlAutoremap;
            AltPressed = eventMouseButton.AltPressed;
            ShiftPressed = eventMouseButton.ShiftPressed;
            CtrlPressed = eventMouseButton.CtrlPressed;
            MetaPressed = eventMouseButton.MetaPressed;
        }
    }

    public MouseButton MouseButton { get; set; }
    public MouseButtonMask MouseButtonMask { get; set; } = MouseButtonMask.Left;
    public Key Keycode { get; set; }
    public Key PhysicalKeycode { get; set; }
    public Key KeyLabel { get; set; }
    public long Unicode { get; set; }
    public KeyLocation Location { get; set; }
    public bool CommandOrControlAutoremap { get; set; }
    public bool AltPressed { get; set; }
    public bool ShiftPressed { get; set; }
    public bool CtrlPressed { get; set; }
    public bool MetaPressed { get; set; }

    public InputEvent GetInputEvent()
    {
        // A mouse button other than None marks a mouse binding. Key bindings never set
        // MouseButton, so they fall through to the key branch.
        if (MouseButton != MouseButton.None)
        {
            var eventMouseButton = new InputEventMouseButton
            {
                ButtonIndex = MouseButton,
                AltPressed = AltPressed,
                ButtonMask = MouseButtonMask,
                CommandOrControlAutoremap = CommandOrControlAutoremap,
                ShiftPressed = ShiftPressed,
                CtrlPressed = CtrlPressed,
                MetaPressed = MetaPressed
            };

            return eventMouseButton;
        }
        else
        {
            var eventKey = new InputEventKey
            {
                Keycode = Keycode,
                PhysicalKeycode = PhysicalKeycode,
                KeyLabel = KeyLabel,
                Unicode = Unicode,
                Location = Location,
                CommandOrControlAutoremap = CommandOrControlAutoremap,
                AltPressed = AltPressed,
                ShiftPressed = ShiftPressed,
                CtrlPressed = CtrlPressed,
                MetaPressed = MetaPressed
            };

            return eventKey;
        }
    }
}

public class InputSettingsKeyRemapping_JoypadButton
{
    public InputSettingsKeyRemapping_JoypadButton() { }

    /// <summary>
    /// Keeps only the button index or the axis; the value of an axis event is not stored.
    /// </summary>
    public InputSettingsKeyRemapping_JoypadButton(InputEvent e)
    {
        if (e is InputEventJoypadButton eventJoypadButton)
            ButtonIndex = eventJoypadButton.ButtonIndex;

        if (e is InputEventJoypadMotion eventJoypadMotion)
            Axis = eventJoypadMotion.Axis;
    }

    public JoyButton ButtonIndex { get; set; } = JoyButton.Invalid;
    public JoyAxis Axis { get; set; } = JoyAxis.Invalid;

    public InputEvent GetInputEvent()
    {
        // Axis takes priority when it is set. An entry built from a motion event therefore
        // rebuilds as motion even though ButtonIndex stays Invalid, and one built from a button
        // event rebuilds as a button.
        if (Axis != JoyAxis.Invalid)
        {
            var eventJoypadMotion = new InputEventJoypadMotion
            {
                Axis = Axis
            };

            return eventJoypadMotion;
        }
        else
        {
            var eventJoypadButton = new InputEventJoypadButton
            {
                ButtonIndex = ButtonIndex
            };

            return eventJoypadButton;
        }
    }
}

public class InputSettingsKeyRemapping
{
    public InputSettingsKeyRemapping() { }

    public string ActionName { get; set; } = string.Empty;
    public InputSettingsKeyRemapping_Key? Key { get; set; }
    /// <summary>
    /// The flag is kept apart from Key, so an override with a null Key means the category is
    /// unbound. In that case Apply strips the default events and adds nothing, leaving the action
    /// with no keyboard or mouse bindings.
    /// </summary>
    public bool HasKeyOverride { get; set; }
    public InputSettingsKeyRemapping_JoypadButton? GamepadButton { get; set; }
    public bool HasGamepadButtonOverride { get; set; }
}

public class InputSettings
{
    [JsonIgnore]
    public InputSettings Defaults => _defaults;

    private static readonly InputSettings _defaults = new();

    public List<InputSettingsKeyRemapping> InputActions { get; set; } = new();
    public float MouseSensitivity { get; set; } = 1.0f;
    public float GamepadCameraSensitivity { get; set; } = 1.0f;
    public bool InvertXAxis { get; set; } = false;
    public bool InvertYAxis { get; set; } = false;
    public DoubleTapMode DoubleTapMode { get; set; } = DoubleTapMode.None;

    public void Apply(bool isInitialApply = false)
    {
        // Resetting to the project bindings first keeps repeated calls from stacking events. It
        // also lets an action whose override was removed return to its defaults.
        InputMap.LoadFromProjectSettings();

        foreach (var action in InputActions)
        {
            // Only the overridden category is stripped, so a keyboard override keeps the action's
            // default gamepad events, and a gamepad override keeps its keyboard events.
            if (action.HasKeyOverride)
            {
                InputSettingsHelper.RemoveInputActionEvents(action.ActionName, e => e.IsKeyboardEvent());
                if (action.Key != null)
                    InputMap.ActionAddEvent(action.ActionName, action.Key.GetInputEvent());
            }

            if (action.HasGamepadButtonOverride)
            {
                InputSettingsHelper.RemoveInputActionEvents(action.ActionName, e => e.IsGamepadEvent());
                if (action.GamepadButton != null)
                    InputMap.ActionAddEvent(action.ActionName, action.GamepadButton.GetInputEvent());
            }
        }
    }

    /// <summary>
    /// Finds or creates the action's entry, marks the category as overridden and stores a copy of
    /// the event, or null to unbind that category. It then saves and reapplies so the InputMap
    /// reflects the change at once. An InputType other than the two handled here still adds an
    /// empty entry but flags nothing.
    /// </summary>
    public void SetRemapping(string actionName, InputType inputType, InputEvent? inputEvent)
    {
        InputSettingsKeyRemapping? remapping = null;
        foreach (var ira in InputActions)
        {
            if (ira.ActionName == actionName)
            {
                remapping = ira;
                break;
            }
        }

        if (remapping == null)
        {
            remapping = new InputSettingsKeyRemapping
            {
                ActionName = actionName
            };
            InputActions.Add(remapping);
        }

        if (inputType == InputType.KeyboardAndMouse)
        {
            remapping.HasKeyOverride = true;
            remapping.Key = inputEvent != null ? new InputSettingsKeyRemapping_Key(inputEvent) : null;
        }
        else if (inputType == InputType.Gamepad)
        {
            remapping.HasGamepadButtonOverride = true;
            remapping.GamepadButton = inputEvent != null ? new InputSettingsKeyRemapping_JoypadButton(inputEvent) : null;
        }

        SettingsManager.SaveSettings(3f);
        Apply();
    }

    /// <summary>
    /// Clears one category's override on the first entry with this name and drops the entry once
    /// neither category is overridden. Saving and Apply then restore the project defaults for that
    /// category. An unknown action name changes nothing, but the settings are still saved and
    /// reapplied.
    /// </summary>
    public void ResetRemapping(string actionName, InputType inputType)
    {
        foreach (var ira in InputActions)
        {
            if (ira.ActionName == actionName)
            {
                if (inputType == InputType.KeyboardAndMouse)
                {
                    ira.HasKeyOverride = false;
                    ira.Key = null;
                }
                else if (inputType == InputType.Gamepad)
                {
                    ira.HasGamepadButtonOverride = false;
                    ira.GamepadButton = null;
                }

                if (ira.HasKeyOverride == false && ira.HasGamepadButtonOverride == false)
                    InputActions.Remove(ira);
                // Leaving the loop at once is required, because continuing the foreach over the
                // same list after Remove would throw.
                break;
            }
        }

        SettingsManager.SaveSettings(3f);
        Apply();
    }
}
