/*
 * Drives the end-of-run screen, shown by Show(success) and closed by Hide(), by the restart
 * buttons or by a network close event from the authority. Show fills the headline, depth graph,
 * mode label, per-player stats and speedrun rank, and reports analytics. It then computes the gold
 * reward and saves it on the authority before counting the labels up in a chained animation. Show
 * subscribes to the speedrun time and network events and hides spatial voice, and Hide undoes each
 * of these. Both depend on the view's visibility, so these steps run once per opening and closing.
 */
using System;
using System.IO;
using System.Linq;
using Godot;
using Godot.Collections;
using ImGuiNET;
using Random = System.Random;

[GlobalClass]
[ScriptPath("res://scripts/ui/hud/GameOverUIController.cs")]
public partial class GameOverUIController : UIViewControllerBase, ILifecycleHandler
{
	/// <summary>
	/// Set in _EnterTree, so it refers to the most recently entered instance.
	/// </summary>
	public static GameOverUIController Instance;

	[Export] public Button RestartButton;
	[Export] public Button QuickRestartButton;
	[Export] public Button GifExportButton;
	[Export] public Button ReviveAndContinueButton;
	[Export] public PlayerJourneyGraph JourneyGraph;
	[Export] public AchievementSummaryUIController AchievementSummaryUIController;
	[Export] public Control HeadlineLost;
	[Export] public Control HeadlineWon;
	[Export] public TextureRect CoinTexture;
	[Export] public Texture2D CoinTextureLost;
	[Export] public Texture2D CoinTextureWon;
	[Export] public Label DepthLabelBig;
	[Export] public Label DepthLabelSmall;
	[Export] public Color ColorLost;
	[Export] public Color ColorWon;
	[Export] public Color ColorNormal;
	[Export] public Control ConfettiOverlay;
	[Export] public Control[] ChallengeModeControls;
	[Export] public Label WeeklyRankLabel;
	[Export] public Label WeeklyBestTimeLabel;
	[Export] public Label ModeLabel;
	
	[ExportGroup("Stats")]
	[Export] public Label StatsLabelTime;
	[Export] public StatsConfig StatsTime;
	[Export] public Label StatsLabelDeaths;
	[Export] public StatsConfig StatsDeaths;
	[Export] public Label StatsLabelPlayersCaught;
	[Export] public StatsConfig StatsPlayersCaught;
	[Export] public Label StatsLabelPlayersDirectlyRevived;
	[Export] public StatsConfig StatsPlayersDirectlyRevived;
	[Export] public Label StatsLabelTotalDamage;
	[Export] public StatsConfig StatsTotalDamage;
	[Export] public Label StatsLabelHealed;
	[Export] public StatsConfig StatsHealed;
	[Export] public Label StatsLabelPackagesOpened;
	[Export] public StatsConfig StatsPackagesOpened;

	[ExportGroup("Gold")]
	[Export] public Label GoldCollectedLabel;
	[Export] public Label GoldBonusLabel;
	[Export] public Label GoldTreasureLabel;
	[Export] public Label GoldPercentageLabel;
	[Export] public Label GoldPercentageDescriptionLabel;
	[Export] public Control GoldPercentageControl;
	[Export] public Label TotalGoldLabel;
	[Export] public Texture2D PuppyModeIcon;
	[Export] public Texture2D PeacefulModeIcon;
	[Export] public TextureRect PenaltyModeIcon;
	[Export] public AudioStreamPlayer GoldCountAudioPlayer;

	private static readonly StringName FontColorStringName = new StringName("font_color");
	/// <summary>
	/// Written only by SaveGif's capture callback with a non-empty path, so a failed or cancelled
	/// capture keeps the previous value.
	/// </summary>
	public static string GifExportPath = null;
	
