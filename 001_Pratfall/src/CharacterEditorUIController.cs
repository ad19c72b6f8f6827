/*
 * Runs the character editor menu by wiring its color and cosmetic grids to
 * SavegameManager.CurrentSavegame and to the local player, and by managing saved presets and
 * creator-code unlocks. Show and Hide bracket an editing session: Show takes the cursor, hides the
 * HUD, reveals the local player's body and spawns an editor camera, and Hide undoes each of these
 * and calls SavegameManager.Save. OnStart and OnDestroy subscribe and unsubscribe the level-load
 * handler, and OnReady registers every grid callback once. A preset is a list of strings: five
 * color indices followed by the equipped cosmetic ids.
 */
using System;
using System.Collections.Generic;
using Godot;

[GlobalClass]
public partial class CharacterEditorUIController : UIViewControllerBase, ILifecycleHandler
{
	/// <summary>
	/// Assigned in _EnterTree, so it points at the most recently entered editor node.
	/// </summary>
	public static CharacterEditorUIController Instance;

	[Export] public PackedScene CharacterEditorCameraScene;
	
	[Export] public CosmeticColorSlotGrid PlayerColorGrid;
	[Export] public CosmeticColorSlotGrid NoseColorGrid;
	[Export] public CosmeticColorSlotGrid ShirtColorGrid;
	[Export] public CosmeticColorSlotGrid PantsColorGrid;
	[Export] public CosmeticColorSlotGrid ShoeColorGrid;
	
	[Export] public CosmeticSlotGrid[] CosmeticSlotGrids;

	[Export] public ScrollContainer ScrollContainer;
	[Export] public Control FinishButton;

	[Export] public Control CosmeticDetails;
	[Export] public Label CosmeticDetailsName;
	[Export] public TextureRect CosmeticDetailsUnlocked;
	[Export] public Texture2D LockedIcon;
	[Export] public Texture2D UnlockedIcon;
	[Export] public Label CosmeticDetailsUnlockedByName;
	[Export] public Label CosmeticDetailsUnlockedBy;
	[Export] public Control CosmeticDetailsUnlockedContainer;
	[Export] public Label CosmeticDetailsNotInDemo;
	[Export] public ProgressBar CosmeticDetailsProgress;
	[Export] public Label CosmeticDetailsProgressLabel;
	
	[Export] public Control CreatorCodePanel;
	[Export] public LineEdit CreatorCodeLineEdit;

	[Export] public PackedScene PresetControlScene;
	[Export] public Control PresetParent;

	[Export] public TabBar CharacterEditorTabBar;
	[Export] public Control[] CharacterEditorTabBarItems;
	[Export] public Control[] TabDefaultFocusContainer;

	/// <summary>
	/// Created in Show under the active world root and freed in Hide; it stays null when no world
	/// root was found.
	/// </summary>
	private CharacterEditorCamera _characterEditorCamera;

	public override void _EnterTree()
	{
		base._EnterTree();
		Instance = this;
	}
	
	public void OnStart()
	{
		if (LevelManager.Instance.IsValid()) 
		{
			LevelManager.Instance.OnPostLevelLoad += OnPostLevelLoad;
		}
	}

	public void OnDestroy()
	{
		if (LevelManager.Instance.IsValid()) 
		{
			// The method group matches the one added in OnStart, so this removes that exact
			// subscription.
			LevelManager.Instance.OnPostLevelLoad -= OnPostLevelLoad;
		}
	}
	
	/// <summary>
	/// Closing on level load makes Hide's teardown run (save, cursor release, camera free) instead
	/// of leaving the editor open over the new level.
	/// </summary>
	private void OnPostLevelLoad()
	{
		if (IsVisible()) 
		{
			Hide();
		}
	}
	
