/*
 * Holds the action and description for one button prompt; GetDescription prefers a non-empty
 * Description, then a valid LocalizedDescription's value, otherwise an empty string.
 */
using Godot;

[GlobalClass]
public partial class ButtonPromptOptions : Resource
{
    public string Description;
    [Export]
    public LocalizedString LocalizedDescription;
    [Export]
    public string ActionName;
    [Export]
    public bool ShowEvenWithoutButton = false;

    public string GetDescription()
    {
        if (!Description.IsNullOrEmpty())
        {
            return Description;
        }
        else if (LocalizedDescription.IsValid())
        {
            return LocalizedDescription.GetLocalizedValue();
        }
        else
        {
            return string.Empty;
        }
    }
}