	public void OnReady()
	{
		// The graph reports depth in meters while it animates. The unit setting only swaps which
		// label gets which unit. For example, 10.7 m shows "10m" big when metric is on, because
		// the meters value is truncated by the int cast.
		JourneyGraph.OnDepthChanged += (depth) =>
		{
			int depthInFt = Helper.ConvertMetersToFeet(depth);
			
			if (SettingsManager.Current.General.UseMetricUnits)
			{
				DepthLabelBig.Text = $"{(int)depth}m";
				DepthLabelSmall.Text = $"{depthInFt}ft";
			}
			else
			{
				DepthLabelBig.Text = $"{depthInFt}ft";
				DepthLabelSmall.Text = $"{(int)depth}m";
			}
		};

		// Platforms without direct file access cannot write the GIF, so the export button is
		// hidden there.
		if (Game.Platform.IsSupportingDirectFileAccess() == false)
		{
			GifExportButton.Visible = false;
		}

		ReviveAndContinueButton.Visible = false;
	}

	public override void _EnterTree()
	{
		base._EnterTree();
		Instance = this;
	}

	/// <summary>
	/// Clients close their screen when the authority sends this event from CloseUIForOtherPlayers.
	/// </summary>
	private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
	{
		if (eventId == Constants.EventIdCloseGameOverUI)
		{
			Hide();
		}
	}
	
