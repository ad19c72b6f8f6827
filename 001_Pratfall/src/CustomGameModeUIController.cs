/*
 * Binds a settings screen for a custom game mode to CustomGameManager. _Ready wires each carousel
 * or toggle to one CustomGameSettings entry. Picking a control's default clears the entry, and any
 * other pick stores it. Each binding also adds a refresh closure to _onResetToCurrentSetting,
 * which runs on every manager OnSettingsChanged and on Show, so the controls mirror the stored
 * settings. Changing any single setting moves the preset carousel to its last entry, unless a
 * preset is being applied. Editing needs a level whose network component has authority; otherwise
 * the controls are disabled, and Hide writes the settings to file only when editing is allowed.
 */
using System;
using Godot;
using Godot.Collections;

[GlobalClass]
public partial class CustomGameModeUIController : UIViewControllerBase
{
	/// <summary>
	/// Set in _EnterTree to whichever instance entered the tree last; _ExitTree does not clear it.
	/// </summary>
	public static CustomGameModeUIController Instance;

	#region Exports

	[Export] public Control CustomizationControl;
	[Export] public TabBar CustomizationTabBar;
	/// <summary>
	/// Indexed by tab index in UpdateCustomizationTabViews, so it needs at least as many entries as
	/// CustomizationTabBar has tabs.
	/// </summary>
	[Export] public Control[] CustomizationTabBarItems;
	/// <summary>
	/// Enabled or disabled together by UpdateReadonly.
	/// </summary>
	[Export] public UIControlBase[] AllControls;
	/// <summary>
	/// Besides being disabled in read-only mode, these lose focusability so gamepad navigation
	/// skips them.
	/// </summary>
	[Export] public Button[] ButtonsToMakeReadonly;

	/// <summary>
	/// Holds one entry per manager preset plus a final extra entry; that last index stands for a
	/// custom, non-preset selection.
	/// </summary>
	[Export] public CarouselSegmentUIControl SegmentsPresets;

	[ExportGroup("General")]
	[Export] public CarouselSegmentUIControl SegmentsBiomeGeneration;
	[Export] public CarouselSegmentUIControl SegmentsBiomeLength;
	[Export] public ValueInputUIControl ValueInputSeed;
	[Export] public CarouselSegmentUIControl SegmentsHydrantCheckpoints;
	[Export] public ToggleUIControl ToggleDisableDirectRevive;
	[Export] public ToggleUIControl ToggleDisableHydrantRevive;
	[Export] public CarouselSegmentUIControl SegmentsExplosionRadius;
	[Export] public CarouselSegmentUIControl SegmentsExplosionDamage;
	[Export] public ToggleUIControl ToggleLowGravity;

	[ExportGroup("Cave")]
	[Export] public CarouselSegmentUIControl[] MaterialControls;
	[Export] public MaterialConfig[] ValidMaterials;
	[Export] public GridToggleUIControl[] GridToggleControlsHazardsPlants;

	[ExportGroup("Player")]
	[Export] public CarouselSegmentUIControl SegmentsFallDamage;
	[Export] public ToggleUIControl ToggleFallRagdoll;
	[Export] public CarouselSegmentUIControl SegmentsHealthDrain;
	[Export] public ToggleUIControl ToggleDisableRagdollOnHit;
	[Export] public ToggleUIControl ToggleDisableJump;
	[Export] public ToggleUIControl ToggleDisableGlowsticks;
	[Export] public ToggleUIControl ToggleDisablePickaxe;
	[Export] public ToggleUIControl ToggleDisableHighSpeedPickaxe;
	[Export] public CarouselSegmentUIControl SegmentsPickaxeStrength;

	[ExportGroup("Items")]
	[Export] public CarouselSegmentUIControl SegmentsPackageAmount;
	[Export] public CarouselSegmentUIControl SegmentsSnackBoxAmount;
	[Export] public CarouselSegmentUIControl SegmentsReviveAmount;
	[Export] public ToggleUIControl ToggleInfiniteAmmo;
	[Export] public GridToggleUIControl[] GridToggleControlsFood;
	[Export] public GridToggleUIControl[] GridToggleControlsItems;

	[ExportGroup("Enemies")]
	[Export] public CarouselSegmentUIControl SegmentsEnemiesWorm;
	[Export] public CarouselSegmentUIControl SegmentsEnemiesBonkBat;
	[Export] public CarouselSegmentUIControl SegmentsEnemiesBoomBat;
	[Export] public CarouselSegmentUIControl SegmentsEnemiesBiteBat;

