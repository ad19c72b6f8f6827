/*
 * Drives the local player's HUD. It shows interaction prompts, a damage flash, a pulsing
 * network-problem indicator, a fall-speed vignette, a speaking indicator and the mode and currency
 * icons, and it fades the whole HUD or a spectator overlay in and out. The static Instance is set
 * on entering the tree so other code can reach the public methods. Event handlers added in
 * _EnterTree are removed in _ExitTree, which also clears queued tasks and stops the pulse job.
 * Each frame, _Process recomputes the vignette alpha, ages the speaking indicator and toggles the
 * mode icon.
 */
using System;
using Godot;

public partial class PlayerHudController : Node
{
	/// <summary>
	/// Assigned in _EnterTree and not cleared in this class, so it refers to the last HUD that
	/// entered the tree.
	/// </summary>
	public static PlayerHudController Instance;

	[ExportGroup("Mappings")]
	[Export]
	public CanvasLayer RootLayer;

	[Export]
	public Control RootControl;

	[Export]
	public Control Crosshair;

	[Export]
	public ColorRect FadeOverlay;

	[Export]
	public Control SpectatorRoot;

	[Export]
	public Label SpectatorNameLabel;

	[Export]
	public Control[] SpectatorButtonPrompts;

	[Export]
	public Label InteractionLabel;

	[Export]
	public Label InteractionDetailLabel;

	[Export]
	public ButtonPromptControl InteractionButtonPrompt;

	[Export]
	public Control CatchButtonPromptParent;

	[Export]
	public Control InteractionPanel;

	[Export]
	public Control InteractionDetailPanel;

	[Export]
	public Label FpsLabel;

	[Export]
	public Label CountdownLabel;

	[Export]
	public TextureProgressBar ThrowPowerProgressBar;

	[Export]
	public TextureProgressBar PrimaryActionProgressBar;

	[Export]
	public TextureProgressBar InteractProgressBar;

	[Export]
	public TextureRect Vignette;

	[Export]
	public TextureRect DamageVignette;

	[Export]
	public HealthBarUIController PlayerHealthBar;

	[Export]
	public HealthBarUIController BossHealthBar;

	[Export]
	public Control NetworkProblemIndicator;

	[Export]
	public Control IsSpeakingIndicator;

	[Export]
	public Control LateJoinToastControl;

	[Export]
	public ProgressBar LateJoinProgressBar;

	[Export]
	public Label GoldCountLabel;

	[Export]
	public Control GoldCountControl;

	[Export]
	public TextureRect GoldCoinIcon;

	[Export]
	public TextureRect ModeIcon;

	[Export]
	public Texture2D StandardIcon;

	[Export]
	public Texture2D CustomIcon;

	[Export]
	public Texture2D ChallengeIcon;

	[Export]
	public Texture2D CoinIcon;

	[Export]
	public Texture2D ClumpIcon;

	[ExportGroup("Settings")]
	[Export]
	public double FadeDuration = 0.200;

	[Export]
	public double SpectateFadeDuration = 0.200;

	[Export]
	public double SpectateFadeDelay = 0.100;

	[Export]
	public double NetworkIssueFadeSpeed = 4.0;

	[Export]
	public float NetworkIssueMinAlpha = 0.4f;

	/// <summary>
	/// Receives the fade, wait and callback tasks from SetVisible, SetSpectatorButtonPromptsVisible
	/// and SetSpectatorMode; _ExitTree clears it.
	/// </summary>
	private readonly TaskQueue _tasks = new TaskQueue(TaskQueueUpdateMode.Job);
	private ShaderMaterial _vignetteMaterial;
	private bool _isSpectating;

	public bool IsSpectating => _isSpectating;