	public void Show(bool success)
	{
		// Call only once
		if (IsVisible() == false)
		{
			// The guard keeps this block from running twice while the screen is open. A second
			// Show would otherwise end the mode again, subscribe the handlers twice, resend
			// analytics and save the gold twice.
			GameModeManager.Instance.OnGameModeEnd(success);
			SpeedrunManager.Instance.OnLastRunTimeChanged += OnLastRunTimeChanged;
			MusicManager.Instance.FadeToMusic(MusicType.EndScreen);
			HeadlineLost.Visible = success == false;
			HeadlineWon.Visible = success == true;
			ConfettiOverlay.Visible = success == true;
			CoinTexture.Texture = success == true ? CoinTextureWon : CoinTextureLost;
			DepthLabelBig.AddThemeColorOverride(FontColorStringName, success ? ColorWon : ColorLost);
			if (PauseMenuUIViewController.Instance.IsValid() && PauseMenuUIViewController.Instance.IsVisible())
			{
				PauseMenuUIViewController.Instance.Hide();
			}

			if (Player.LocalPlayer.IsValid())
			{
				Analytics.Track(
					"GameOver:Depth",
					new AnalyticsDepthData(
						(int)Player.LocalPlayer.DepthScoreComponent.MaxDepth,
						PlayerManager.Instance.GetAllPlayer().Count,
						GameController.Instance.SessionId_Gameplay,
						GameController.Instance.SessionId_Run,
						GameModeManager.Instance.GetCurrentModeIndex()
					)
				);
				
				// RunFinish is sent only when all three managers are valid. The duration may still
				// be -1 when GetRunDuration cannot read the time stat.
				if (PlayerManager.Instance.IsValid() && GameController.Instance.IsValid() && GameModeManager.Instance.IsValid())
				{
					Analytics.Track(
						"RunFinish",
						new AnalyticsRunFinish(
							PlayerManager.Instance.GetAllPlayer().Count,
							GameController.Instance.SessionId_Gameplay,
							GameController.Instance.SessionId_Run,
							GameModeManager.Instance.GetCurrentModeIndex(),
							GetRunDuration()
						)
					);
				}
			}

			Analytics.Track(
				"GameOver:PlayerNum",
				new AnalyticsPlayerNumData(
					PlayerManager.Instance.GetAllPlayer().Count,
					GameController.Instance.SessionId_Gameplay,
					GameController.Instance.SessionId_Run,
					ModManager.EnabledModCount
				)
			);

			LevelManager.Instance.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
			InputManager.Instance.RequestShowCursor(this);
			// Only the network authority may restart or revive. Other players see these buttons
			// disabled and wait for the close event.
			RestartButton.Disabled = !LevelManager.Instance.NetworkComponent.HasAuthority();
			ReviveAndContinueButton.Disabled = !LevelManager.Instance.NetworkComponent.HasAuthority();
			// The depth labels start at zero and are updated by the graph's OnDepthChanged as it
			// loads. The load is deferred through WaitFrameJob rather than run inline.
			DepthLabelBig.Text = $"0";
			DepthLabelSmall.Text = $"0";
			WaitFrameJob.Create((j) =>
			{
				JourneyGraph.Load(null);
			});

			this.AchievementSummaryUIController.UpdateUI();
			
			foreach (var player in PlayerManager.Instance.GetAllPlayer())
			{
				// Voice is made non-spatial while the screen is open, so everyone is heard
				// regardless of position. Hide turns it back on.
				player.NetworkVoicePlayerComponent.Spatial3DEnabled = false;
			}

			var gameMode = GameModeManager.Instance.GetCurrentMode();
			var isSpeedrun = gameMode.IsValid() && gameMode.ModeType == GameModeType.Speedrun;
			foreach (var controlNode in ChallengeModeControls)
			{
				controlNode.Visible = isSpeedrun;
			}

			if (gameMode.IsValid())
			{
				if(gameMode.ModeType == GameModeType.Default) { ModeLabel.Text = Localization.ModeNameStandardText; }
				if(gameMode.ModeType == GameModeType.Speedrun) { ModeLabel.Text = Localization.ModeNameChallengeText; }
				if(gameMode.ModeType == GameModeType.Custom) { ModeLabel.Text = Localization.GameModeCustom; }
				// Progression shows the name of the selected difficulty, read from the custom game
				// settings with Normal as the default and used as an index into DifficultyModes.
				if (gameMode.ModeType == GameModeType.Progression)
				{
					var difficulty = CustomGameManager.GetGameSettings(CustomGameSettings.SelectedDifficulty, DifficultyLevel.Normal);
					var difficultyMode = CustomGameManager.Instance.DifficultyModes[(int)difficulty];
					ModeLabel.Text = difficultyMode.Name.GetLocalizedValue();
				}
			}
			else
			{
				ModeLabel.Text = Localization.ModeNameStandardText;
			}
			
			LoadStats(success);

			// The placeholders stay until the asynchronous rank query succeeds. A failed query
			// leaves "-".
			if (isSpeedrun)
			{
				WeeklyRankLabel.Text = "-";
				WeeklyBestTimeLabel.Text = "-";
				
				SpeedrunManager.Instance.GetCurrentRank((result, rank, bestTime) =>
				{
					if (result)
					{
						WeeklyRankLabel.Text = rank.ToString();
						WeeklyBestTimeLabel.Text = SpeedrunUIController.FormatHhMmSsFff((ulong)bestTime);
						// The comparison is on formatted strings, so the best time is colored as
						// won when it equals this run's time to the millisecond.
						WeeklyBestTimeLabel.AddThemeColorOverride(FontColorStringName, StatsLabelTime.Text == WeeklyBestTimeLabel.Text ? ColorWon : ColorNormal);
					}
				});
			}

			// Quick restart shows in speedrun mode or when the "--QuickRestart" launch flag is
			// present, but only if a mode is valid at all.
			var currentGameMode = GameModeManager.Instance.GetCurrentMode();
			if (currentGameMode.IsValid())
			{
				QuickRestartButton.Visible = currentGameMode.ModeType == GameModeType.Speedrun;
				QuickRestartButton.Disabled = !LevelManager.Instance.NetworkComponent.HasAuthority();
				
				if (SystemArguments.HasFlag("--QuickRestart"))
				{
					QuickRestartButton.Visible = true;
				}
			}
			else
			{
				QuickRestartButton.Visible = false;
			}
			
			HandleGoldAnimation(success);
		}

		// The base Show runs even when the screen is already open. Only the setup above is
		// skipped.
		base.Show();
	}

	/// <summary>
	/// In speedrun mode the final time can arrive after the screen opened, so the time label is
	/// refreshed when it changes.
	/// </summary>
	private void OnLastRunTimeChanged(ulong obj)
	{
		if (this.IsValid())
		{
			UpdateStatsTime();
		}
	}