	[ExportGroup("Input")]
	[Export] public Control[] ShowGamepadControls;
	[Export] public Control[] ShowKeyboardControls;
	/// <summary>
	/// Indexed by tab index in SetTabActive.
	/// </summary>
	[Export] public Control[] TabDefaultFocusControls;
	private InputSource _lastInputSource;

	/// <summary>
	/// Multicast refresh delegate built up in _Ready, with one closure per bound control; each
	/// closure rereads its setting from the manager and pushes it into the control.
	/// </summary>
	private Action _onResetToCurrentSetting;

	#endregion

	#region Style

	/// <summary>
	/// CustomGameManager.Instance must already exist here, because this method subscribes to it
	/// directly.
	/// </summary>
	public override void _EnterTree()
	{
		base._EnterTree();

		Instance = this;
		
		LocalizationManager.OnLocalChanged += OnOnLocalChanged;

		GameEventBus.OnGameEventReceived += GameEventBusOnOnGameEventReceived;
		CustomGameManager.Instance.OnSingleSettingChanged += OnSingleSettingChanged;
		CustomGameManager.Instance.OnSettingsChanged += OnCustomSettingsChanged;
	}

	public override void _ExitTree()
	{
		base._ExitTree();
		LocalizationManager.OnLocalChanged -= OnOnLocalChanged;

		GameEventBus.OnGameEventReceived -= GameEventBusOnOnGameEventReceived;
		CustomGameManager.Instance.OnSingleSettingChanged -= OnSingleSettingChanged;
		CustomGameManager.Instance.OnSettingsChanged -= OnCustomSettingsChanged;
	}

	/// <summary>
	/// Controls are refreshed from the stored settings before the view appears, so stale values
	/// from the last time it was open are never shown.
	/// </summary>
	public override void Show()
	{
		OnCustomSettingsChanged();
		UpdateReadonly();

		InputManager.Instance.RequestShowCursor(this);
		PlayerHudController.Instance.SetVisible(false);
		base.Show();
	}

	/// <summary>
	/// Saves to "custom_game_mode" only on a peer that may edit, so read-only viewers never
	/// overwrite the file.
	/// </summary>
	public override void Hide()
	{
		InputManager.Instance.ReleaseShowCursor(this);
		PlayerHudController.Instance.SetVisible(true);

		if (!IsReadonly())
		{
			CustomGameManager.Instance.WriteToFile("custom_game_mode");
		}

		base.Hide();
	}

	#endregion

	#region Events
	
	/// <summary>
	/// True only while the preset handler pushes settings into the manager. While it is set,
	/// OnSingleSettingChanged does not flip the carousel to the custom entry, and the preset
	/// refresh closure does not overwrite the carousel.
	/// </summary>
	private bool _isApplyingPreset = false;
	
	/// <summary>
	/// Any individual edit made while the view is visible marks the selection as custom. For
	/// example, with three presets the carousel has four values, so index 3 is selected and stored
	/// as SelectedPreset.
	/// </summary>
	private void OnSingleSettingChanged()
	{
		if (!this.IsValid()) return;
		if (!IsVisible()) return;

		if (!SegmentsPresets.IsValid()) return;
		if (_isApplyingPreset) return;
		
		SegmentsPresets.SetCurrentValue(SegmentsPresets.Values.Count - 1);
		CustomGameManager.Instance.SetSetting(CustomGameSettings.SelectedPreset, SegmentsPresets.Values.Count - 1, false);
	}

	private void OnCustomSettingsChanged()
	{
		_onResetToCurrentSetting?.Invoke();
	}
	
	private void OnOnLocalChanged(string locale)
	{
		UpdateText();
	}

	#endregion

	#region Setup