	public void OnReady()
	{
		// The predicate reads the savegame on every call, so highlights follow later savegame
		// changes such as an applied preset.
		PlayerColorGrid.IsCurrentlySelectedColor = i => (i == SavegameManager.CurrentSavegame.PlayerColorIndex);
		// Unlike the other color grids, this handler does not write the index into the savegame
		// itself; it only forwards it to the local player, if there is one.
		PlayerColorGrid.OnSelectedColor += (CosmeticColorSlotGrid grid, int i) =>
		{
			if (Player.LocalPlayer.IsValid())
			{
				Player.LocalPlayer.SetColor(i, true);
			}
			UpdateDetails(false, null);
		};
		
		NoseColorGrid.IsCurrentlySelectedColor = i => (i == SavegameManager.CurrentSavegame.NoseColorIndex);
		NoseColorGrid.OnSelectedColor += (CosmeticColorSlotGrid grid, int i) =>
		{
			UpdateDetails(false, null);
			// The index is stored before the network push, so the push runs after the savegame
			// already holds the new value.
			SavegameManager.CurrentSavegame.NoseColorIndex = i;

			if (Player.LocalPlayer.IsValid() && Player.LocalPlayer.PlayerCosmeticsComponent.IsValid()) 
			{
				Player.LocalPlayer.PlayerCosmeticsComponent.ApplyLocalColorsToNetwork();
			}
		};
		
		ShirtColorGrid.IsCurrentlySelectedColor = i => (i == SavegameManager.CurrentSavegame.ShirtColorIndex);
		ShirtColorGrid.OnSelectedColor += (CosmeticColorSlotGrid grid, int i) =>
		{
			UpdateDetails(false, null);
			SavegameManager.CurrentSavegame.ShirtColorIndex = i;

			if (Player.LocalPlayer.IsValid() && Player.LocalPlayer.PlayerCosmeticsComponent.IsValid()) 
			{
				Player.LocalPlayer.PlayerCosmeticsComponent.ApplyLocalColorsToNetwork();
			}
		};
		
		PantsColorGrid.IsCurrentlySelectedColor = i => (i == SavegameManager.CurrentSavegame.PantsColorIndex);
		PantsColorGrid.OnSelectedColor += (CosmeticColorSlotGrid grid, int i) =>
		{
			UpdateDetails(false, null);
			SavegameManager.CurrentSavegame.PantsColorIndex = i;
			
			if (Player.LocalPlayer.IsValid() && Player.LocalPlayer.PlayerCosmeticsComponent.IsValid()) 
			{
				Player.LocalPlayer.PlayerCosmeticsComponent.ApplyLocalColorsToNetwork();
			}
		};

		ShoeColorGrid.IsCurrentlySelectedColor = i => (i == SavegameManager.CurrentSavegame.ShoeColorIndex);
		ShoeColorGrid.OnSelectedColor += (CosmeticColorSlotGrid grid, int i) =>
		{
			UpdateDetails(false, null);
			SavegameManager.CurrentSavegame.ShoeColorIndex = i;

			if (Player.LocalPlayer.IsValid() && Player.LocalPlayer.PlayerCosmeticsComponent.IsValid()) 
			{
				Player.LocalPlayer.PlayerCosmeticsComponent.ApplyLocalColorsToNetwork();
			}
		};
		
		PlayerColorGrid.UpdateUI();
		NoseColorGrid.UpdateUI();
		ShirtColorGrid.UpdateUI();
		PantsColorGrid.UpdateUI();
		ShoeColorGrid.UpdateUI();

		// A click shows details only when the grid asks for them, then runs the unlock check for
		// that slot type, then refreshes the selection of every grid, not just the clicked one.
		foreach (CosmeticSlotGrid cosmeticSlotGrid in CosmeticSlotGrids)
		{
			cosmeticSlotGrid.OnClickedCosmetic += (config, showDetails) =>
			{
				if (showDetails) 
				{
					UpdateDetails(true, config);
				}

				if (Player.LocalPlayer.IsValid() && Player.LocalPlayer.PlayerCosmeticsComponent.IsValid()) 
				{
					Player.LocalPlayer.PlayerCosmeticsComponent.CheckCosmeticsForUnlocked(config.SlotType);
				}
				foreach (CosmeticSlotGrid cosmeticSlotGrid1 in CosmeticSlotGrids) 
				{
					cosmeticSlotGrid1.UpdateSelected();
				}
			};
		}
		
		UpdatePresets();
	}