	/// <summary>
	/// Open pause menus and dialogs are closed even when this screen is already hidden.
	/// </summary>
	public override void Hide()
	{
		if (PauseMenuUIViewController.Instance.IsValid() && PauseMenuUIViewController.Instance.IsVisible())
		{
			PauseMenuUIViewController.Instance.Hide();
		}

		if (DialogUIViewController.Instance.IsValid() && DialogUIViewController.Instance.IsVisible())
		{
			DialogUIViewController.Instance.Hide();
		}
		
		// Call only once
		if (IsVisible())
		{
			// Each unsubscription here matches a subscription made in Show while the screen was
			// hidden, so handlers do not pile up across runs.
			SpeedrunManager.Instance.OnLastRunTimeChanged -= OnLastRunTimeChanged;
			LevelManager.Instance.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
			InputManager.Instance.ReleaseShowCursor(this);
			
			foreach (var player in PlayerManager.Instance.GetAllPlayer())
			{
				player.NetworkVoicePlayerComponent.Spatial3DEnabled = true;
				// Re-enabling spatial voice also resets the audio position to the origin with an
				// identity basis.
				player.NetworkVoicePlayerComponent.SetAudioPosition(Vector3.Zero, true, Basis.Identity);
			}
		}

		base.Hide();
	}

	/// <summary>
	/// The order matters. The screen closes locally and for clients first, then the restart event
	/// goes to local listeners and the network. Level 0 is requested only from the loading screen
	/// callback, which checks LevelManager again because it may be gone by then.
	/// </summary>
	private void OnRestartButtonClicked()
	{
		if (LevelManager.Instance.IsValid() && LevelManager.Instance.NetworkComponent.HasAuthority())
		{
			Hide();
			CloseUIForOtherPlayers();
			GameEventBus.Instance.SendEvent(GameplayTags.Game_Restart, new GameEvent<bool>(false));
			Network.EventManager.SendEvent(Constants.EventIdGameRestart, new NetworkEvent<bool>(false), NetworkMessageSendOption.Reliable, "Constants.EventIdGameRestart");
			LoadingScreenManager.Instance.ShowLoadingScreen(true, () =>
			{
				if (LevelManager.Instance.IsValid())
				{
					LevelManager.Instance.RequestLevelLoad(0);
				}
			});
		}
	}

	/// <summary>
	/// This handler does no authority check itself. It relies on the button being disabled for
	/// non-authority players in Show.
	/// </summary>
	private void OnQuickRestartButtonClicked()
	{
		Hide();
		CloseUIForOtherPlayers();
		GameController.Instance.QuickRestart();
	}

	/// <summary>
	/// The game-over component is reset after reviving, so a later wipe can end the run again.
	/// </summary>
	private void OnReviveAndContinueButtonClicked()
	{
		if (LevelManager.Instance.IsValid() && LevelManager.Instance.NetworkComponent.HasAuthority())
		{
			Hide();
			CloseUIForOtherPlayers();
			RevivePlayers();

			var worldEntity = WorldEntity.Instance;
			var gameOverOnAllPlayersDead = worldEntity.GameOverOnAllPlayersDeadComponent;
			gameOverOnAllPlayersDead.Reset();
		}
	}

	private void OnBackToMainMenuButtonClicked()
	{
		DialogHelper.ShowBackToMainMenuDialog();
	}

	/// <summary>
	/// The revive amount is maximum hit points plus maximum food value. With atStart, players come
	/// back at the origin instead of their current position. Callers here use the default false.
	/// </summary>
	private void RevivePlayers(bool atStart = false)
	{
		foreach (var player in PlayerManager.Instance.GetAllPlayer())
		{
			var playerMaxHealth = player.HitPointsComponent.MaxHitPoints + player.PlayerHealthComponent.MaxFoodValue;
			player.PlayerReviveComponent.RequestRevive(atStart ? Vector3.Zero : player.GlobalPosition, playerMaxHealth);
		}
	}