	/// <summary>
	/// SetupPresets runs first, so the preset refresh closure is the first one in
	/// _onResetToCurrentSetting and runs before any setting-specific closures.
	/// </summary>
	public override void _Ready()
	{
		base._Ready();

		SetupPresets();

		// Indices 0 to 3 store the same numbers 0 to 3; index 0, all biomes, is the default and
		// clears the setting.
		SetupSegments(SegmentsBiomeGeneration, [
			Localization.CustomModeCaveGenerationAllBiomes,
			Localization.CustomModeCaveGenerationDirtBiome,
			Localization.CustomModeCaveGenerationIceBiome,
			Localization.CustomModeCaveGenerationLavaBiome,
		], [0, 1, 2, 3], 0, CustomGameSettings.SingleBiome);
		// Index 2 is the default length and index 5 is infinite, which the two handlers below keep
		// apart from all biomes.
		SetupSegments(SegmentsBiomeLength, [
			Localization.CustomModeBiomeLengthVeryShort,
			Localization.CustomModeBiomeLengthShort,
			Localization.CustomModeBiomeLengthDefault,
			Localization.CustomModeBiomeLengthLong,
			Localization.CustomModeBiomeLengthVeryLong,
			Localization.CustomModeBiomeLengthInfinite,
		], [0, 1, 2, 3, 4, 5], 2, CustomGameSettings.BiomeLength);

		// An infinite biome length is not allowed together with all biomes.
		SegmentsBiomeGeneration.OnValueChanged += (i) =>
		{
			if (i == 0 && SegmentsBiomeLength.CurrentIndex == 5)
			{
				SegmentsBiomeLength.SetCurrentValue(2); // Default
			}
		};
		SegmentsBiomeLength.OnValueChanged += (i) =>
		{
			if (i == 5 && SegmentsBiomeGeneration.CurrentIndex == 0) // InfiniteCave
			{
				SegmentsBiomeGeneration.SetCurrentValue(1); // Dirt
			}
		};

		// The seed box is the one control not bound through SetupSegments or SetupToggle, so it
		// edits the manager directly.
		ValueInputSeed.OnTextChanged += (text) =>
		{
			if (IsReadonly()) return;

			// Emptying the box clears both seed settings and the stored text, so the run goes back
			// to a non-fixed seed.
			if (text.IsNullOrEmpty())
			{
				CustomGameManager.Instance.ClearSetting(CustomGameSettings.UseFixedSeed);
				CustomGameManager.Instance.ClearSetting(CustomGameSettings.FixedSeed);
				CustomGameManager.Instance.FixedSeedString = "";
				return;
			}

			// The typed text is hashed to a uint and cast to int, so large hashes become negative
			// seed values. The raw text is kept in FixedSeedString so the box can show it again
			// later.
			int seedValue = (int)text.Hash();
			CustomGameManager.Instance.FixedSeedString = text;
			CustomGameManager.Instance.SetSetting(CustomGameSettings.UseFixedSeed, 1);
			CustomGameManager.Instance.SetSetting(CustomGameSettings.FixedSeed, seedValue);
		};

		// Restores the box from FixedSeedString; a missing manager or a null string shows an empty
		// box.
		_onResetToCurrentSetting += () =>
		{
			if (CustomGameManager.Instance.IsValid() && CustomGameManager.Instance.FixedSeedString != null)
			{
				ValueInputSeed.LineEdit.Text = CustomGameManager.Instance.FixedSeedString;
			}
			else
			{
				ValueInputSeed.LineEdit.Text = "";
			}
		};

		// Index 0 is off, 1 to 5 are retry counts, and 6 is infinite; the stored value equals the
		// index.
		SetupSegments(SegmentsHydrantCheckpoints, [
			Localization.CustomModeHydrantRetriesOff,
			"1",
			"2",
			"3",
			"4",
			"5",
			Localization.CustomModeHydrantRetriesInfinite
		], [0, 1, 2, 3, 4, 5, 6], 0, CustomGameSettings.CheckpointAtHydrant);
		SetupToggle(ToggleDisableDirectRevive, false, CustomGameSettings.DisableDirectRevive);
		SetupToggle(ToggleDisableHydrantRevive, false, CustomGameSettings.DisableHydrantRevive);
		// Labels are multipliers but stored values are percentages; for example, "1.5" stores 150,
		// and the default index 1 (100) clears the setting.
		SetupSegments(SegmentsExplosionRadius, ["0.5", "1", "1.5", "2"], [50, 100, 150, 200], 1,
			CustomGameSettings.ExplosionRadius);
		// The default is index 4, which stores 100 percent.
		SetupSegments(SegmentsExplosionDamage, ["0", "25%", "50%", "75%", "100%", "200%"], [0, 25, 50, 75, 100, 200], 4,
			CustomGameSettings.ExplosionDamage);
		SetupToggle(ToggleLowGravity, false, CustomGameSettings.LowGravity);

		SetupMaterials();
		
		SetupDefaultSegments(SegmentsFallDamage, CustomGameSettings.FallDamage);
		SetupToggle(ToggleFallRagdoll, true, CustomGameSettings.FallRagdoll);
		SetupSegments(SegmentsHealthDrain, [
			Localization.CustomModeOff,
			Localization.CustomModeLow,
			Localization.CustomModeHigh,
		], [0, 1, 2], 0, CustomGameSettings.HealthDrain);
		SetupToggle(ToggleDisableRagdollOnHit, false, CustomGameSettings.DisableRagdollWhenHitByItems);
		SetupToggle(ToggleDisableJump, false, CustomGameSettings.DisableJump);
		SetupToggle(ToggleDisableGlowsticks, false, CustomGameSettings.DisableGlowsticks);
		SetupToggle(ToggleDisablePickaxe, false, CustomGameSettings.DisablePickaxe);
		SetupToggle(ToggleDisableHighSpeedPickaxe, false, CustomGameSettings.HighSpeedPickaxe);
		// The default is index 0 (100 percent), so only stronger digging gets stored.
		SetupSegments(SegmentsPickaxeStrength, ["100%", "150%", "200%", "250%", "300%"], [100, 150, 200, 250, 300], 0,
			CustomGameSettings.DiggingStrength);

		SetupDefaultSegments(SegmentsPackageAmount, CustomGameSettings.PackageSpawnRate);
		SetupDefaultSegments(SegmentsSnackBoxAmount, CustomGameSettings.SnackBoxSpawnRate);
		SetupDefaultSegments(SegmentsReviveAmount, CustomGameSettings.ReviveSpawnRate);
		SetupToggle(ToggleInfiniteAmmo, false, CustomGameSettings.InfiniteAmmo);

		SetupDefaultSegments(SegmentsEnemiesWorm, CustomGameSettings.WormSpawnFrequency);
		SetupDefaultSegments(SegmentsEnemiesBonkBat, CustomGameSettings.BatKickSpawnFrequency);
		SetupDefaultSegments(SegmentsEnemiesBoomBat, CustomGameSettings.BatBombSpawnFrequency);
		SetupDefaultSegments(SegmentsEnemiesBiteBat, CustomGameSettings.BatEatSpawnFrequency);

		// Grid toggles get only refresh closures here; this class does not subscribe to their
		// value changes.
		foreach (var uiControl in GridToggleControlsHazardsPlants)
		{
			_onResetToCurrentSetting += () => uiControl.ResetToCurrentSetting();
		}

		foreach (var uiControl in GridToggleControlsFood)
		{
			_onResetToCurrentSetting += () => uiControl.ResetToCurrentSetting();
		}

		foreach (var uiControl in GridToggleControlsItems)
		{
			_onResetToCurrentSetting += () => uiControl.ResetToCurrentSetting();
		}

		UpdateText();
		UpdateCustomizationTabViews();
		UpdateReadonly();
	}