	public override void _EnterTree()
	{
		base._EnterTree();
		Instance = this;

		// The FPS label is queued for freeing on entry, so later code reaches it only behind
		// IsValid checks, as HideFpsLabel does.
		if (FpsLabel.IsValid())
		{
			FpsLabel.QueueFree();
		}

		// _Process writes the fall-vignette alpha through this material every frame.
		_vignetteMaterial = Vignette.Material as ShaderMaterial;

		// These subscriptions are mirrored by the removals in _ExitTree;
		// PauseMenuUIViewController.Instance must already exist when the HUD enters the tree.
		PauseMenuUIViewController.Instance.OnShow += OnPauseMenuShow;
		PauseMenuUIViewController.Instance.OnHide += OnPauseMenuHide;

		GameModeManager.OnGameModeChanged += OnGameModeChanged;

		Network.VoiceManager.OnHasVoiceData += OnHasVoiceData;
	}

	public override void _Ready()
	{
		base._Ready();

		// Spectator prompts start transparent and hidden, and the network indicator starts off,
		// matching _isNetworkConnectionProblemIndicatorVisible being false.
		SetSpectatorButtonPromptsVisible(false);
		SpectatorRoot.SetVisible(false);
		NetworkProblemIndicator.Visible = false;

		if (IsSpeakingIndicator.IsValid())
		{
			IsSpeakingIndicator.SetVisible(false);
		}
	}

	public override void _ExitTree()
	{
		base._ExitTree();

		PauseMenuUIViewController.Instance.OnShow -= OnPauseMenuShow;
		PauseMenuUIViewController.Instance.OnHide -= OnPauseMenuHide;

		GameModeManager.OnGameModeChanged -= OnGameModeChanged;

		Network.VoiceManager.OnHasVoiceData -= OnHasVoiceData;

		_tasks.Clear();
		// Stops the pulse job so its closure no longer touches the indicator after the HUD leaves
		// the tree.
		Job.Cancel(ref _networkIssueJob);
	}

	public bool CanSpectateOtherPlayer()
	{
		// True only while spectating, when the local player's spectator camera exists and permits
		// switching to other players.
		return _isSpectating && Player.LocalPlayer.PlayerSpectateOnDeathComponent.SpectatorCamera.IsValid() &&
		       Player.LocalPlayer.PlayerSpectateOnDeathComponent.SpectatorCamera.AllowedToSpectateOtherPlayers;
	}

	private void OnPauseMenuShow()
	{
		SetVisible(false);
	}

	private void OnPauseMenuHide()
	{
		SetVisible(true);
	}

	private void OnGameModeChanged(byte index)
	{
		UpdateModeIcon();
	}

	public void UpdateModeIcon()
	{
		var currentMode = GameModeManager.Instance.GetCurrentMode();
		if (currentMode.IsValid())
		{
			// Each mode type picks its icon. Progression uses the HUD icon of the selected
			// difficulty, with the DifficultyLevel value as the array index. Other mode types
			// leave the texture unchanged.
			if (currentMode.ModeType == GameModeType.Speedrun)
			{
				ModeIcon.Texture = ChallengeIcon;
			}
			else if (currentMode.ModeType == GameModeType.Custom)
			{
				ModeIcon.Texture = CustomIcon;
			}
			else if (currentMode.ModeType == GameModeType.Default)
			{
				ModeIcon.Texture = StandardIcon;
			}
			else if (currentMode.ModeType == GameModeType.Progression)
			{
				var difficulty =
					CustomGameManager.Instance.DifficultyModes[
						(int)CustomGameManager.GetGameSettings<DifficultyLevel>(CustomGameSettings.SelectedDifficulty)];
				ModeIcon.Texture = difficulty.HudIcon;
			}
		}

		if (WorldEntity.Instance.IsValid())
		{
			// The hub shows the coin texture as the currency icon; any other world shows the clump
			// texture.
			GoldCoinIcon.Texture = WorldEntity.Instance.IsHub ? CoinIcon : ClumpIcon;
		}
	}

