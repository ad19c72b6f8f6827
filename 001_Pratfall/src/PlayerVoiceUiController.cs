/*
 * Drives one lobby member's row in a voice panel: name, speaking indicator, ping, volume slider,
 * mute and kick controls for that member's voice component. SetVoiceComponent binds the member and
 * component; until then, the updates that need the component return early. _Process refreshes the
 * speaking indicator, the ping and a not-yet-resolved name, and does so only while the cursor is
 * visible. The slider, mute and kick handlers act on the bound component and the network managers.
 * UpdateUI keeps the mute icon and slider editability in line with the component's enabled state.
 */
using System;
using Godot;

[GlobalClass]
public partial class PlayerVoiceUiController : MarginContainer
{
	[ExportGroup("Mappings")]
	[Export] public Label NameLabel;
	[Export] public Slider VolumeSlider;
	[Export] public Control VolumeSliderPlaceholder;
	[Export] public Button MuteButton;
	[Export] public Button KickButton;
	[Export] public Control KickButtonSpacer;
	[Export] public Control IsSpeakingIndicator;
	[Export] public Label PingLabel;
	[Export] public Texture2D MuteStateIcon;
	[Export] public Texture2D UnmuteStateIcon;

	[ExportGroup("Configs")]
	[Export] public bool ShowKickButton = true;

	public INetworkLobbyMember LobbyMember { get; private set; }
	public bool IsLocalPlayer { get; private set; }
	public NetworkVoicePlayerComponent PlayerComponent { get; private set; }

	private bool _isMuted;
	private bool _hasPlayerName;
	/// <summary>
	/// Starting at -1 means any non-negative first ping differs by at least 1, so it gets drawn.
	/// </summary>
	private double _lastPing = -1;

	private static readonly Color HalfTransparent = new Color(1f, 1f, 1f, 0.25f);

	public override void _Ready()
	{
		base._Ready();

		// The slider holds a normalized gain from 0 to 2 in steps of 0.1.
		VolumeSlider.Step = 0.1f;
		VolumeSlider.MinValue = 0f;
		VolumeSlider.MaxValue = 2f;
		if (IsSpeakingIndicator.IsValid())
		{
			IsSpeakingIndicator.Modulate = HalfTransparent;
		}

		if (KickButton.IsValid())
		{
			KickButton.Visible = false;
			KickButtonSpacer.Visible = false;
		}
	}

	public override void _Process( double delta )
	{
		base._Process( delta );

		if (!InputManager.IsCursorVisible)
		{
			return;
		}

		UpdateIsSpeakingIndicator();
		UpdatePingLabel();

		// While no player name has been found, the lookup is retried every frame.
		if (!_hasPlayerName && NameLabel.IsValid())
		{
			UpdatePlayerName();
		}
	}

	public void SetVoiceComponent( NetworkVoicePlayerComponent playerComponent, INetworkLobbyMember lobbyMember )
	{
		LobbyMember = lobbyMember;
		IsLocalPlayer = lobbyMember.IsLocal;
		PlayerComponent = playerComponent;

		if (!PlayerComponent.IsValid())
		{
			return;
		}

		if (ShowKickButton && KickButton.IsValid())
		{
			// Kicking is offered only when the local user owns the lobby and this row is someone
			// else.
			var canKickPlayer = Network.LobbyManager.IsLobbyOwner && !IsLocalPlayer;
			KickButton.Visible = canKickPlayer;
			KickButtonSpacer.Visible = canKickPlayer;
		}

		UpdatePlayerName();

		if (lobbyMember.IsLocal)
		{
			VolumeSlider.SetVisible( false );
			VolumeSliderPlaceholder.SetVisible( true );
		}
		else
		{
			VolumeSlider.SetVisible( true );
			VolumeSliderPlaceholder.SetVisible( false );
			var voiceGain = PlayerComponent.GetVoiceGain();
			// Gain relative to its initial value is shown raised to the 0.4 power: a ratio of 1
			// gives 1.0, and a ratio of 2 gives about 1.32.
			VolumeSlider.Value = Mathf.Pow( voiceGain / PlayerComponent.InitialVoiceGain, 0.4f );
		}

		UpdateUI();
	}

	private void OnVolumeSliderChanged( double value )
	{
		if (!PlayerComponent.IsValid())
		{
			return;
		}

		var normalizedValue = ( float )value;
		PlayerComponent.SetNormalizedVoiceGain( normalizedValue );
	}