	#endregion

	#region Logic

	/// <summary>
	/// With no level manager, everything is read-only; with one, only the peer whose network
	/// component has authority may edit.
	/// </summary>
	private bool IsReadonly()
	{
		return !LevelManager.Instance.IsValid() || !LevelManager.Instance.NetworkComponent.HasAuthority();
	}

	/// <summary>
	/// Runs from _Ready and Show only, so a change of authority while the view stays open is not
	/// reflected until the next Show.
	/// </summary>
	private void UpdateReadonly()
	{
		var isReadonly = IsReadonly();

		foreach (var controlBase in AllControls)
		{
			controlBase.SetEnabled(!isReadonly);
		}

		foreach (var controlBase in MaterialControls)
		{
			controlBase.SetEnabled(!isReadonly);
		}

		foreach (var controlBase in GridToggleControlsHazardsPlants)
		{
			controlBase.SetEnabled(!isReadonly);
		}

		foreach (var controlBase in GridToggleControlsFood)
		{
			controlBase.SetEnabled(!isReadonly);
		}

		foreach (var controlBase in GridToggleControlsItems)
		{
			controlBase.SetEnabled(!isReadonly);
		}

		foreach (var button in ButtonsToMakeReadonly)
		{
			button.Disabled = isReadonly;
			button.FocusMode = isReadonly ? Control.FocusModeEnum.None : Control.FocusModeEnum.All;
		}
	}