	private void OnHasVoiceData()
	{
		// Every burst of voice data resets the timer, so the indicator stays up until 0.3 seconds
		// pass without new data.
		_passedSpeakingTime = 0;
		if (!IsSpeakingIndicator.IsValid())
		{
			return;
		}

		IsSpeakingIndicator.SetVisible(true);
	}

	public void SetVisible(bool isVisible)
	{
		// Showing turns the layer on, makes the root transparent and queues a fade-in over
		// FadeDuration. Hiding turns the layer off at once, so the queued fade-out is not seen.
		if (isVisible)
		{
			RootLayer.Visible = true;
			RootControl.Modulate = Colors.Transparent;
			_tasks.Add(CommonTasks.FadeIn(RootControl, FadeDuration));
		}
		else
		{
			RootLayer.Visible = false;
			RootControl.Modulate = Colors.White;
			_tasks.Add(CommonTasks.FadeOut(RootControl, FadeDuration));
		}
	}

	public void ClearInteraction()
	{
		InteractionButtonPrompt.Visible = false;
		InteractionPanel.Visible = false;
		InteractionLabel.Text = string.Empty;
		InteractionDetailLabel.Text = string.Empty;
		InteractionDetailPanel.Visible = false;
	}

	public void UpdateInteraction(string interactionText, bool showDetail = false, string detailText = "")
	{
		// The panel shows only for non-empty text, but the label text is set either way.
		InteractionPanel.Visible = interactionText.IsNotNullOrEmpty();
		InteractionLabel.Text = interactionText;
		if (showDetail)
		{
			InteractionDetailPanel.Visible = true;
			InteractionDetailLabel.Text = detailText;
		}
		else
		{
			InteractionDetailPanel.Visible = false;
		}
	}

	public void UpdateInteractionButtonPrompt(ButtonPromptOptions options)
	{
		// Forced visible before the update; ClearInteraction hides it again.
		InteractionButtonPrompt.Visible = true;
		InteractionButtonPrompt.UpdateWithActionName(options.ActionName, options.GetDescription(), options.ShowEvenWithoutButton);
	}

	public void ShowDamageVignette(float duration = 0.5f)
	{
		DamageVignette.Visible = true;
		// A new hit cancels the pending hide and restarts the timer, so the vignette stays up for
		// duration seconds after the last call.
		Job.Cancel(ref _damageVignetteJob);
		_damageVignetteJob = WaitJob.Create((_) =>
		{
			// The wait job can outlive this node, so the hide is skipped once the controller is no
			// longer valid.
			if (this.IsValid())
			{
				DamageVignette.Visible = false;
				_damageVignetteJob = JobHandle.Invalid;
			}
		}, duration);
	}

	private JobHandle _damageVignetteJob;
	private JobHandle _networkIssueJob;
	private bool _isNetworkConnectionProblemIndicatorVisible = false;

	public void SetNetworkConnectionProblemIndicatorVisible(bool visible)
	{
		// Same-value calls return early, so one show creates only one pulse job.
		if (_isNetworkConnectionProblemIndicatorVisible == visible)
		{
			return;
		}

		_isNetworkConnectionProblemIndicatorVisible = visible;
		if (_isNetworkConnectionProblemIndicatorVisible)
		{
			NetworkProblemIndicator.Visible = true;
			double elapsed = 0;
			_networkIssueJob = Job.Create((_, delta) =>
			{
				// If the indicator has been freed, the job cancels itself.
				if (!NetworkProblemIndicator.IsValid())
				{
					Job.Cancel(ref _networkIssueJob);
					return;
				}

				elapsed += delta;
				// Sine gives -1..1, so the raw value runs 0..1. With the default minimum of 0.4,
				// the lower part clamps, and alpha pulses between 0.4 and 1. At speed 4 one cycle
				// lasts about 1.57 seconds.
				var opacity = Mathf.Clamp(0.5f + (0.5f * Mathf.Sin((float)(elapsed * NetworkIssueFadeSpeed))),
					NetworkIssueMinAlpha, 1.0f);
				NetworkProblemIndicator.Modulate = new global::Godot.Color(1f, 1f, 1f, opacity);
			});
		}
		else
		{
			NetworkProblemIndicator.Modulate = Colors.White;
			NetworkProblemIndicator.Visible = false;
			Job.Cancel(ref _networkIssueJob);
		}
	}

