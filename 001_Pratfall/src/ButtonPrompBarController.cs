/*
 * Shows input prompts in a box container, grouped by a context string so one caller's prompts can
 * be removed without touching another's. AddButtonPrompt wraps each instantiated prompt in a new
 * row with an expanding spacer before it and records the row under its context. ClearButtonPrompts
 * frees that context's rows and empties its list but keeps the key.
 */
using Godot;
using System.Collections.Generic;

[GlobalClass]
public partial class ButtonPrompBarController : Node
{
    public static ButtonPrompBarController Instance;

    [Export] public BoxContainer BoxContainer;
    [Export] public PackedScene ButtonPromptScene;
    
    private readonly Dictionary<string, List<Control>> _buttonPrompts = new();

    public override void _EnterTree()
    {
        base._EnterTree();

        Instance = this;
    }

    public void ClearButtonPrompts(string context)
    {
        if (_buttonPrompts.TryGetValue(context, out var buttonPrompts))
        {
            if (buttonPrompts == null || buttonPrompts.Count == 0)
            {
                return; // No prompts to clear
            }

            foreach (var button in buttonPrompts)
            {
                if (button?.IsValid() == true)
                {
                    button.QueueFree();
                }
            }
            buttonPrompts.Clear();
        }
        return;
    }
    public void AddButtonPrompt(ButtonPromptOptions options, string context)
    {
        HBoxContainer hbox = new HBoxContainer();
        // The empty spacer takes the leftover width, pushing the prompt to the right end of the
        // row.
        Control leftControl = new Control();
        leftControl.SizeFlagsHorizontal |= Control.SizeFlags.ExpandFill;
        hbox.AddChild(leftControl);

        ButtonPromptControl buttonPrompt = (ButtonPromptControl)ButtonPromptScene.Instantiate();
        hbox.AddChild(buttonPrompt);
        buttonPrompt.GrowHorizontal = Control.GrowDirection.Both;
        buttonPrompt.UpdateWithActionName(options.ActionName, options.GetDescription(), options.ShowEvenWithoutButton);
        
        // A context's list is created on its first prompt and reused afterwards, even after being
        // cleared.
        if (_buttonPrompts.TryGetValue(context, out var controlList))
        {
            controlList.Add(hbox);
        }
        else
        {
            _buttonPrompts.Add(context, new List<Control>() { hbox });
        }

        BoxContainer.AddChild(hbox);
    }
}