	private void OnMuteButtonPressed()
	{
		if (!PlayerComponent.IsValid())
		{
			return;
		}

		// The mute state is toggled from this row's own flag, not read back from the component.
		_isMuted = !_isMuted;

		if (IsLocalPlayer)
		{
			// For the local player, muting also silences the voice manager, not just this
			// component.
			Network.VoiceManager.Mute(_isMuted);
		}
		PlayerComponent.SetEnabled(!_isMuted);

		UpdateUI();
	}

	private void OnKickButtonPressed()
	{
		if (!PlayerComponent.IsValid())
		{
			return;
		}

		var dialogSettings = new DialogUIShowOptions
		{
			Title = string.Format( Localization.KickPlayerTitleText, NameLabel.Text ),
			Message = string.Empty,
			OkButtonText = Localization.DialogYesText,
			CancelButtonText = Localization.DialogNoText,
			HideCancelButton = false
		};

		DialogUIViewController.Instance.Show(dialogSettings, (bool result) =>
		{
			if (!result)
			{
				return;
			}

			// The member is looked up by owner index only after the user confirms; if none is
			// found, nothing happens.
			var ownerIndex = PlayerComponent.GetOwnerIndex();
			var lobbyMember = Network.LobbyManager.GetMemberByIndex( ownerIndex );
			if (lobbyMember is null)
			{
				return;
			}

			Network.ConnectionManager.KickPlayer( lobbyMember, NetworkMemberKickReason.Unknown );
		});
	}

	private void UpdatePingLabel()
	{
		if (!PingLabel.IsValid() || !PingLabel.Visible || !Network.IsReady || Network.IsShuttingDown || LobbyMember is null || LobbyMember.IsLocal || LobbyMember.Status != NetworkConnectionStatus.Connected)
		{
			return;
		}

		var ping = LobbyMember.Ping;
		// Changes under 1 ms are ignored to avoid relabelling every frame, e.g. 42.3 followed by
		// 42.9 keeps the old text.
		if (Math.Abs(ping - _lastPing) < 1f)
		{
			return;
		}

		_lastPing = ping;
		PingLabel.Text = $"{ping:F0}ms";
		// Colour bands: 99 is green, 150 is orange, and 250 is red.
		if (_lastPing < 100)
		{
			PingLabel.Modulate = Godot.Colors.Green;
		}
		else if (_lastPing < 200)
		{
			PingLabel.Modulate = Godot.Colors.Orange;
		}
		else
		{
			PingLabel.Modulate = Godot.Colors.Red;
		}
	}

	private void UpdatePlayerName()
	{
		if (!PlayerComponent.IsValid())
		{
			_hasPlayerName = false;
			return;
		}

		var ownerIndex = PlayerComponent.GetOwnerIndex();
		var player = PlayerManager.Instance.GetPlayer(ownerIndex);
		if (player.IsValid())
		{
			_hasPlayerName = true;
			NameLabel.Text = player.GetPlayerName();
		}
		else
		{
			_hasPlayerName = false;
			NameLabel.Text = string.Empty;
		}
	}

	private void UpdateUI()
	{
		if (!PlayerComponent.IsValid())
		{
			return;
		}

		var isEnabled = PlayerComponent.IsEnabled();
		if (isEnabled)
		{
			MuteButton.Icon = UnmuteStateIcon;
			VolumeSlider.SetEditable(true);
		}
		else
		{
			MuteButton.Icon = MuteStateIcon;
			VolumeSlider.SetEditable(false);
		}
	}

	private void UpdateIsSpeakingIndicator()
	{
		if (!PlayerComponent.IsValid() || !IsSpeakingIndicator.IsValid())
		{
			return;
		}

		bool isSpeaking = false;
		// The local player's speaking state mirrors the HUD's own speaking indicator.
		if (LobbyMember.IsLocal)
		{
			if (PlayerHudController.Instance.IsValid())
			{
				isSpeaking = PlayerHudController.Instance.IsSpeakingIndicator.Visible;
			}
		}
		else
		{
			// Remote players count as speaking while their component reports voice data.
			isSpeaking = PlayerComponent.HasVoiceData;
			if (!isSpeaking && LobbyMember != null && LobbyMember.IsLocal) {
			    isSpeaking = Network.VoiceManager.IsPushToTalkActive();
			}
		}

		// Speaking shows at full white; otherwise the indicator falls back to quarter opacity.
		IsSpeakingIndicator.Modulate = isSpeaking ? Colors.White : HalfTransparent;
	}
}