	public override void _Notification(int what)
	{
		this.ProcessNotification(what);
	}
	
	public override void _Input(InputEvent inputEvent)
	{
		base._Input(inputEvent);

		// Tab and cancel input is ignored while the editor is hidden or the cursor is not shown.
		if(!IsVisible() || !InputManager.IsCursorVisible)
		{
			return;
		}

		if (inputEvent.IsActionPressed(InputActions.UiTabNext) || inputEvent.IsActionPressed(InputActions.UiTabPrev))
		{
			// HandleTabBar checks Input.IsActionJustPressed itself to tell next from previous.
			HandleTabBar(CharacterEditorTabBar);
		}

		if (inputEvent.IsActionReleased(InputActions.UiCancel)) 
		{
			// The input is marked handled during this event; closing is deferred one frame, and the
			// node is checked again because it may be freed by then.
			GetViewport().SetInputAsHandled();
			WaitFrameJob.Create(_ =>
			{
				if (this.IsValid())
				{
					OnCloseButtonClicked();
				}
			});
		}
	}

	/// <summary>
	/// Both directions wrap around. With 3 tabs, next from tab 2 gives (2 + 1) % 3 = 0, and
	/// previous from tab 0 gives (0 - 1 + 3) % 3 = 2; adding TabCount keeps the left operand
	/// non-negative, because C# % keeps the sign of a negative operand.
	/// </summary>
	public void HandleTabBar(TabBar tabBar)
	{
		if (Input.IsActionJustPressed(InputActions.UiTabNext)) 
		{
			int nextTab = tabBar.CurrentTab;
			nextTab = (nextTab + 1) % tabBar.TabCount;
			
			tabBar.SetCurrentTab(nextTab);
		}

		if (Input.IsActionJustPressed(InputActions.UiTabPrev)) 
		{
			int nextTab = tabBar.CurrentTab;
			nextTab = (nextTab - 1 + tabBar.TabCount) % tabBar.TabCount;
			
			tabBar.SetCurrentTab(nextTab);
		}
	}
	
	/// <summary>
	/// Requires CharacterEditorTabBarItems to have at least TabCount entries, in the same order as
	/// the tabs.
	/// </summary>
	private void UpdateCharacterEditorTabViews()
	{
		int activeIndex = CharacterEditorTabBar.GetCurrentTab();
		for (int i = 0; i < CharacterEditorTabBar.TabCount; i++) 
		{
			CharacterEditorTabBarItems[i].SetVisible(i == activeIndex);
		}
	}

	public override void Show()
	{
		// Setup runs only on the hidden-to-visible transition; calling Show while already visible
		// reaches only base.Show.
		if (!IsVisible())
		{
			Network.VoiceManager.EnableLocalVoicePlayerComponentUpdate = true;
			InputManager.Instance.RequestShowCursor(this);
			PlayerHudController.Instance.SetVisible(false);
			
			Player.LocalPlayer.SetNodesHiddenLocally(false);
			
			UpdateDetails(false, null);
			Player.LocalPlayer.PlayerHandSlotComponent.SetCurrentSlot(Player.LocalPlayer.PlayerHandSlotComponent.PickaxeSlot);
			
			// Without an active world root, no camera is created for this session.
			if (LevelManager.GetActiveWorldRoot(out Node3D worldRoot))
			{
				_characterEditorCamera = CharacterEditorCameraScene.Instantiate<CharacterEditorCamera>();
				worldRoot.AddChild(_characterEditorCamera);
			}

			Player.LocalPlayer.FirstPersonMovementComponent.SetVerticalRotation(0);
			Player.LocalPlayer.TalkAnimationBlendComponent.ShowMouthOpenABit = true;
			
			foreach (CosmeticSlotGrid cosmeticSlotGrid in CosmeticSlotGrids)
			{
				cosmeticSlotGrid.UpdateUI();
			}
			
			// Focus and neighbors are set one frame later. The first Columns controls of the color
			// grid form its top row; with 6 columns, controls 0 to 5 get FinishButton as their up
			// neighbor, and FinishButton's down neighbor leads back to the first color control.
			WaitFrameJob.Create(job =>
			{
				PlayerColorGrid.FirstControl.GrabFocus();
				
				for (int i = 0; i < PlayerColorGrid.AddedControls.Count; i++)
				{
					var b = PlayerColorGrid.AddedControls[i];
					if (i < PlayerColorGrid.GridControl.Columns) 
					{
						b.FocusNeighborTop = b.GetPathTo(FinishButton);
					}
				}
				
				FinishButton.FocusNeighborBottom = FinishButton.GetPathTo(PlayerColorGrid.FirstControl);
			});
			
			// Each opening starts scrolled to the top.
			ScrollContainer.SetVScroll(0);
		}
		
		base.Show();
	}
	
