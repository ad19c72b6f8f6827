/*
 * Wraps a button so a tab bar can react to its presses through OnClick and mark it as the selected
 * tab by tinting it.
 */
using System;
using Godot;

[GlobalClass]
public partial class TabBarButtonControl : MarginContainer
{
    [Export]
    public Button Button;
    [Export]
    public Color SelectedButtonColor = new Color(0.2f, 0.8f, 0.2f);
    
    public Action OnClick;
    
    private Color _buttonColor;
    
    
    public override void _Ready()
    {
        base._Ready();
        // Keeps the tint set in the scene so SetActive(false) can restore it.
        _buttonColor = Button.Modulate;
        Button.Pressed += () => OnClick?.Invoke();
    }

    public void SetActive(bool isActive) => Button.Modulate = isActive ? SelectedButtonColor : _buttonColor;
}