	private void CloseUIForOtherPlayers()
	{
		LevelManager.Instance.NetworkComponent.SendEvent<NetworkEvent>(Constants.EventIdCloseGameOverUI, new NetworkEvent(),
			NetworkMessageSendOption.Reliable, "Constants.EventIdCloseGameOverUI");
	}

	private void ShowJourneyAgain()
	{
		JourneyGraph.Load(null);
	}
	
	private void SaveGif()
	{
		if (GameOverGifCaptureUIController.Instance.IsValid())
		{
			GameOverGifCaptureUIController.Instance.Capture(path =>
			{
				if (string.IsNullOrEmpty(path))
				{
					return;
				}

				GifExportPath = path;
			});
		}
	}

	/// <summary>
	/// Returns the run's time stat, or -1 when the local player, its stats component or the time
	/// config is unavailable. The value goes into analytics only.
	/// </summary>
	private float GetRunDuration()
	{
		if (Player.LocalPlayer.IsValid() && Player.LocalPlayer.StatsRuntimeComponent.IsValid() && StatsTime.IsValid())
		{
			var runtime = Player.LocalPlayer.StatsRuntimeComponent.GetStatsRuntimeBehavior(StatsTime);
			if (runtime != null)
			{
				runtime.GetProgress(out float value, out _);
				return value;
			}
		}

		return -1f;
	}

	/// <summary>
	/// Any exception is caught and discarded, which leaves the label at its previous text.
	/// </summary>
	private void UpdateStatsTime()
	{
		try
		{
			if (!Player.LocalPlayer.IsValid() ||
				!Player.LocalPlayer.StatsRuntimeComponent.IsValid() ||
				!StatsTime.IsValid() ||
				!GameModeManager.Instance.IsValid() ||
				!SpeedrunManager.Instance.IsValid())
			{
				return;
			}

			var runtime = Player.LocalPlayer.StatsRuntimeComponent.GetStatsRuntimeBehavior(StatsTime);
			if (runtime.IsValid())
			{
				runtime.GetProgress(out float value, out _);
				// Seconds are converted to milliseconds, for example 83.25 s becomes 83250. In
				// speedrun mode the manager's last run time replaces this value.
				var timeInMillis = (ulong)(value * 1000);

				var mode = GameModeManager.Instance.GetCurrentMode();
				var isSpeedrun = mode.IsValid() && mode.ModeType == GameModeType.Speedrun;

				if (isSpeedrun)
				{
					timeInMillis = SpeedrunManager.Instance.LastRunTime;
				}

				StatsLabelTime.Text = SpeedrunUIController.FormatHhMmSsFff(timeInMillis);
			}
		}
		catch { }
	}
	
	private void LoadStats(bool success)
	{
		if (!Player.LocalPlayer.IsValid())
		{
			return;
		}

		var mode = GameModeManager.Instance.GetCurrentMode();
		var isSpeedrun = mode.IsValid() && mode.ModeType == GameModeType.Speedrun;
		// The time is drawn in the lost color only for a failed speedrun. Every other case uses
		// the normal color.
		StatsLabelTime.AddThemeColorOverride(FontColorStringName, !isSpeedrun || success ? ColorNormal : ColorLost);
		UpdateStatsTime();

		LoadStatsWithLabel(StatsLabelDeaths, StatsDeaths);
		LoadStatsWithLabel(StatsLabelPlayersCaught, StatsPlayersCaught);
		LoadStatsWithLabel(StatsLabelPlayersDirectlyRevived, StatsPlayersDirectlyRevived);
		LoadStatsWithLabel(StatsLabelTotalDamage, StatsTotalDamage);
		LoadStatsWithLabel(StatsLabelHealed, StatsHealed);
		LoadStatsWithLabel(StatsLabelPackagesOpened, StatsPackagesOpened);
	}

