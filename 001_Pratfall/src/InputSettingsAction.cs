using Godot;

/// <summary>
/// Pairs an input map action with the label shown for it in the settings UI.
/// </summary>
public class InputSettingsAction
{
    // Using Godot types as it starts getting annoying to remember to .ToString when using a lot of C# libraries
    public StringName ActionName { get; private set; }
    public StringName DisplayName { get; private set; }

    public InputSettingsAction(StringName actionName)
    {
        ActionName = actionName;
        // Without a separate label the action name is shown as is.
        DisplayName = actionName;
    }

    public InputSettingsAction(StringName actionName, StringName displayName)
    {
        ActionName = actionName;
        DisplayName = displayName;
    }
}