	public override void Hide()
	{
		// Teardown runs only when visible, so a repeated Hide does not save or release the cursor
		// twice.
		if (IsVisible())
		{
			if (Player.LocalPlayer.IsValid() && Player.LocalPlayer.PlayerCosmeticsComponent.IsValid()) 
			{
				// The unlock check runs with CosmeticSlotType.None before the savegame is written.
				Player.LocalPlayer.PlayerCosmeticsComponent.CheckCosmeticsForUnlocked(CosmeticSlotType.None);
			}
			
			// only save now
			SavegameManager.Save();
			
			Network.VoiceManager.EnableLocalVoicePlayerComponentUpdate = false;
			InputManager.Instance.ReleaseShowCursor(this);
			PlayerHudController.Instance.SetVisible(true);
			
			if (Player.LocalPlayer.IsValid()) 
			{
				Player.LocalPlayer.SetNodesHiddenLocally(true);
				Player.LocalPlayer.TalkAnimationBlendComponent.ShowMouthOpenABit = false;
			}			
			// The IsValid check covers sessions where Show found no world root and never created a
			// camera.
			if(_characterEditorCamera.IsValid())
			{
				_characterEditorCamera.QueueFree();
				_characterEditorCamera = null;
			}
		}

		base.Hide();
	}
	
	/// <summary>
	/// With show false the panel is hidden whatever the config is; with show true and an invalid
	/// config the panel is left as it was.
	/// </summary>
	private void UpdateDetails(bool show, CosmeticConfig cosmeticConfig)
	{
		if (!cosmeticConfig.IsValid()) 
		{
			if (!show) 
			{
				CosmeticDetails.Visible = false;
			}
		}
		else 
		{
			if (!show) 
			{
				CosmeticDetails.Visible = false;
			}
			else 
			{
				CosmeticDetails.Visible = true;
				CosmeticDetailsName.Text = cosmeticConfig.GetDisplayName();
				CosmeticDetailsNotInDemo.Visible = false;

				// The progress bar starts hidden and is shown only by the matching-stat path
				// below.
				CosmeticDetailsProgress.Visible = false;
				
				CosmeticDetailsUnlocked.Texture = cosmeticConfig.IsLocallyUnlocked() ? UnlockedIcon : LockedIcon;

				// Vending machine cosmetics show a generic unlock text with an empty name and
				// return before the requirement branch.
				if (cosmeticConfig.IsVendingMachineCosmetic)
				{
					CosmeticDetailsUnlocked.Visible = true;
					CosmeticDetailsUnlockedContainer.Visible = true;
					
					CosmeticDetailsUnlockedBy.Text = Localization.UnlockedByVendingMachineText;
					CosmeticDetailsUnlockedByName.Text = "";
					CosmeticDetailsProgress.Visible = false;
					
					return;
				}

				// Without a requirement or a local player, the unlock icon and its container are
				// hidden.
				if (cosmeticConfig.Requirement.IsValid() && Player.LocalPlayer.IsValid())
				{
					CosmeticDetailsUnlocked.Visible = true;
					CosmeticDetailsUnlockedContainer.Visible = true;
					
					CosmeticDetailsUnlockedBy.Text = string.Format(Localization.UnlockedByText, TranslationServer.Translate(cosmeticConfig.Requirement.Description));
					CosmeticDetailsUnlockedByName.Text = TranslationServer.Translate(cosmeticConfig.Requirement.Name);

					// The stat behavior whose config is the cosmetic's requirement supplies the
					// progress.
					foreach (var statBehavior in Player.LocalPlayer.StatsRuntimeComponent.GetStatBehaviors())
					{
						if (statBehavior.StatsConfig == cosmeticConfig.Requirement) 
						{
							// Breaking here leaves the progress bar hidden from the reset above.
							if (!statBehavior.StatsConfig.ShowProgressbarIfAvailable || !statBehavior.GetProgress(out var valueCurrent, out var valueTotal)) 							
							{
								break;
							}

							CosmeticDetailsProgress.Visible = true;
							// The bar value is current over total times 100, and the label shows
							// the pair as "current/total".
							CosmeticDetailsProgress.Value = ((valueCurrent / valueTotal) * 100f);
							CosmeticDetailsProgressLabel.Text = $"{valueCurrent}/{valueTotal}";
							return;
						}
					}
				}
				else
				{
					CosmeticDetailsUnlocked.Visible = false;
					CosmeticDetailsUnlockedContainer.Visible = false;
				}
			}
		}
	}

