/*
 * Maps any non-negative index onto the palette, wrapping past the end.
 */
using Godot;

[GlobalClass]
public partial class PlayerColorsConfig : Resource
{
    [Export] public Color[] Colors { get; set; }

    public Color GetColor(int index)
    {
        return Colors[index % Colors.Length];
    }
}
