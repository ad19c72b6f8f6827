/*
 * Runs a difficulty-selection panel. On each hidden-to-visible transition it sets every difficulty
 * button's enabled state and icon from all players' progress, and uses the local player's progress
 * to tell Unlocked from Done. Clicking a button stores the chosen level, and UpdateUI redraws the
 * name, description, rewards and icon from CustomGameManager's DifficultyModes. Show and Hide pair
 * the cursor request with hiding the HUD. Starting a game applies the mode and difficulty, hides
 * the panel and then loads the level over the network.
 */
using Godot;

[GlobalClass]
public partial class GameStartProgressionUIController : UIViewControllerBase
{
	/// <summary>
	/// Assigned in _EnterTree, so it refers to the last instance that entered the tree.
	/// </summary>
	public static GameStartProgressionUIController Instance;

	[Export] public Button[] StartGameButtons;
	[Export] public Control ConsecutiveLabel;
	[Export] public Label NameLabel;
	[Export] public RichTextLabel DescriptionLabel;
	[Export] public Texture2D AvailableIcon;
	[Export] public Texture2D LockedIcon;
	[Export] public Texture2D UnlockedIcon;
	[Export] public Texture2D DoneIcon;
	[Export] public TextureRect[] RewardIcons;
	[Export] public TextureRect Icon;
	[Export] public Container RewardsContainer;
	[Export] public string RescueDescriptionDotText = "•";

	/// <summary>
	/// Used as an index into both StartGameButtons and DifficultyModes.
	/// </summary>
	private DifficultyLevel _selectedDifficulty = DifficultyLevel.Normal;

	public override void _EnterTree()
	{
		base._EnterTree();
		Instance = this;
	}

	public override void _Ready()
	{
		base._Ready();

		// Initialize with highest unlocked difficulty
		for (var i = 0; i < 9; i++)
		{
			// Levels 0 to 8 are checked in ascending order and each unlocked one overwrites the
			// selection, so the highest wins. For example, if levels 0 to 4 are unlocked, the
			// selection ends at 4. If none are unlocked, Normal stays.
			var level = (DifficultyLevel)i;
			if (IsDifficultyUnlocked(level))
			{
				_selectedDifficulty = level;
			}
		}

		// Setup button pressed events
		for (var i = 0; i < StartGameButtons.Length; i++)
		{
			// C# shares one for-loop variable across iterations, so capturing i directly would
			// give every handler StartGameButtons.Length.
			var index = i;
			StartGameButtons[i].Pressed += () => OnSelectDifficultyClicked(index);
		}
	}

	private bool IsDifficultyUnlocked(DifficultyLevel level, bool onlyLocalPlayer = false)
	{
		// Local-only checks require a valid local player. Otherwise any single valid player
		// suffices, and an empty player list yields false.
		if (onlyLocalPlayer)
		{
			return Player.LocalPlayer.IsValid() &&
			       Player.LocalPlayer.PlayerProgressionComponent.IsDifficultyUnlocked(level);
		}

		foreach (var player in PlayerManager.Instance.GetAllPlayer())
		{
			if (player.IsValid() && player.PlayerProgressionComponent.IsDifficultyUnlocked(level))
			{
				return true;
			}
		}

		return false;
	}

	public override void _Input(InputEvent inputEvent)
	{
		base._Input(inputEvent);
		// Cancel is only acted on while the panel is shown and the cursor is visible.
		if (!IsVisible() || InputManager.IsCursorVisible == false) return;

		if (inputEvent.IsActionReleased(InputActions.UiCancel))
		{
			// The release of cancel is marked handled during this event; the close is put off one
			// frame.
			GetViewport().SetInputAsHandled();
			WaitFrameJob.Create((_) =>
				{
					if (this.IsValid())
					{
						OnCloseButtonClicked();
					}
				}
			);
		}
	}

