/*
 * Holds a translation key in two editor fields; GetLocalizedValue translates MultilineValue when
 * it is set, otherwise Value.
 */
using Godot;

[GlobalClass, Tool]
public partial class LocalizedString : Resource
{
    [Export] public StringName Value;

    [Export(PropertyHint.MultilineText)] public string MultilineValue;

    public StringName GetLocalizedValue()
    {
        if (MultilineValue.IsNotNullOrEmpty()) return Tr(MultilineValue);

        return Tr(Value);
    }
}