	/// <summary>
	/// The progress value is truncated to an int for display. A missing runtime behavior leaves the
	/// label unchanged.
	/// </summary>
	private void LoadStatsWithLabel(Label label, StatsConfig statsConfig)
	{
		var runtime = Player.LocalPlayer.StatsRuntimeComponent.GetStatsRuntimeBehavior(statsConfig);
		if (runtime != null)
		{
			runtime.GetProgress(out float value, out _);
			label.Text = ((int)value).ToString();
		}
	}

	/// <summary>
	/// Adds the gold value of the treasure in every inventory slot of every valid player, plus the
	/// crown bonus for each player who holds a crown. Returns 0 when PlayerManager is invalid.
	/// </summary>
	private int GetTreasureInInventories()
	{
		if (!PlayerManager.Instance.IsValid())
		{
			return 0;
		}
		
		var treasure = 0;
		foreach (var player in PlayerManager.Instance.GetAllPlayer())
		{
			if (player.IsValid() && player.InventoryComponent.IsValid())
			{
				var inventoryComponent = player.InventoryComponent;
				for (int i = 0; i < inventoryComponent.SlotCount; i++)
				{
					var item = inventoryComponent.GetInteractable(i);
					if (item is IEntity itemEntity && itemEntity.IsEntityValid() && itemEntity.TreasureComponent.IsValid())
					{
						treasure += itemEntity.TreasureComponent.GoldValue;
					}
				}
			}

			if (player.IsValid() && player.PlayerCrownComponent.IsValid() && player.PlayerCrownComponent.HasCrown)
			{
				treasure += GoldManager.Instance.CrownBonusGold;
			}
		}

		return treasure;
	}

