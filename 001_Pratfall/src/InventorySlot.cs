/*
 * Switches an inventory slot between highlighted and normal looks. SetHighlight resizes the
 * margin, recolors a per-slot copy of the panel's stylebox, and shows the label only while
 * highlighted. When enabled, it also tints the icon and queues a short grow-and-shrink pulse.
 * _Ready must have run first, since it creates the stylebox copy that SetHighlight edits.
 */
using Godot;
using Color = Godot.Color;

[GlobalClass]
public partial class InventorySlot : VBoxContainer
{
    [Export] public MarginContainer Margin;
    [Export] public Panel Panel;
    [Export] public TextureRect Icon;
    [Export] public Label Label;
    [Export] public Color HighlightColor;
    [Export] public Color NormalColor;
    [Export] public Color HighlightBorderColor;
    [Export] public Color NormalBorderColor;
    [Export] public bool HighlightIconColor;
    [Export] public float HighlightPanelSize;
    [Export] public float NormalPanelSize;

    private StyleBoxFlat _styleBox;
    private readonly TaskQueue _tasks = new(TaskQueueUpdateMode.Job);

    public override void _Ready()
    {
        base._Ready();

        var styleBox = Panel.GetThemeStylebox(Constants.PanelName);
        _styleBox = styleBox as StyleBoxFlat;
        // The copy is installed as an override so color changes affect only this slot and not the
        // shared theme stylebox.
        _styleBox = (StyleBoxFlat)_styleBox.Duplicate();
        Panel.AddThemeStyleboxOverride(Constants.PanelName, _styleBox);
    }

    public void SetHighlight(bool highlight)
    {
        // Both sizes are square, with the same value used for width and height.
        Margin.CustomMinimumSize = highlight ? new Vector2(HighlightPanelSize, HighlightPanelSize) : new Vector2(NormalPanelSize, NormalPanelSize);
        _styleBox.BgColor = highlight ? HighlightColor : NormalColor;
        _styleBox.BorderColor = highlight ? HighlightBorderColor : NormalBorderColor;

        Label.Visible = highlight;

        if (HighlightIconColor)
        {
            Icon.SelfModulate = highlight ? HighlightColor : NormalColor;

            if (highlight)
            {
                // Clearing first means repeated highlights start a new pulse instead of piling
                // onto unfinished ones.
                _tasks.Clear();
                // Adds a 0.2-second scale from 1 to 1.2, then a 0.2-second scale back to 1.
                _tasks.Add(CommonTasks.Scale(Icon, Vector2.One * 1f, Vector2.One * 1.2f, 0.2f));
                _tasks.Add(CommonTasks.Scale(Icon, Vector2.One * 1.2f, Vector2.One * 1f, 0.2f));
            }
        }
    }
}
