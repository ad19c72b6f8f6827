/*
 * Button for one cosmetic item, holding scene references to its config and its selected, new,
 * locked and special markers.
 */
using Godot;

[GlobalClass]
public partial class CosmeticItemEntry : Button
{
    [Export]
    public Control SelectedControl;
    [Export]
    public Control NewControl;
    [Export]
    public CosmeticConfig CosmeticConfig;
    [Export]
    public Texture2D LockedIcon;
    [Export]
    public TextureRect SpecialMarker;
}