	/// <summary>
	/// For gamepad input, focus moves to the first child of the tab's default focus container, so
	/// that container must have at least one child.
	/// </summary>
	private void SetTabActive(int index)
	{
		UpdateCharacterEditorTabViews();
		
		if (InputManager.LastInputType == InputType.Gamepad) 
		{
			var firstColorSlot = TabDefaultFocusContainer[index].GetChild<Control>(0);
			firstColorSlot.GrabFocus();
		}

		UpdateDetails(false, null);
		UpdatePresets();
	}

	/// <summary>
	/// Each grid randomizes its own selection, and the preset list is rebuilt so its highlight
	/// matches the new look.
	/// </summary>
	private void Randomize()
	{
		PlayerColorGrid.Randomize();
		NoseColorGrid.Randomize();
		ShirtColorGrid.Randomize();
		PantsColorGrid.Randomize();
		ShoeColorGrid.Randomize();
		
		foreach (CosmeticSlotGrid cosmeticSlotGrid in CosmeticSlotGrids)
		{
			cosmeticSlotGrid.Randomize();
		}

		UpdatePresets();
	}

	private void OnCloseButtonClicked()
	{
		Hide();
	}
	
	private void OnRandomizeButtonClicked()
	{
		Randomize();
	}
	
	private void ToggleCreatorCodePanel()
	{
		CreatorCodePanel.Visible = !CreatorCodePanel.Visible;
		if (CreatorCodePanel.Visible)
		{
			CreatorCodeLineEdit.GrabFocus();
		}
	}
	
	private void OnCancelCreatorCodeClicked()
	{
		CreatorCodePanel.Visible = false;
		PlayerColorGrid.FirstControl.GrabFocus();
	}

	/// <summary>
	/// Submitting with Enter acts like the apply button; the submitted text is ignored because
	/// apply reads the LineEdit directly.
	/// </summary>
	private void OnCreatorCodeLineEditSubmitted(string text)
	{
		OnApplyCreatorCodeClicked();
	}

