/*
 * Lists the installed mods as focusable entries, lets the player switch each one on or off through
 * ModManager, and shows details for the focused entry. Entries are rebuilt when the view appears
 * and again whenever ModManager raises OnModsLoaded while the view is shown. Each rebuild frees
 * the old entries, creates one per manifest and then sorts them. Pressing an entry toggles its mod
 * and re-sorts the list, and focusing an entry fills the three detail labels. The back prompt and
 * the cancel action both hide the view one frame later, and the gamepad or keyboard hints are
 * swapped when the last input source changes.
 */
using Godot;
using Steamworks;
using System;
using System.Collections.Generic;

[GlobalClass]
public partial class ModUIViewController : UIViewControllerBase
{
    [Export]
    public Control ModEntriesParent;
    [Export]
    public PackedScene ModEntryPrefab;

    [Export]
    public Label DetailTitleLabel;
    [Export]
    public Label DetailSubtitleLabel;
    [Export]
    public Label DetailBodyLabel;

    [Export]
    public ButtonPromptControl BackButtonPrompt;
    [Export]
    public Control ShowGamepadControl;
    [Export]
    public Control ShowKeyboardControl;

    /// <summary>
    /// Holds the entries in display order, which is the order SortEntries produces; 16 is only the
    /// starting capacity.
    /// </summary>
    private readonly List<ModEntryUIController> _entries = new(16);
    /// <summary>
    /// Maps a mod directory name to its position in ModManager.LoadedMods, ignoring case; it is
    /// rebuilt on every sort.
    /// </summary>
    private readonly Dictionary<string, int> _indexMap = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Last entry whose details were shown; SetModDetail uses it to skip repeat focus events, and
    /// the workshop item button reads it.
    /// </summary>
    private ModEntryUIController _selectedEntry;

    private InputSource _lastInputSource;

    public override void _EnterTree()
    {
        base._EnterTree();

        // Subscribed here and unsubscribed in _ExitTree, so the prompt holds no handler once this
        // node leaves the tree.
        if (BackButtonPrompt.IsValid())
        {
            BackButtonPrompt.OnButtonPressed += OnButtonPressed;
        }
    }

    public override void ViewDidAppear()
    {
        base.ViewDidAppear();

        // The subscription lasts only while the view is shown, because ViewDidDisappear removes
        // it; the direct call builds the list right away.
        ModManager.OnModsLoaded += CreateEntries;

        CreateEntries();
    }

    public override void ViewDidDisappear()
    {
        base.ViewDidDisappear();

        ModManager.OnModsLoaded -= CreateEntries;
    }

    public override void _ExitTree()
    {
        base._ExitTree();

        if (BackButtonPrompt.IsValid())
        {
            BackButtonPrompt.OnButtonPressed -= OnButtonPressed;
        }
    }

    private void OnButtonPressed(ButtonPromptControl prompt)
    {
        CloseModUI();
    }

    /// <summary>
    /// The list is re-sorted after every toggle because the sort order depends on ModManager's load
    /// order, which the toggle may change.
    /// </summary>
    private void OnButtonPressed(ModEntryUIController entry)
    {
        if (!entry.IsValid())
        {
            return;
        }

        ToggleEntry(entry);
        SortEntries();
    }

    private void OnSteamWorkshopButtonPressed()
    {
        // Returns without any action when the Steam client is not initialized.
        if(!SteamClient.IsValid)
        {
            return;
        }

        SteamFriends.OpenWebOverlay($"https://steamcommunity.com/app/{SteamClient.AppId}/workshop/browse/");
    }

    private void OnSteamWorkshopItemButtonPressed()
    {
        if(!SteamClient.IsValid)
        {
            return;
        }

        if (_selectedEntry == null)
        {
            return;
        }

        if (_selectedEntry.Manifest == null)
        {
            return;
        }

        SteamWorkshopManifest steamWorkshopManifest = _selectedEntry.Manifest.SteamWorkshopManifest;

        if (steamWorkshopManifest == null)
        {
            return;
        }

        // A workshop id of zero is treated as having no workshop page, and the method returns;
        // each earlier guard also returns silently.
        if (steamWorkshopManifest.WorkshopId == 0)
        {
            return;
        }

        SteamFriends.OpenWebOverlay($"steam://url/CommunityFilePage/{steamWorkshopManifest.WorkshopId}");
    }