	/// <summary>
	/// Runs at ready and on every locale change to reapply translated titles. Material titles come
	/// from ValidMaterials by the same index as MaterialControls.
	/// </summary>
	protected void UpdateText()
	{
		SegmentsPresets.Title.Text = Localization.GameModePreset;
		
		SegmentsBiomeGeneration.Title.Text = Localization.CustomModeCaveGeneration;
		SegmentsBiomeLength.Title.Text = Localization.CustomModeBiomeLength;
		ValueInputSeed.Title.Text = Localization.CustomModeFixedSeed;
		ValueInputSeed.LineEdit.PlaceholderText = Localization.CustomModeSeed;
		SegmentsHydrantCheckpoints.Title.Text = Localization.CustomModeHydrantRetries;
		ToggleDisableDirectRevive.Title.Text = Localization.CustomModeDisableDirectRevive;
		ToggleDisableHydrantRevive.Title.Text = Localization.CustomModeDisableHydrantRevive;
		SegmentsExplosionRadius.Title.Text = Localization.CustomModeExplosionRadius;
		SegmentsExplosionDamage.Title.Text = Localization.CustomModeExplosionDamage;
		ToggleLowGravity.Title.Text = Localization.CustomModeLowGravity;

		for (var index = 0; index < MaterialControls.Length; index++)
		{
			var materialControl = MaterialControls[index];
			var materialConfig = ValidMaterials[index];
			materialControl.Title.Text = materialConfig.Name.GetLocalizedValue().AsString();
		}

		foreach (var uiControl in GridToggleControlsHazardsPlants)
		{
			uiControl.UpdateText();
		}

		SegmentsFallDamage.Title.Text = Localization.CustomModeFallDamage;
		ToggleFallRagdoll.Title.Text = Localization.CustomModeFallRagdoll;
		SegmentsHealthDrain.Title.Text = Localization.CustomModeHealthDrain;
		ToggleDisableRagdollOnHit.Title.Text = Localization.CustomModeDisableRagdollWhenHitByItems;
		ToggleDisableJump.Title.Text = Localization.CustomModeDisableJump;
		ToggleDisableGlowsticks.Title.Text = Localization.CustomModeDisableGlowsticks;
		ToggleDisablePickaxe.Title.Text = Localization.CustomModeDisablePickaxe;
		ToggleDisableHighSpeedPickaxe.Title.Text = Localization.CustomModeHighSpeedPickaxe;
		SegmentsPickaxeStrength.Title.Text = Localization.CustomModePickaxeStrength;

		SegmentsPackageAmount.Title.Text = Localization.CustomModePackageAmount;
		SegmentsSnackBoxAmount.Title.Text = Localization.CustomModeSnackBoxAmount;
		SegmentsReviveAmount.Title.Text = Localization.CustomModeReviveIdolAmount;
		ToggleInfiniteAmmo.Title.Text = Localization.CustomModeInfiniteAmmo;

		foreach (var uiControl in GridToggleControlsFood)
		{
			uiControl.UpdateText();
		}

		foreach (var uiControl in GridToggleControlsItems)
		{
			uiControl.UpdateText();
		}
		
		SegmentsEnemiesWorm.Title.Text = Localization.CustomModeWorm;
		SegmentsEnemiesBonkBat.Title.Text = Localization.CustomModeBonkBat;
		SegmentsEnemiesBoomBat.Title.Text = Localization.CustomModeBoomBat;
		SegmentsEnemiesBiteBat.Title.Text = Localization.CustomModeBiteBat;
	}

	/// <summary>
	/// Every control is forwarded the frame delta by hand, because these controls do their input
	/// handling in their own OnUIUpdate.
	/// </summary>
	public override void OnUIUpdate(double delta)
	{
		base.OnUIUpdate(delta);

		// Update all custom UI controls for input handling
		SegmentsPresets.OnUIUpdate(delta);
		SegmentsBiomeGeneration.OnUIUpdate(delta);
		SegmentsBiomeLength.OnUIUpdate(delta);
		ValueInputSeed.OnUIUpdate(delta);
		SegmentsHydrantCheckpoints.OnUIUpdate(delta);
		ToggleDisableDirectRevive.OnUIUpdate(delta);
		ToggleDisableHydrantRevive.OnUIUpdate(delta);
		SegmentsExplosionRadius.OnUIUpdate(delta);
		SegmentsExplosionDamage.OnUIUpdate(delta);
		ToggleLowGravity.OnUIUpdate(delta);

		for (var index = 0; index < MaterialControls.Length; index++)
		{
			MaterialControls[index].OnUIUpdate(delta);
		}

		foreach (var uiControl in GridToggleControlsHazardsPlants)
		{
			uiControl.OnUIUpdate(delta);
		}

		SegmentsFallDamage.OnUIUpdate(delta);
		ToggleFallRagdoll.OnUIUpdate(delta);
		SegmentsHealthDrain.OnUIUpdate(delta);
		ToggleDisableRagdollOnHit.OnUIUpdate(delta);
		ToggleDisableJump.OnUIUpdate(delta);
		ToggleDisableGlowsticks.OnUIUpdate(delta);
		ToggleDisablePickaxe.OnUIUpdate(delta);
		ToggleDisableHighSpeedPickaxe.OnUIUpdate(delta);
		SegmentsPickaxeStrength.OnUIUpdate(delta);

		SegmentsPackageAmount.OnUIUpdate(delta);
		SegmentsSnackBoxAmount.OnUIUpdate(delta);
		SegmentsReviveAmount.OnUIUpdate(delta);
		ToggleInfiniteAmmo.OnUIUpdate(delta);

		foreach (var uiControl in GridToggleControlsFood)
		{
			uiControl.OnUIUpdate(delta);
		}

		foreach (var uiControl in GridToggleControlsItems)
		{
			uiControl.OnUIUpdate(delta);
		}

		SegmentsEnemiesWorm.OnUIUpdate(delta);
		SegmentsEnemiesBonkBat.OnUIUpdate(delta);
		SegmentsEnemiesBoomBat.OnUIUpdate(delta);
		SegmentsEnemiesBiteBat.OnUIUpdate(delta);

		// Input
		UpdateInputChange();
		// The reset action acts on the focused control tracked by OnGuiFocusChanged; nothing
		// happens when focus is outside a UIControlBase.
		if (Input.IsActionJustPressed(InputActions.UiResetOption) && _currentControl.IsValid())
		{
			_currentControl.ApplyDefaultValue();
			UISoundManager.Instance.Play(UISoundType.Click);
		}
	}

