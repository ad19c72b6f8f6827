/*
 * Builds one toggle button per color in Colors.Colors inside GridControl and keeps the chosen one
 * pressed. UpdateUI frees the previous buttons, creates new ones and queues their insertion
 * through DeferredManager. It reads each button's starting state from IsCurrentlySelectedColor, so
 * that callback must be set before UpdateUI runs. A press or Randomize goes through
 * OnEntryPressed, which reports the index to OnSelectedColor and then leaves only that button
 * toggled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Godot;

[GlobalClass]
public partial class CosmeticColorSlotGrid : MarginContainer
{
    [Export]
    public PlayerColorsConfig Colors;
    [Export]
    public PackedScene CosmeticItemEntryScene;
    [Export]
    public GridContainer GridControl;
    [Export]
    public Label Label;

    public Action<CosmeticColorSlotGrid, int> OnSelectedColor;
    public Func<int, bool> IsCurrentlySelectedColor;

    /// <summary>
    /// Throws when the list is empty, for example before UpdateUI has run or with no colors.
    /// </summary>
    public Control FirstControl => _addedControls[0];
    public List<CosmeticColorItemEntry> AddedControls => _addedControls;

    private List<CosmeticColorItemEntry> _addedControls = new List<CosmeticColorItemEntry>();

    public void UpdateUI()
    {
        foreach (var cosmeticItemEntry in _addedControls)
        {
            cosmeticItemEntry.QueueFree();
        }
        _addedControls.Clear();

        for (int i = 0; i < Colors.Colors.Length; i++)
        {
            var entry = CosmeticItemEntryScene.Instantiate<CosmeticColorItemEntry>();
            entry.Background.SelfModulate = Colors.Colors[i];
            // Holds a per-iteration copy, because the lambda would otherwise capture the shared
            // loop variable and read its final value.
            int index = i;
            entry.Pressed += () => OnEntryPressed(index, entry);
            entry.ToggleMode = IsCurrentlySelectedColor(index);
            entry.SetPressedNoSignal(IsCurrentlySelectedColor(index));

            // The entry goes into the list now but only joins GridControl when the scheduled
            // action runs.
            DeferredManager.Instance.Schedule(() =>
            {
                GridControl.AddChild(entry);
            });
            _addedControls.Add(entry);
        }

        // Setup setting focus
        if (Colors.Colors.Length > 1)
        {
            // Wraps horizontal focus so Left on the first button reaches the last and Right on the
            // last reaches the first. The "../" paths point at siblings under GridControl.
            DeferredManager.Instance.Schedule(() =>
            {
                _addedControls[0].FocusNeighborLeft = $"../{_addedControls.Last().Name}";
                _addedControls.Last().FocusNeighborRight = $"../{_addedControls.First().Name}";
            });
        }
    }

    public void Randomize()
    {
        // The integer RandRange includes both bounds, so Count - 1 is the highest valid index.
        var randomIndex = GD.RandRange(0, _addedControls.Count - 1);
        OnEntryPressed(randomIndex, _addedControls[randomIndex]);
    }

    private void OnEntryPressed(int colorIndex, CosmeticColorItemEntry entry)
    {
        OnSelectedColor?.Invoke(this, colorIndex);
        foreach (var item in _addedControls)
        {
            // Only the selected button keeps ToggleMode, so the others show as plain unpressed
            // buttons.
            item.ToggleMode = item == entry;
            item.SetPressedNoSignal(item == entry);
        }
    }
}
