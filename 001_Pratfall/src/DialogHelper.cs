/*
 * Opens localized yes/no confirmation dialogs through the shared DialogUIViewController and acts
 * only when the player confirms; a "no" does nothing. Quitting shuts the network down and then
 * quits with a delay, going back to the main menu only shuts the network down as leaving the
 * lobby, and going back to the park restarts the level. The first two keep the dialog open after
 * confirming, while the park dialog closes.
 */
using Godot;
using System;

public static class DialogHelper
{
	public static void ShowQuitGameDialog()
	{
		var dialogShowOptions = new DialogUIShowOptions
		{
			Title = Localization.DialogQuitTitleText,
			Message = Localization.DialogQuitText,
			OkButtonText = Localization.DialogYesText,
			CancelButtonText = Localization.DialogNoText,
			StayOpenOnOk = true
		};
		DialogUIViewController.Instance.Show(dialogShowOptions, (result) =>
		{
			if (result)
			{
				// 退出游戏
				Network.Instance.Shutdown(NetworkShutdownReason.LeavingGame);
				// The network is shut down first, and the 0.5 passed to Game.Quit is a delay
				// before the game exits.
				Game.Quit(0, 0.5f);
			}
		});
	}

	public static void ShowBackToMainMenuDialog()
	{
		var dialogShowOptions = new DialogUIShowOptions
		{
			Title = Localization.DialogBackToMainMenuTitleText,
			Message = Localization.DialogBackToMainMenuText,
			OkButtonText = Localization.DialogYesText,
			CancelButtonText = Localization.DialogNoText,
			StayOpenOnOk = true
		};

		DialogUIViewController.Instance.Show(dialogShowOptions, (result) =>
		{
			if (result)
			{
				// 退出世界
				Network.Instance.Shutdown(NetworkShutdownReason.LeavingLobby);
			}
		});
	}

	public static void ShowBackToParkDialog(Action onGoBack = null)
	{
		var dialogShowOptions = new DialogUIShowOptions
		{
			Title = Localization.DialogBackToParkTitleText,
			Message = string.Empty,
			OkButtonText = Localization.DialogYesText,
			CancelButtonText = Localization.DialogNoText,
			StayOpenOnOk = false
		};

		DialogUIViewController.Instance.Show(dialogShowOptions, (result) =>
		{
			if (result)
			{
				// The optional caller action runs before the restart is announced.
				onGoBack?.Invoke();

				// The restart is sent with false both on the local event bus and reliably over the
				// network, so local listeners and other peers get the same signal.
				GameEventBus.Instance.SendEvent(GameplayTags.Game_Restart, new GameEvent<bool>(false));
				Network.EventManager.SendEvent(Constants.EventIdGameRestart, new NetworkEvent<bool>(false), NetworkMessageSendOption.Reliable);
				// Level 0 is requested only after the loading screen reports it is shown, and only
				// if the LevelManager is still valid.
				LoadingScreenManager.Instance.ShowLoadingScreen(true, () =>
				{
					if (LevelManager.Instance.IsValid()) LevelManager.Instance.RequestLevelLoad(0);
				});
			}
			return;
		});
	}
}