	/// <summary>
	/// Maps carousel index to stored integer through values. The starting index is found by looking
	/// up the stored value, with values[defaultIndex] as the fallback. For example, an explosion
	/// damage of 50 maps to index 2. A stored value missing from values gives IndexOf -1.
	/// </summary>
	private void SetupSegments(CarouselSegmentUIControl segmentControl, Array<string> segments,
		Array<int> values, int defaultIndex, CustomGameSettings setting)
	{
		segmentControl.SetValues(segments);
		segmentControl.SetCurrentValue(values.IndexOf(CustomGameManager.GetGameSettingsIntRaw(setting, values[defaultIndex])));
		segmentControl.SetDefaultValue(defaultIndex);

		segmentControl.OnValueChanged += (value) =>
		{
			if (!IsReadonly())
			{
				// Storing only differences from the default keeps the settings sparse; reads fall
				// back to values[defaultIndex] through the fallback argument.
				if (value == defaultIndex)
				{
					CustomGameManager.Instance.ClearSetting(setting);
				}
				else
				{
					CustomGameManager.Instance.SetSetting(setting, values[value]);
				}
			}
		};

		// Repeats the initial lookup so a settings change made elsewhere, such as applying a
		// preset, shows up in this carousel.
		_onResetToCurrentSetting += () =>
		{
			if (segmentControl.IsValid())
			{
				segmentControl.SetCurrentValue(
					values.IndexOf(CustomGameManager.GetGameSettingsIntRaw(setting, values[defaultIndex])));
			}
		};
	}

	/// <summary>
	/// Four-level scale where stored values equal indices 0 to 3 and index 2 is the default.
	/// </summary>
	private void SetupDefaultSegments(CarouselSegmentUIControl segmentControl, CustomGameSettings setting)
	{
		SetupSegments(segmentControl, [
			Localization.CustomModeOff,
			Localization.CustomModeLow,
			Localization.CustomModeDefault,
			Localization.CustomModeHigh
		], [0, 1, 2, 3], 2, setting);
	}

	/// <summary>
	/// Index 0 is off and 1 is on, and the stored value is the index itself. For example, a true
	/// default makes 1 the cleared state, so only 0 gets stored.
	/// </summary>
	private void SetupToggle(ToggleUIControl toggleControl, bool defaultValue, CustomGameSettings setting)
	{
		toggleControl.SetValues([Localization.OffText, Localization.OnText]);
		toggleControl.SetCurrentValue(CustomGameManager.GetGameSettingsIntRaw(setting, defaultValue ? 1 : 0));
		toggleControl.SetDefaultValue(defaultValue ? 1 : 0);

		toggleControl.OnValueChanged += (value) =>
		{
			if (!IsReadonly())
			{
				if (value == (defaultValue ? 1 : 0))
				{
					CustomGameManager.Instance.ClearSetting(setting);
				}
				else
				{
					CustomGameManager.Instance.SetSetting(setting, value);
				}
			}
		};

		_onResetToCurrentSetting += () =>
		{
			if (toggleControl.IsValid())
			{
				toggleControl.SetCurrentValue(
					CustomGameManager.GetGameSettingsIntRaw(setting, defaultValue ? 1 : 0));
			}
		};
	}

	/// <summary>
	/// Unlike SetupSegments, the stored SelectedPreset is used directly as the carousel index, with
	/// no value table, and 0 is the fallback.
	/// </summary>
	private void SetupPresets()
	{
		var presetNames = new Array<string>();
		foreach (var preset in CustomGameManager.Instance.Presets)
		{
			presetNames.Add(preset.Name.GetLocalizedValue().AsString());
		}
		presetNames.Add(Localization.CustomPresetCustom);
		
		SegmentsPresets.SetValues(presetNames);
		SegmentsPresets.SetCurrentValue(CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.SelectedPreset, 0));
		SegmentsPresets.SetDefaultValue(0);

