/*
 * Builds one button per visible cosmetic of this grid's slot type, taking them from the persistent
 * id list, and keeps their pressed state in line with the savegame's equipped cosmetics. UpdateUI
 * rebuilds the whole list and styles each entry as locked or unlocked. UpdateSelected, Randomize
 * and FirstControl then work on that list, so UpdateUI has to run first. A press notifies
 * OnClickedCosmetic, applies the cosmetic to the local player, clears its "new" flag in the
 * savegame and leaves only that entry pressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Godot;

[GlobalClass]
public partial class CosmeticSlotGrid : MarginContainer
{
    private static readonly StringName StyleButtonCosmetic = "button_cosmetic";
    private static readonly StringName StyleButtonCosmeticLock = "button_cosmetic_lock";
    private static readonly StringName StyleButtonCosmeticVending = "button_cosmetic_vending";

    [Export]
    public CosmeticSlotType SlotType;
    
    [Export]
    public PackedScene CosmeticItemEntryScene;
    [Export]
    public Control GridControl;
    [Export]
    public Label Label;

    /// <summary>
    /// Filled only by UpdateUI, in the order the entries were created; every other member indexes
    /// into it.
    /// </summary>
    private List<CosmeticItemEntry> _addedControls = [];
    public Control FirstControl => _addedControls[0];
    public List<CosmeticItemEntry> AddedControls => _addedControls;

    public void UpdateUI()
    {
        foreach (var control in _addedControls)
        {
            control.QueueFree();
        }
        // QueueFree only frees the nodes at the end of the frame, so the list is cleared at once
        // to keep later calls off the old entries.
        _addedControls.Clear();

        var anySelected = false;

        foreach(var id in PersistentIds.GetAllPersistendIds())
        {
            if (id is not CosmeticConfig cosmeticConfig ||
                cosmeticConfig.SlotType != SlotType ||
                !cosmeticConfig.IsVisible())
            {
                continue;
            }

            var entry = (CosmeticItemEntry)CosmeticItemEntryScene.Instantiate();
            entry.CosmeticConfig = cosmeticConfig;
            if (cosmeticConfig.IsLocallyUnlocked())
            {
                entry.SetButtonIcon(null);
                // Locked entries are counted too, so a visible unlocked cosmetic that follows one
                // locked entry shows "2". A ForceDisplayId other than -1 replaces this number.
                entry.Text = $"{_addedControls.Count + 1}";
                if (cosmeticConfig.ForceDisplayId != -1)
                {
                    entry.Text = $"{cosmeticConfig.ForceDisplayId}";
                }

                if (cosmeticConfig.IsVendingMachineCosmetic)
                {
                    entry.SetThemeTypeVariation(StyleButtonCosmeticVending);
                }
                else
                {
                    entry.SetThemeTypeVariation(StyleButtonCosmetic);
                }

                entry.SpecialMarker.Visible = cosmeticConfig.IsSpecialCosmetic;
                if (cosmeticConfig.SpecialCosmeticIcon.IsValid())
                {
                    entry.SpecialMarker.Texture = cosmeticConfig.SpecialCosmeticIcon;
                }

                // The "new" badge is only shown here; pressing the entry hides it and clears the
                // stat.
                if (IsNewlyUnlocked(cosmeticConfig))
                {
                    entry.NewControl.Visible = true;
                }
            }
            else
            {
                entry.SpecialMarker.Visible = false;

                entry.SetButtonIcon(entry.LockedIcon);
                entry.Text = "";
                entry.SetThemeTypeVariation(StyleButtonCosmeticLock);
            }

            // The handler captures this iteration's config and entry, so each button reports its
            // own cosmetic.
            entry.Pressed += () =>
            {
                OnEntryPressed(cosmeticConfig, entry);
            };

            var isSelected = SavegameManager.CurrentSavegame.EquippedCosmeticConfigs.Contains(id.PersistentId);

            // Only the equipped entry gets ToggleMode, so it is the only entry that can stay shown
            // as pressed.
            entry.ToggleMode = isSelected;
            entry.SetPressedNoSignal(isSelected);

            if (isSelected)
            {
                anySelected = true;
            }

            // The entry is added to the grid later, but it goes into the list right away, so the
            // list order still matches the display order.
            DeferredManager.Instance.Schedule(() =>
            {
                GridControl.AddChild(entry);
            });
            _addedControls.Add(entry);
        }

        // When nothing is equipped, the first entry is only shown as pressed; the savegame stays
        // unchanged.
        if (!anySelected && _addedControls.Count > 0)
        {
            _addedControls[0].ToggleMode = true;
            _addedControls[0].SetPressedNoSignal(true);
        }

        if (_addedControls.Count > 1)
        {
            // The focus wrap is queued after the AddChild calls. The "../Name" paths point to
            // siblings under GridControl, linking the last entry and the first in both directions.
            DeferredManager.Instance.Schedule(() =>
            {
                _addedControls[0].FocusNeighborLeft = "../" + _addedControls.Last().Name;
                _addedControls.Last().FocusNeighborRight = "../" + _addedControls.First().Name;
            });
        }
    }

    /// <summary>
    /// Vending cosmetics are checked by their own id; the others by their requirement's id. Without
    /// a valid requirement the result is false.
    /// </summary>
    private bool IsNewlyUnlocked(CosmeticConfig cosmeticConfig)
    {
        if(cosmeticConfig.IsVendingMachineCosmetic)
        {
            return SavegameManager.CurrentSavegame.NewlyUnlockedStats.Contains(cosmeticConfig.PersistentId);
        }

        return cosmeticConfig.Requirement.IsValid()
            && SavegameManager.CurrentSavegame.NewlyUnlockedStats.Contains(cosmeticConfig.Requirement.PersistentId);
    }

    public void UpdateSelected()
    {
        var anySelected = false;
        foreach (var entry in _addedControls)
        {
            var isSelected = SavegameManager.CurrentSavegame.EquippedCosmeticConfigs.Contains(entry.CosmeticConfig.PersistentId);
            
            entry.ToggleMode = isSelected;
            entry.SetPressedNoSignal(isSelected);

            if (isSelected)
            {
                anySelected = true;
            }
        }

        if (!anySelected && _addedControls.Count > 0)
        {
            _addedControls[0].ToggleMode = true;
            _addedControls[0].SetPressedNoSignal(true);
        }
    }

    public void Randomize()
    {
        // Makes up to 50 random picks and presses the first unlocked entry it finds, without
        // showing details. If every pick is locked, nothing changes.
        for (var i = 0; i < 50; i++)
        {
            var index = GD.RandRange(0, _addedControls.Count-1);
            if (_addedControls[index].CosmeticConfig.IsLocallyUnlocked())
            {
                OnEntryPressed(_addedControls[index].CosmeticConfig, _addedControls[index], showDetails: false);
                return;
            }
        }
    }

    /// <summary>
    /// Gets the pressed config and whether details should be shown.
    /// </summary>
    public Action<CosmeticConfig, bool> OnClickedCosmetic;

    private void OnEntryPressed(CosmeticConfig cosmeticConfig, CosmeticItemEntry entry, bool showDetails = true)
    {
        OnClickedCosmetic?.Invoke(cosmeticConfig, showDetails);
        if(Player.LocalPlayer.IsValid()
            && Player.LocalPlayer.PlayerCosmeticsComponent.IsValid())
        {
            Player.LocalPlayer.PlayerCosmeticsComponent.ApplyCosmeticConfig(cosmeticConfig);
        }

        entry.NewControl.Visible = false;

        // Removing the id means the badge stays hidden after the next UpdateUI.
        if(IsNewlyUnlocked(cosmeticConfig))
        {
            if(cosmeticConfig.Requirement.IsValid())
            {
                if (SavegameManager.CurrentSavegame.NewlyUnlockedStats.Contains(cosmeticConfig.Requirement.PersistentId))
                {
                    SavegameManager.CurrentSavegame.NewlyUnlockedStats.Remove(cosmeticConfig.Requirement.PersistentId);
                }
            }
            else if(cosmeticConfig.IsVendingMachineCosmetic)
            {
                if(SavegameManager.CurrentSavegame.NewlyUnlockedStats.Contains(cosmeticConfig.PersistentId))
                {
                    SavegameManager.CurrentSavegame.NewlyUnlockedStats.Remove(cosmeticConfig.PersistentId);
                }
            }
        }

        // The pressed entry ends up as the only toggleable, pressed entry. SetPressedNoSignal
        // keeps Pressed from firing again.
        foreach (var child in _addedControls)
        {
            child.ToggleMode = child == entry;
            child.SetPressedNoSignal(child == entry);
        }
    }
}