	private void UpdateUI()
	{
		if (!CustomGameManager.Instance.IsValid()) return;

		// Update description
		var difficultyMode = CustomGameManager.Instance.DifficultyModes[(int)_selectedDifficulty];
		NameLabel.Text = difficultyMode.Name.GetLocalizedValue();
		DescriptionLabel.Text = difficultyMode.Description.GetLocalizedValue().ToString()
			.Replace("{dot}", RescueDescriptionDotText);
		ConsecutiveLabel.Visible = difficultyMode.IsConsecutive;

		// Update button selection states
		for (var i = 0; i < StartGameButtons.Length; i++)
		{
			SetButtonSelected(StartGameButtons[i], i == (int)_selectedDifficulty);
		}

		// Update rewards
		RewardsContainer.Visible = difficultyMode.Rewards.IsNotNullAndEmpty();
		for (var i = 0; i < RewardIcons.Length; i++)
		{
			if (difficultyMode.Rewards.IsNotNullAndEmpty() && difficultyMode.Rewards.Length > i)
			{
				// Rewards are drawn white only once the local player has unlocked the level after
				// the selected one; otherwise they are tinted black.
				RewardIcons[i].SelfModulate = IsDifficultyUnlocked(_selectedDifficulty + 1, true)
					? Colors.White
					: Colors.Black;
				RewardIcons[i].Texture = difficultyMode.Rewards[i].Icon;
			}
			else
			{
				// Unused slots are cleared so icons from a previously selected level do not
				// linger.
				RewardIcons[i].Texture = null;
			}
		}

		Icon.Texture = difficultyMode.Icon;
	}

	private void SetButtonSelected(Button button, bool selected)
	{
		// Only the selected button becomes a toggle held pressed; all others have both flags
		// cleared.
		button.ToggleMode = selected;
		button.ButtonPressed = selected;
	}

	private void SetButtonState(Button button, DifficultyButtonState state, bool setIcon)
	{
		if (state == DifficultyButtonState.Available)
		{
			button.Disabled = false;
			button.FocusMode = Control.FocusModeEnum.All;
			if (setIcon) button.Icon = AvailableIcon;
		}
		else if (state == DifficultyButtonState.Locked)
		{
			button.Disabled = true;
			// Removing focus lets keyboard and gamepad navigation skip locked levels.
			button.FocusMode = Control.FocusModeEnum.None;
			if (setIcon) button.Icon = LockedIcon;
		}
		else if (state == DifficultyButtonState.Unlocked)
		{
			button.Disabled = false;
			button.FocusMode = Control.FocusModeEnum.All;
			if (setIcon) button.Icon = UnlockedIcon;
		}
		else if (state == DifficultyButtonState.Done)
		{
			button.Disabled = false;
			button.FocusMode = Control.FocusModeEnum.All;
			if (setIcon) button.Icon = DoneIcon;
		}
	}

	public override void Show()
	{
		// Refresh difficulty states when showing
		if (!IsVisible())
		{
			// Work runs only when becoming visible, so repeated Show calls do not stack cursor
			// requests.
			InputManager.Instance.RequestShowCursor(this);
			PlayerHudController.Instance.SetVisible(false);

			// Update button states
			for (var i = 0; i < StartGameButtons.Length; i++)
			{
				var level = (DifficultyLevel)i;
				var button = StartGameButtons[i];
				var unlocked = IsDifficultyUnlocked(level);

				// Easy and Peaceful are always selectable whatever anyone's progress is. They
				// keep whatever icon the scene gives them.
				if (level == DifficultyLevel.Easy || level == DifficultyLevel.Peaceful)
				{
					SetButtonState(button, DifficultyButtonState.Available, false);
				}
				else if (!unlocked)
				{
					SetButtonState(button, DifficultyButtonState.Locked, true);
				}
				else if (!IsDifficultyUnlocked(level + 1, true))
				{
					// Unlocked by someone, but the local player lacks the next level. For example,
					// level 3 unlocked with level 4 not unlocked locally gives the Unlocked icon.
					SetButtonState(button, DifficultyButtonState.Unlocked, true);
				}
				else
				{
					SetButtonState(button, DifficultyButtonState.Done, true);
				}
			}

			UpdateUI();
		}

		base.Show();
	}

	public override void Hide()
	{
		// Mirrors Show so each cursor request is released exactly once.
		if (IsVisible())
		{
			InputManager.Instance.ReleaseShowCursor(this);
			PlayerHudController.Instance.SetVisible(true);
		}

		base.Hide();
	}

	private void OnSelectDifficultyClicked(int index)
	{
		_selectedDifficulty = (DifficultyLevel)index;
		UpdateUI();
	}

	private void OnStartGameClicked()
	{
		// Mode and difficulty are set before the panel hides and the level load is requested.
		GameModeManager.Instance.SetMode(3);
		CustomGameManager.Instance.ApplyDifficulty(_selectedDifficulty);
		Hide();
		GameController.Instance.LoadGameplayLevelInNetwork(false);
	}

	private void OnCloseButtonClicked()
	{
		Hide();
	}
}