    private void OnModEntrySelected(ModEntryUIController entry)
    {
        if (!entry.IsValid())
        {
            return;
        }

        SetModDetail(entry, entry.Manifest);
    }

    /// <summary>
    /// 由玩家按下显式的按钮, 关闭 Mod 选择界面
    /// </summary>
    private void CloseModUI()
    {
        // Hiding waits one frame, and the node is checked again because it may be freed by then.
        WaitFrameJob.Create((_) =>
        {
            if (this.IsValid())
            {
                Hide();
            }
        }, 1);
    }

    public override void OnUIUpdate(double delta)
    {
        base.OnUIUpdate(delta);

        // The input hints are only refreshed while the cursor is visible.
        if (!InputManager.IsCursorVisible)
        {
            return;
        }

        UpdateInputChange();
    }

    public override void _Input(InputEvent inputEvent)
    {
        base._Input(inputEvent);

        if(!IsVisible() || !InputManager.IsCursorVisible)
        {
            return;
        }

        if(inputEvent.IsActionPressed(InputActions.UiCancel, allowEcho: false, exactMatch: false))
        {
            // The input is marked handled during this event; hiding is deferred one frame, and the
            // node is checked again because it may be freed by then.
            GetViewport().SetInputAsHandled();
            WaitFrameJob.Create((_) =>
            {
                if (this.IsValid())
                {
                    Hide();
                }
            }, 1);
        }
    }

    private void UpdateInputChange()
    {
        InputSource inputSource = InputManager.LastInputSource;

        // An input source that is neither gamepad nor keyboard/mouse leaves both hint controls as
        // they are.
        if (inputSource == _lastInputSource)
        {
            return;
        }

        if (InputManager.IsInputSourceGamepad(inputSource))
        {
            ShowKeyboardControl.Visible = false;
            ShowGamepadControl.Visible = true;
        }

        if (InputManager.IsInputSourceKeyboardOrMouse(inputSource))
        {
            ShowGamepadControl.Visible = false;
            ShowKeyboardControl.Visible = true;
        }
    }

    private void CreateEntries()
    {
        // Old entries must be cleared first, or the new ones would be added next to them in
        // _entries and under the parent.
        ClearEntries();

        foreach (ModManifest manifest in ModManager.Mods)
        {
            ModEntryUIController entry = ModEntryPrefab.Instantiate<ModEntryUIController>();

            entry.SetManifest(manifest);
            // The starting checked state comes from ModManager rather than from the manifest
            // itself.
            entry.SetLoaded(ModManager.IsModEnabled(manifest));

            entry.OnButtonPressed += OnButtonPressed;
            entry.OnFocus += OnModEntrySelected;

            ModEntriesParent.AddChild(entry);

            _entries.Add(entry);
        }

        SortEntries();

        // Focus goes to the first entry after sorting; with no mods it goes to the back prompt so
        // the view still has focus.
        if (_entries.Count > 0)
        {
            ModEntryUIController firstEntry = _entries[0];

            if (firstEntry.IsValid())
            {
                firstEntry.GrabFocus();
            }
        }
        else if (BackButtonPrompt.IsValid())
        {
            BackButtonPrompt.GrabFocus();
        }
    }

    private void ToggleEntry(ModEntryUIController entry)
    {
        if (!entry.IsValid() || entry.Manifest == null)
        {
            return;
        }

        ModManifest manifest = entry.Manifest;

        // The choice to enable or disable is based on ModManager's current state, not on what the
        // entry displays.
        if (ModManager.IsModEnabled(manifest))
        {
            ModManager.DisableMod(manifest);
            entry.SetLoaded(false);
        }
        else
        {
            ModManager.EnableMod(manifest);
            entry.SetLoaded(true);
        }
    }

