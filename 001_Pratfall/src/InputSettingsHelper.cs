/*
 * Runs queries over Godot's live InputMap and provides extension methods that classify, compare
 * and label input events. Events fall into two categories, keyboard-or-mouse and gamepad, and each
 * lookup filters by the category it is given. IsEqualsToEvent decides when two bindings count as
 * the same input. InputSettings relies on RemoveInputActionEvents to strip a category before it
 * adds that category's override.
 */
using System;
using System.Collections.Generic;
using Godot;

public static class InputSettingsHelper
{
    /// <summary>
    /// Scans every cached action's current events and returns the name of each action that has a
    /// same-category event equal to iEvent. An action appears once for every matching event, so a
    /// name can be listed more than once.
    /// </summary>
    public static List<string> GetActionsWithEvent(InputEvent iEvent, InputType inputType)
    {
        List<string> actionsWithEvent = new List<string>();
        foreach (var ia in InputActions.CachedActionNames)
        {
            foreach (var e in InputMap.ActionGetEvents(ia.ActionName))
            {
                if (inputType == InputType.KeyboardAndMouse && e.IsKeyboardEvent() == false) continue;
                if (inputType == InputType.Gamepad && e.IsGamepadEvent() == false) continue;

                if (iEvent.IsEqualsToEvent(e))
                    actionsWithEvent.Add(ia.ActionName);
            }
        }

        return actionsWithEvent;
    }

    public static void RemoveInputActionEvents(string action, Func<InputEvent, bool> predicate)
    {
        var actionStringName = new StringName(action);

        var events = InputMap.ActionGetEvents(actionStringName);
        for (int i = 0; i < events.Count; i++)
            if (predicate(events[i])) InputMap.ActionEraseEvent(actionStringName, events[i]);
    }

    /// <summary>
    /// isCustom reflects the saved override flag for the category, while the event comes from the
    /// live InputMap, where the first event of that category is returned along with true. If there
    /// is none, for example after an override that unbound the category, iEvent is null and the
    /// result is false even though isCustom can be true.
    /// </summary>
    public static bool GetCurrentEventFor(string action, InputType inputType, out InputEvent iEvent, out bool isCustom)
    {
        isCustom = false;

        foreach (var remapping in SettingsManager.Current.Input.InputActions)
        {
            if (remapping.ActionName == action)
            {
                if (remapping.HasKeyOverride && inputType == InputType.KeyboardAndMouse) isCustom = true;
                if (remapping.HasGamepadButtonOverride && inputType == InputType.Gamepad) isCustom = true;
            }
        }

        foreach (var ev in InputMap.ActionGetEvents(action))
        {
            if (inputType == InputType.KeyboardAndMouse && ev.IsKeyboardEvent())
            {
                iEvent = ev;
                return true;
            }
            else if (inputType == InputType.Gamepad && ev.IsGamepadEvent())
            {
                iEvent = ev;
                return true;
            }
        }

        iEvent = null;
        return false;
    }

    public static string ToDisplayString(this InputEvent inputEvent)
    {
        if (inputEvent == null)
            return "None";

        var asText = inputEvent.AsText();
        // Drops everything from the first parenthesis onward, so text such as "X (Y)" becomes "X "
        // with its trailing space kept.
        if (asText.Contains("("))
            asText = asText.Substring(0, asText.IndexOf('('));

        return asText;
    }

    public static bool IsKeyboardEvent(this InputEvent inputEvent)
    {
        return inputEvent is InputEventKey || inputEvent is InputEventMouseButton;
    }

    public static bool IsGamepadEvent(this InputEvent inputEvent)
    {
        return inputEvent is InputEventJoypadButton || inputEvent is InputEventJoypadMotion;
    }

    public static bool IsEqualsToEvent(this InputEvent inputEvent, InputEvent other)
    {
        if (inputEvent == null && other == null) return true;
        if (inputEvent == null || other == null) return false;

        // Keys match if either the logical or the physical keycode agrees and the modifier masks
        // are identical, so Ctrl+S and S are different bindings. Mouse and joypad buttons compare
        // only the button index.
        if (inputEvent is InputEventKey inputEventKey && other is InputEventKey inputEventKeyOther)
            return (inputEventKey.Keycode == inputEventKeyOther.Keycode || inputEventKey.PhysicalKeycode == inputEventKeyOther.PhysicalKeycode) && inputEventKey.GetModifiersMask() == inputEventKeyOther.GetModifiersMask();

        if (inputEvent is InputEventMouseButton inputEventMouseButton && other is InputEventMouseButton inputEventMouseButtonOther)
            return inputEventMouseButton.ButtonIndex == inputEventMouseButtonOther.ButtonIndex;

        if (inputEvent is InputEventJoypadButton inputEventJoypadButton && other is InputEventJoypadButton inputEventJoypadButtonOther)
            return inputEventJoypadButton.ButtonIndex == inputEventJoypadButtonOther.ButtonIndex;

        if (inputEvent is InputEventJoypadMotion inputEventJoypadMotion && other is InputEventJoypadMotion inputEventJoypadMotionOther)
        {
            // Trigger axes match on the axis alone. Other axes must also share the sign of their
            // value, so a stick pushed left (-1) and one pushed right (+1) are different bindings,
            // and a value of zero only matches another zero.
            var axisLimited = inputEventJoypadMotion.Axis == JoyAxis.TriggerLeft || inputEventJoypadMotion.Axis == JoyAxis.TriggerRight;
            return inputEventJoypadMotion.Axis == inputEventJoypadMotionOther.Axis && (axisLimited || Mathf.Sign(inputEventJoypadMotion.AxisValue) == Mathf.Sign(inputEventJoypadMotionOther.AxisValue));
        }

        // Events of different types never match, for example a key and a mouse button.
        return false;
    }
}