	/// <summary>
	/// Empty input does nothing. Every persistent id is scanned; if several cosmetics match the
	/// code, the last one found is kept.
	/// </summary>
	private void OnApplyCreatorCodeClicked()
	{
		string creatorCode = CreatorCodeLineEdit.Text;
		if (creatorCode.IsNullOrEmpty()) 
		{
			return;
		}

		CosmeticConfig cosmeticConfigWithCreatorCode = null;
		foreach (IPersistentId persistendId in PersistentIds.GetAllPersistendIds())
		{
			if (persistendId is not CosmeticConfig cosmeticConfig) 
			{
				continue;
			}
			// The stored code is compared with the upper-cased input, so "abc" matches a config
			// whose code is "ABC".
			if (cosmeticConfig.CreatorCode == creatorCode.ToUpper()) 
			{
				cosmeticConfigWithCreatorCode = cosmeticConfig;
			}
		}

		if (cosmeticConfigWithCreatorCode.IsValid()) 
		{
			// The field is cleared on any match, but the toast, the unlock and the equip happen
			// only the first time the code, as typed, is recorded.
			CreatorCodeLineEdit.Text = "";
			if (!SavegameManager.CurrentSavegame.UnlockedCreatorCodes.Contains(creatorCode)) 
			{
				ToastUIController.Instance.Show(
					string.Format(Localization.ToastUnlockedCreatorCodesText,
					              cosmeticConfigWithCreatorCode.GetDisplayName()));
				
				SavegameManager.CurrentSavegame.UnlockedCreatorCodes.Add(creatorCode);

				if (cosmeticConfigWithCreatorCode.IsValid() && this.IsValid()) 
				{
					// The unlocked cosmetic is equipped right away, then the grids and the details
					// panel are refreshed to show it.
					Player.LocalPlayer.PlayerCosmeticsComponent.ApplyCosmeticConfig(cosmeticConfigWithCreatorCode);
					foreach (CosmeticSlotGrid cosmeticSlotGrid in CosmeticSlotGrids)
					{
						cosmeticSlotGrid.UpdateUI();
					}
					UpdateDetails(true, cosmeticConfigWithCreatorCode);
				}
			}
		}
	}

	/// <summary>
	/// Tracks the instantiated preset controls so the next rebuild can free them.
	/// </summary>
	private List<Control>  _presetControls = new List<Control>();
	/// <summary>
	/// Rebuilds the whole list from the savegame each time. QueueFree defers deletion, but the list
	/// is cleared at once, so old and new controls may coexist until the end of the frame.
	/// </summary>
	private void UpdatePresets()
	{
		if (SavegameManager.CurrentSavegame == null) 
		{
			return;
		}

		foreach (Control presetControl in _presetControls) 
		{
			presetControl.QueueFree();
		}
		_presetControls.Clear();

		List<List<string>> presets = SavegameManager.CurrentSavegame.SavedCharacterEditorPresets;
		for (var i = 0; i < presets.Count; i++)
		{
			// The copy gives each lambda its own index; the for loop variable is shared by all
			// iterations.
			var index = i;
			CharacterEditorPresetControl presetControl = PresetControlScene.Instantiate<CharacterEditorPresetControl>();
			presetControl.Button.Pressed += () => ApplyPreset(index);
			// Deleting removes the preset from the savegame and rebuilds the list, so labels are
			// renumbered: after deleting preset 2 of 3, the old third becomes preset 2.
			presetControl.DeleteButton.Pressed += () =>
			{
				SavegameManager.CurrentSavegame.SavedCharacterEditorPresets.RemoveAt(index);
				UpdatePresets();
			};

			bool isSelected = IsPresetCurrentlySelected(index);
			// Toggle mode is enabled only for the preset that matches the current look, so only
			// that button appears pressed.
			presetControl.Button.ToggleMode = isSelected;
			presetControl.Button.ButtonPressed = isSelected;

			presetControl.Button.Text = string.Format(Localization.PresetText, (i + 1));

			PresetParent.AddChild(presetControl);
			_presetControls.Add(presetControl);
		}
	}

