/*
 * Resets every valid UIControlBase among its descendants by calling ApplyDefaultValue on each one.
 */
using Godot;

[GlobalClass]
public partial class EmptyUIControl : UIControlBase
{
    public override void ApplyDefaultValue()
    {
        this.FindChildrenRecursive<UIControlBase>(control =>
        {
            if(control.IsValid())
            {
                control.ApplyDefaultValue();
            }
        });
    }
}