	private void HandleGoldAnimation(bool success)
	{
		var goldCollected = 0;
		var goldBonus = 0;
		var goldTreasure = 0;
		var goldPercentage = 100;
		LocalizedString goldPercentageDescription = null;

		if (GoldManager.Instance.IsValid())
		{
			goldCollected = GoldManager.Instance.CurrentGoldCoins;

			var mode = GameModeManager.Instance.GetCurrentMode();
			if (mode.IsValid())
			{
				// The finish bonus in Default mode and the difficulty bonus in Progression mode
				// are granted only on success. Only Progression changes the percentage from 100.
				if (mode.ModeType == GameModeType.Default && success == true)
				{
					goldBonus += GoldManager.Instance.FinishRunBonusGold;
				}

				if (mode.ModeType == GameModeType.Progression)
				{
					var difficulty = CustomGameManager.GetGameSettings(CustomGameSettings.SelectedDifficulty, DifficultyLevel.Normal);
					var difficultyMode = CustomGameManager.Instance.DifficultyModes[(int)difficulty];
					goldPercentage = difficultyMode.GoldPercentage;

					if (success)
					{
						goldBonus += difficultyMode.GoldBonus;
					}

					goldPercentageDescription = difficultyMode.GoldPercentageDescription;
					// Every difficulty other than Easy gets the peaceful icon.
					PenaltyModeIcon.Texture = difficulty == DifficultyLevel.Easy ? PuppyModeIcon : PeacefulModeIcon;
				}
			}
		}

		// Carried treasure counts only for a won run, and a win with treasure raises a stats
		// event.
		if (success)
		{
			goldTreasure = GetTreasureInInventories();

			if (goldTreasure > 0)
			{
				GameEventBus.Instance.SendEvent(GameplayTags.Stats_Gameplay_Win_Treasure, new GameEvent());
			}
		}
		
		// The percentage scales the whole sum, rounded to an int. For example, collected 40, bonus
		// 10 and treasure 20 at 50% give 70 × 0.5 = 35.
		var totalGold = goldCollected + goldBonus + goldTreasure;
		var percentage = goldPercentage / 100f;
		totalGold = Mathf.RoundToInt(percentage * totalGold);

		// Only the authority saves gold, and only a positive total.
		if (totalGold > 0 && LevelManager.Instance.IsValid() && LevelManager.Instance.NetworkComponent.HasAuthority())
		{
			GoldManager.Instance.SaveGoldValue(totalGold);
		}

		if (Player.LocalPlayer.IsValid() && PlayerManager.Instance.IsValid() && GameController.Instance.IsValid() && GameModeManager.Instance.IsValid())
		{
			Analytics.Track(
				"GoldEarned",
				new AnalyticsGoldEarned
				{
					PlayerNum = PlayerManager.Instance.GetAllPlayer().Count,
	                GameplayId = GameController.Instance.SessionId_Gameplay,
	                RunId = GameController.Instance.SessionId_Run,
	                GameMode = GameModeManager.Instance.GetCurrentModeIndex(),
	                MaxDepth = (int)Player.LocalPlayer.DepthScoreComponent.MaxDepth,
	                Duration = GetRunDuration(),
	                Difficulty = CustomGameManager.GetGameSettings(CustomGameSettings.SelectedDifficulty, (int)DifficultyLevel.Normal),
	                GoldCollected = goldCollected,
	                GoldTreasure = goldTreasure,
	                TotalGold = totalGold
				}
			);
		}

		GoldCollectedLabel.Text = "0";
		GoldBonusLabel.Text = "0";
		GoldTreasureLabel.Text = "0";
		TotalGoldLabel.Text = "0";

		// The description is set only in Progression mode, so the percentage row is hidden in
		// every other mode.
		if (goldPercentageDescription.IsValid())
		{
			GoldPercentageControl.Visible = true;
			GoldPercentageDescriptionLabel.Text = goldPercentageDescription.GetLocalizedValue();
			GoldPercentageLabel.Text = $"{goldPercentage}%";
		}
		else
		{
			GoldPercentageControl.Visible = false;
		}

		var duration = 3f;

		if (totalGold > 0 && GoldCountAudioPlayer.IsValid())
		{
			GoldCountAudioPlayer.Play();
		}
		
		// The labels count in the order collected, treasure, bonus, and each step's total starts
		// from the gold already shown. With the example above, the total reaches 20, then 30, then
		// 35. The count sound stops after the last step.
		AnimateGold(GoldCollectedLabel, 0, goldCollected, percentage, duration, () =>
		{
			AnimateGold(GoldTreasureLabel, goldCollected, goldTreasure, percentage, duration, () =>
			{
				AnimateGold(GoldBonusLabel, goldCollected + goldTreasure, goldBonus, percentage, duration, () =>
				{
					if (GoldCountAudioPlayer.IsValid())
					{
						GoldCountAudioPlayer.Stop();
					}
				});
			});
		});
	}

	/// <summary>
	/// Counts one label from 0 to gold while the total shows the scaled running sum from fromGold
	/// onward. The cast truncates g, so the completion callback writes the exact final values. When
	/// gold is 0 the step lasts 0.1 s, which keeps the chain moving.
	/// </summary>
	private void AnimateGold(Label label, int fromGold, int gold, float percentage, float duration, Action onDone)
	{
		LerpJob.Create((j, d) =>
		{
			var g = (int)Mathf.Lerp(0, gold, d);
			label.Text = $"{g}";

			TotalGoldLabel.Text = $"{Mathf.RoundToInt((fromGold + g) * percentage)}";
		}, (j) =>
		{
			label.Text = $"{Mathf.RoundToInt(gold)}";
			TotalGoldLabel.Text = $"{Mathf.RoundToInt((fromGold + gold) * percentage)}";
			onDone?.Invoke();
		}, gold > 0 ? duration : 0.1f);
	}
	
	/// <summary>
	/// Every engine notification is forwarded to LifecycleHelper along with this object as its
	/// handler.
	/// </summary>
	public override void _Notification(int what)
	{
		this.ProcessNotification(what);
	}

	/// <summary>
	/// Returns None as the lifecycle update type.
	/// </summary>
	public LifecycleUpdateType GetUpdateType() => LifecycleUpdateType.None;
	public void ProcessNotification(int what) => LifecycleHelper.ProcessNotification(this, this, what);
}