	/// <summary>
	/// Entries 0 to 4 are parsed with int.Parse as color indices. The equipped list is cleared and
	/// the default config is applied for slot types 0 through 9, then each saved id from entry 5 on
	/// is applied, so any slot the preset does not name ends at its default.
	/// </summary>
	private void ApplyPreset(int index)
	{
		List<string> preset = SavegameManager.CurrentSavegame.SavedCharacterEditorPresets[index];

		SavegameManager.CurrentSavegame.PlayerColorIndex = int.Parse(preset[0]);
		SavegameManager.CurrentSavegame.NoseColorIndex = int.Parse(preset[1]);
		SavegameManager.CurrentSavegame.ShirtColorIndex = int.Parse(preset[2]);
		SavegameManager.CurrentSavegame.PantsColorIndex = int.Parse(preset[3]);
		SavegameManager.CurrentSavegame.ShoeColorIndex = int.Parse(preset[4]);
		
		SavegameManager.CurrentSavegame.EquippedCosmeticConfigs.Clear();
		for (int i = 0; i <= 9; i++) 
		{
			Player.LocalPlayer.PlayerCosmeticsComponent.ApplyCosmeticConfig(Player.LocalPlayer.PlayerCosmeticsComponent.GetDefaultCosmeticConfig((CosmeticSlotType)i));
		}
		
		for (int i = 5; i < preset.Count; i++) 
		{
			Player.LocalPlayer.PlayerCosmeticsComponent.ApplyCosmeticConfig(PersistentIds.GetPersistentId<CosmeticConfig>(preset[i]));
		} 
		
		
		// After the cosmetics change, the unlock check, the network color push, the local color
		// refresh and the grid refreshes run in that order.
		Player.LocalPlayer.PlayerCosmeticsComponent.CheckCosmeticsForUnlocked(CosmeticSlotType.None);

		Player.LocalPlayer.PlayerCosmeticsComponent.ApplyLocalColorsToNetwork();
		Player.LocalPlayer.PlayerCosmeticsComponent.UpdateColors();
		Player.LocalPlayer.SetColor(SavegameManager.CurrentSavegame.PlayerColorIndex, false);

		PlayerColorGrid.UpdateUI();
		NoseColorGrid.UpdateUI();
		ShirtColorGrid.UpdateUI();
		PantsColorGrid.UpdateUI();
		ShoeColorGrid.UpdateUI();

		foreach (CosmeticSlotGrid cosmeticSlotGrid in CosmeticSlotGrids)
		{
			cosmeticSlotGrid.UpdateSelected();
		}
		
		UpdatePresets();
	}

	/// <summary>
	/// Colors are compared as strings against the first five entries. Cosmetics are compared by
	/// containment both ways, ignoring ids that contain "_DEFAULT_", so order does not matter:
	/// equipped [A, B_DEFAULT_] matches preset cosmetics [A].
	/// </summary>
	private bool IsPresetCurrentlySelected(int index)
	{
		List<string> preset = SavegameManager.CurrentSavegame.SavedCharacterEditorPresets[index];

		if (SavegameManager.CurrentSavegame.PlayerColorIndex.ToString() != preset[0])
		{
			return false;
		}
		
		if (SavegameManager.CurrentSavegame.NoseColorIndex.ToString() != preset[1])
		{
			return false;
		}
		
		if (SavegameManager.CurrentSavegame.ShirtColorIndex.ToString() != preset[2])
		{
			return false;
		}
		
		if (SavegameManager.CurrentSavegame.PantsColorIndex.ToString() != preset[3])
		{
			return false;
		}
		
		if (SavegameManager.CurrentSavegame.ShoeColorIndex.ToString() != preset[4])
		{
			return false;
		}

		foreach (string savedCosmetic in SavegameManager.CurrentSavegame.EquippedCosmeticConfigs) 
		{
			if (!savedCosmetic.Contains("_DEFAULT_") && !preset.Contains(savedCosmetic)) 
			{
				return false;
			}
		}
		
		for (int i = 5; i < preset.Count; i++) 
		{
			if (!preset[i].Contains("_DEFAULT_") && !SavegameManager.CurrentSavegame.EquippedCosmeticConfigs.Contains(preset[i])) 
			{
				return false;
			}
		}

		return true;
	}
	
	/// <summary>
	/// Snapshots the current colors and equipped ids as a new preset; no duplicate check is made,
	/// so saving the same look twice stores two identical presets.
	/// </summary>
	private void OnAddPresetClicked()
	{
		List<string> preset = new List<string>();
		
		preset.Add(SavegameManager.CurrentSavegame.PlayerColorIndex.ToString());
		preset.Add(SavegameManager.CurrentSavegame.NoseColorIndex.ToString());
		preset.Add(SavegameManager.CurrentSavegame.ShirtColorIndex.ToString());
		preset.Add(SavegameManager.CurrentSavegame.PantsColorIndex.ToString());
		preset.Add(SavegameManager.CurrentSavegame.ShoeColorIndex.ToString());

		preset.AddRange(SavegameManager.CurrentSavegame.EquippedCosmeticConfigs);
		
		SavegameManager.CurrentSavegame.SavedCharacterEditorPresets.Add(preset);

		UpdatePresets();
	}
}
