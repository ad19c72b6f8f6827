/*
 * A button that passes default-value requests to its assigned InputRemappingControl when that
 * reference is valid.
 */
using Godot;

[GlobalClass]
public partial class InputRemappingButton : Button
{
    [Export] public InputRemappingControl ParentControl;
    
    public void ApplyDefaultValue()
    {
        if (ParentControl.IsValid())
        {
            ParentControl.ApplyDefaultValue();
        }
    }
}