    /// <summary>
    /// 会在 UI 上按照加载顺序显示.
    /// </summary>
    private void SortEntries()
    {
        if (_entries.Count == 0)
        {
            return;
        }

        _indexMap.Clear();

        for (int i = 0; i < ModManager.LoadedMods.Count; i++)
        {
            string dir = ModManager.LoadedMods[i];
            // Empty directory names are skipped, and TryAdd keeps the first index when a name
            // appears twice, ignoring case.
            if (string.IsNullOrEmpty(dir))
            {
                continue;
            }

            _indexMap.TryAdd(dir, i);
        }

        // Manifests without a value go last, directories found in LoadedMods come next in
        // load-order index, and everything else follows sorted by Name (or DirectoryName when Name
        // is empty), ignoring case. For example, with LoadedMods = [b, a] and entries a, b and c,
        // the order becomes b, a, c. List.Sort is not stable, so entries that compare equal may
        // swap places.
        _entries.Sort((a, b) =>
        {
            ModManifest ma = a?.Manifest;
            ModManifest mb = b?.Manifest;

            if (ma == null && mb == null)
            {
                return 0;
            }

            if (ma == null)
            {
                return 1;
            }

            if (mb == null)
            {
                return -1;
            }

            bool aHas = !string.IsNullOrEmpty(ma.DirectoryName) &&
                        _indexMap.ContainsKey(ma.DirectoryName);
            bool bHas = !string.IsNullOrEmpty(mb.DirectoryName) &&
                        _indexMap.ContainsKey(mb.DirectoryName);

            if (aHas && bHas)
            {
                return _indexMap[ma.DirectoryName].CompareTo(_indexMap[mb.DirectoryName]);
            }

            if (aHas)
            {
                return -1;
            }

            if (bHas)
            {
                return 1;
            }

            string nameA = string.IsNullOrEmpty(ma.Name) ? ma.DirectoryName : ma.Name;
            string nameB = string.IsNullOrEmpty(mb.Name) ? mb.DirectoryName : mb.Name;

            return string.Compare(nameA, nameB, StringComparison.OrdinalIgnoreCase);
        });

        // Reorders the scene children to match the sorted list; an entry that is not under
        // ModEntriesParent is added there first, then moved to index i.
        for (int i = 0; i < _entries.Count; i++)
        {
            ModEntryUIController entry = _entries[i];
            if (!entry.IsValid())
            {
                continue;
            }

            Node parent = entry.GetParent();

            if (parent == ModEntriesParent)
            {
                ModEntriesParent.MoveChild(entry, i);
            }
            else
            {
                ModEntriesParent.AddChild(entry);
                ModEntriesParent.MoveChild(entry, i);
            }
        }
    }

    private void ClearEntries()
    {
        foreach (ModEntryUIController entry in _entries)
        {
            // QueueFree frees each node at the end of the frame, but the list is emptied at once,
            // so later code only sees the new entries.
            entry.QueueFree();
        }

        _entries.Clear();
    }

    private void SetModDetail(ModEntryUIController entry, ModManifest manifest)  
    {  
       // Refocusing the same entry does not rewrite the labels.
       if (_selectedEntry == entry)  
       {  
           return;  
       }  
    
       _selectedEntry = entry;  
    
       if (manifest != null)  
       {  
           DetailTitleLabel.Text = manifest.Name;  
    
           // The subtitle is "Author - Version", with the localized workshop text added as a third
           // part for workshop mods.
           if (manifest.IsSteamWorkshopMod)  
           {  
               DetailSubtitleLabel.Text = $"{manifest.Author} - {manifest.Version} - {Localization.SteamWorkshopText}";  
           }  
           else  
           {  
               DetailSubtitleLabel.Text = $"{manifest.Author} - {manifest.Version}";  
           }  
    
           DetailBodyLabel.Text = manifest.Description;  
       }  
       else  
       {  
           // A missing manifest clears all three labels so no details from the previous mod stay
           // visible.
           DetailTitleLabel.Text = string.Empty;  
           DetailSubtitleLabel.Text = string.Empty;  
           DetailBodyLabel.Text = string.Empty;  
       }  
    }  
}