		SegmentsPresets.OnValueChanged += (value) =>
		{
			if (IsReadonly()) return;
			
			// A real preset is applied, then its index is recorded; the flag surrounds both steps
			// so the settings changed by ApplyPreset don't bounce the carousel to the custom
			// entry. For example, with two presets, index 1 applies Presets[1], and index 2 only
			// records that the selection is custom.
			if (value != presetNames.Count - 1)
			{
				_isApplyingPreset = true;
				CustomGameManager.Instance.ApplyPreset(CustomGameManager.Instance.Presets[value]);
				CustomGameManager.Instance.SetSetting(CustomGameSettings.SelectedPreset, value, false);
				_isApplyingPreset = false;
			}
			else
			{
				_isApplyingPreset = true;
				CustomGameManager.Instance.SetSetting(CustomGameSettings.SelectedPreset, value, false);
				_isApplyingPreset = false;
			}
		};

		_onResetToCurrentSetting += () =>
		{
			if (SegmentsPresets.IsValid() && !_isApplyingPreset)
			{
				SegmentsPresets.SetCurrentValue(
					CustomGameManager.GetGameSettingsIntRaw(CustomGameSettings.SelectedPreset, 0), false);
			}
		};
	}

	/// <summary>
	/// Builds parallel name, id and icon lists from ValidMaterials. Every carousel lists all
	/// materials, and carousel i defaults to its own material. For example, with ids [3, 7, 9],
	/// carousel 1 starts on id 7 (index 1); if its setting stores 9, it starts on index 2 and shows
	/// icon 2.
	/// </summary>
	private void SetupMaterials()
	{
		var materialNames = new Array<string>();
		var materialIds = new Array<int>();
		var materialIcons = new Array<Texture2D>();
		foreach (var material in ValidMaterials)
		{
			materialNames.Add(material.Name.GetLocalizedValue().AsString());
			materialIds.Add((int)material.MaterialId);
			materialIcons.Add(material.Icon);
		}

		// Setup carousels for each material
		for (var index = 0; index < MaterialControls.Length; index++)
		{
			var control = MaterialControls[index];
			var setting = CustomGameManager.GetGameSettingsForMaterial((byte)materialIds[index]);
			control.IconTitle.Visible = true;
			control.IconTitle.Texture = materialIcons[index];
			control.IconValue.Visible = true;
			control.SetValues(materialNames);
			control.SetCurrentValue(
				materialIds.IndexOf(CustomGameManager.GetGameSettingsIntRaw(setting, materialIds[index])));
			control.IconValue.Texture = materialIcons[control.CurrentIndex];
			control.SetDefaultValue(index);

			// The for-loop variable index is a single variable shared by every iteration, so
			// closures would all see its final value; these per-iteration copies keep each handler
			// tied to its own material.
			var materialId = materialIds[index];
			var defaultIndex = index;
			control.OnValueChanged += (value) =>
			{
				if (!IsReadonly())
				{
					if (value == defaultIndex)
					{
						CustomGameManager.Instance.ClearSetting(setting);
					}
					else
					{
						CustomGameManager.Instance.SetSetting(setting, materialIds[value]);
					}
				}

				// The icon follows the selection even in read-only mode, where nothing is stored.
				control.IconValue.Texture = materialIcons[value];
			};

			_onResetToCurrentSetting += () =>
			{
				if (control.IsValid())
				{
					control.SetCurrentValue(
						materialIds.IndexOf(CustomGameManager.GetGameSettingsIntRaw(setting, materialId)));
				}
			};
		}
	}

	#endregion

	#region Actions

	/// <summary>
	/// Refreshes which panel is visible; on gamepad, it also moves focus into the new tab so
	/// navigation has a starting point.
	/// </summary>
	private void SetTabActive(int index)
	{
		UpdateCustomizationTabViews();

		if (InputManager.LastInputType == InputType.Gamepad)
		{
			TabDefaultFocusControls[index].GrabFocus();
		}
	}
	
	private UIControlBase _currentControl;

	/// <summary>
	/// Remembers the focused control for the reset action; focus on any other node clears it.
	/// </summary>
	public override void OnGuiFocusChanged(Control node)
	{
		base.OnGuiFocusChanged(node);

		if (node is UIControlBase uiControlBase)
		{
			_currentControl = uiControlBase;
		}
		else
		{
			_currentControl = null;
		}
	}

	/// <summary>
	/// A restart closes the view through Hide, which also saves the settings when this peer may
	/// edit.
	/// </summary>
	private void GameEventBusOnOnGameEventReceived(GameplayTag tag, IGameEvent eventData)
	{
		if (Equals(tag, GameplayTags.Game_Restart))
		{
			if (IsVisible())
			{
				OnCloseButtonClicked();
			}
		}
	}

	private void OnCloseButtonClicked()
	{
		Hide();
	}

	/// <summary>
	/// Swaps gamepad and keyboard hint sets when the source changes; a source that is neither
	/// gamepad nor keyboard/mouse leaves visibility as it was.
	/// </summary>
	public void UpdateInputChange()
	{
		InputSource inputSource = InputManager.LastInputSource;
		if (inputSource == _lastInputSource)
		{
			return;
		}
		
		if (InputManager.IsInputSourceGamepad(inputSource))
		{
			foreach (var control in ShowKeyboardControls)
			{
				control.Visible = false;
			}

			foreach (var control in ShowGamepadControls)
			{
				control.Visible = true;
			}
		}

		if (InputManager.IsInputSourceKeyboardOrMouse(inputSource))
		{
			foreach (var control in ShowKeyboardControls)
			{
				control.Visible = true;
			}

			foreach (var control in ShowGamepadControls)
			{
				control.Visible = false;
			}
		}
	}

	/// <summary>
	/// Events are ignored unless the view is visible and the cursor is shown.
	/// </summary>
	public override void _Input(InputEvent inputEvent)
	{
		base._Input(inputEvent);
		if (!IsVisible() || !InputManager.IsCursorVisible) return;

		// The event only triggers the check; HandleTabBar then tests Input.IsActionJustPressed to
		// pick a direction.
		if (inputEvent.IsActionPressed(InputActions.UiTabNext) || inputEvent.IsActionPressed(InputActions.UiTabPrev))
		{
			HandleTabBar(CustomizationTabBar);
		}

		if (inputEvent.IsActionReleased(InputActions.UiCancel))
		{
			// The input is marked handled during this event, so the same cancel release does not
			// also reach whatever is behind this view; closing waits one frame.
			GetViewport().SetInputAsHandled();
			WaitFrameJob.Create((_) =>
			{
				if (this.IsValid())
				{
					OnCloseButtonClicked();
				}
			});
		}
	}


	/// <summary>
	/// Steps the current tab with wrap-around. With four tabs, next from 3 gives 0, and previous
	/// from 0 gives (0 - 1 + 4) % 4 = 3. TabCount is added because C# % keeps the sign of a
	/// negative dividend.
	/// </summary>
	public void HandleTabBar(TabBar tabBar)
	{
		if (Input.IsActionJustPressed(InputActions.UiTabNext))
		{
			var tab = tabBar.CurrentTab;
			tab = (tab + 1) % tabBar.TabCount; // Wrap around if on last
			tabBar.SetCurrentTab(tab);
		}

		if (Input.IsActionJustPressed(InputActions.UiTabPrev))
		{
			var tab = tabBar.CurrentTab;
			tab = (tab - 1 + tabBar.TabCount) % tabBar.TabCount; // Wrap around if on first
			tabBar.SetCurrentTab(tab);
		}
	}

	/// <summary>
	/// Shows only the panel whose index matches the current tab and hides all others.
	/// </summary>
	private void UpdateCustomizationTabViews()
	{
		var currentTab = CustomizationTabBar.GetCurrentTab();
		for (int i = 0; i < CustomizationTabBar.TabCount; i++)
		{
			CustomizationTabBarItems[i].SetVisible(i == currentTab);
		}
	}

	/// <summary>
	/// This helper and the five below set every grid toggle in one group to 0 (off) or 1 (on).
	/// </summary>
	private void DisableAllHazardsAndPlants()
	{
		foreach (var control in GridToggleControlsHazardsPlants)
		{
			control.SetCurrentValue(0);
		}
	}

	private void EnableAllHazardsAndPlants()
	{
		foreach (var control in GridToggleControlsHazardsPlants)
		{
			control.SetCurrentValue(1);
		}
	}

	private void DisableAllFood()
	{
		foreach (var control in GridToggleControlsFood)
		{
			control.SetCurrentValue(0);
		}
	}

	private void EnableAllFood()
	{
		foreach (var control in GridToggleControlsFood)
		{
			control.SetCurrentValue(1);
		}
	}

	private void DisableAllItems()
	{
		foreach (var control in GridToggleControlsItems)
		{
			control.SetCurrentValue(0);
		}
	}

	private void EnableAllItems()
	{
		foreach (var control in GridToggleControlsItems)
		{
			control.SetCurrentValue(1);
		}
	}

	/// <summary>
	/// Selects the game mode before asking the game controller to load the gameplay level over the
	/// network.
	/// </summary>
	private void OnStartGameButtonClicked()
	{
		GameModeManager.Instance.SetMode(2);
		GameController.Instance.LoadGameplayLevelInNetwork();
	}

	#endregion
}