	public void SetSpectatorName(string name)
	{
		SpectatorNameLabel.Text = name;
	}

	public void SetSpectatorButtonPromptsVisible(bool isVisible)
	{
		if (isVisible)
		{
			_tasks.Add(CommonTasks.FadeIn(SpectatorRoot, SpectateFadeDuration));
		}
		else
		{
			// Only alpha is zeroed; SpectatorRoot's visibility is switched by SetSpectatorMode.
			SpectatorRoot.Modulate = new (1f, 1f, 1f, 0f);
		}
	}

	public void SetSpectatorMode(bool isSpectating, Action onFadeInCompleted = null)
	{
		// Calls that do not change the state queue nothing.
		if (_isSpectating == isSpectating)
		{
			return;
		}

		_isSpectating = isSpectating;

		// The overlay fades in, then onFadeInCompleted runs, then a pause of SpectateFadeDelay,
		// then the overlay fades out. The spectator root and crosshair below switch at once, not
		// after the fade.
		_tasks.Add(CommonTasks.FadeIn(FadeOverlay, SpectateFadeDuration));
		_tasks.Add(CommonTasks.Execute(onFadeInCompleted));
		_tasks.Add(CommonTasks.Wait(SpectateFadeDelay));
		_tasks.Add(CommonTasks.FadeOut(FadeOverlay, SpectateFadeDuration));
		SpectatorRoot.SetVisible(_isSpectating);
		Crosshair.SetVisible(!_isSpectating);
	}

	public override void _Process(double delta)
	{
		if (!Player.LocalPlayer.IsValid())
		{
			return;
		}

		// Downward speed 6..10 maps to alpha 0..0.3; falling at 8 gives 0.15. Remap extrapolates,
		// so rising speeds go negative and very fast falls go past 0.3, and the clamp below bounds
		// both.
		var opacity = Mathf.Remap(-Player.LocalPlayer.LinearVelocity.Y, 6f, 10f, 0, 0.3f);
		if (_isSpectating)
		{
			opacity = 0f;
		}

		_vignetteMaterial.SetShaderParameter(Constants.MainAlphaShaderParam, Mathf.Clamp(opacity, 0f, 0.3f));

		UpdateIsSpeakingIndicator(delta);

		// The mode icon appears only in a valid non-hub world.
		if (WorldEntity.Instance.IsValid() && !WorldEntity.Instance.IsHub)
		{
			ModeIcon.Visible = true;
		}
		else
		{
			ModeIcon.Visible = false;
		}
	}

	/// <summary>
	/// Silence longer than this hides the speaking indicator.
	/// </summary>
	private const double TimeToHideSpeakingindicator = 0.3;
	private double _passedSpeakingTime = 0;

	private void UpdateIsSpeakingIndicator(double delta)
	{
		if (!IsSpeakingIndicator.IsValid())
		{
			return;
		}

		_passedSpeakingTime += delta;
		// Below the timeout the indicator stays; after it, SetVisible(false) runs again every
		// frame until new voice data resets the timer.
		if (_passedSpeakingTime < TimeToHideSpeakingindicator)
		{
			return;
		}

		IsSpeakingIndicator.SetVisible(false);
	}

	[DebugAction("UI")]
	public void ToggleSpectatorMode()
	{
		// Runs the same overlay fade sequence as a real spectator change, with no completion
		// callback.
		SetSpectatorMode(!_isSpectating);
	}

	[DebugAction("UI")]
	public void HideFpsLabel()
	{
		if (!FpsLabel.IsValid())
		{
			return;
		}

		// Toggles rather than only hides, despite the method name.
		FpsLabel.Visible = !FpsLabel.Visible;
	}
}
