/*
 * On the host, watches all players each frame and, once every player is dead without a checkpoint,
 * either revives them all at a respawn point (while the hydrant-checkpoint revive count allows) or
 * starts a game over. Revives wait until every player has stopped moving. Game over waits for
 * stillness plus GameOverDelay, with Timeout as an upper bound and the pause action as a skip.
 * FinishGameOver rechecks deaths before showing and broadcasting the failure screen, and other
 * clients show it when the network event arrives.
 */
using Godot;
using Pratfall;

[RequireComponent<NetworkComponent>]
[GlobalClass]
public partial class GameOverOnAllPlayersDeadComponent : Node, IComponent
{
	[Export] public float GameOverDelay = 2f;
	/// <summary>
	/// Compared squared against each player's velocity: 0.5 gives 0.25, so a player with a squared
	/// speed above 0.25 counts as moving.
	/// </summary>
	[Export] public float MinVelocity = 0.5f;
	/// <summary>
	/// Seconds after game over starts before FinishGameOver runs, even if players never come to
	/// rest.
	/// </summary>
	[Export] public float Timeout = 20f;
	
	private bool _gameOver = false;
	private bool _isFinished = false;
	private JobHandle _timeoutJob;
	private JobHandle _gameOverJob;
	/// <summary>
	/// -1 means unlimited revives. A positive value is decremented once per group revive, and 0
	/// leads to game over.
	/// </summary>
	private int _fullRevivesLeft = 0;

	public void OnReady()
	{
		Entity.NetworkComponent.OnNetworkEventReceived += OnNetworkEventReceived;
	}

	public void OnStart()
	{
		// Determine how many full revives we have and set
		// the number of full revives remaining accordingly
		var checkpoint = CustomGameManager.GetGameSettings<CustomGameSettingsCheckPointAtHydrant>(
			CustomGameSettings.CheckpointAtHydrant,
			CustomGameSettingsCheckPointAtHydrant.Off);
		// Any value outside these cases leaves the count unchanged.
		switch (checkpoint)
		{
			case CustomGameSettingsCheckPointAtHydrant.Off:
				_fullRevivesLeft = 0;
				break;
			case CustomGameSettingsCheckPointAtHydrant.One:
				_fullRevivesLeft = 1;
				break;
			case CustomGameSettingsCheckPointAtHydrant.Two:
				_fullRevivesLeft = 2;
				break;
			case CustomGameSettingsCheckPointAtHydrant.Three:
				_fullRevivesLeft = 3;
				break;
			case CustomGameSettingsCheckPointAtHydrant.Four:
				_fullRevivesLeft = 4;
				break;
			case CustomGameSettingsCheckPointAtHydrant.Five:
				_fullRevivesLeft = 5;
				break;
			case CustomGameSettingsCheckPointAtHydrant.Infinite:
				_fullRevivesLeft = -1;
				break;
		}
	}

	public void OnDestroy()
	{
		// Mirrors the subscription in OnReady, so the handler does not outlive this node.
		Entity.NetworkComponent.OnNetworkEventReceived -= OnNetworkEventReceived;
	}
	
	private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
	{
		// Non-host clients learn the outcome here, and the bool carries success.
		if (eventId == Constants.EventIdGameOver)
		{
			var data = eventData.GetEvent<NetworkEvent<bool>>();
			ShowGameOver(data.Value);
		}
	}
	
	public void Reset()
	{
		_gameOver = false;
		_isFinished = false;
		Job.Cancel(ref _timeoutJob);
		Job.Cancel(ref _gameOverJob);
	}
	private void ShowGameOver(bool success)
	{
		GameOverUIController.Instance.Show(success);
	}

	private bool AreAllPlayersDead()
	{
		if (!GodotExtensions.IsValid(PlayerManager.Instance))
		{
			return false;
		}
		
		foreach (var player in PlayerManager.Instance.GetAllPlayer())
		{
			// A living player or one holding a checkpoint blocks game over, and invalid players
			// are skipped.
			if (GodotExtensions.IsValid(player) && (!player.DeathComponent.IsDead() || player.PlayerCheckpointComponent.HasCheckpoint))
			{
				return false;
			}
		}

		// An empty player list returns false, so a game with no players never ends.
		return PlayerManager.Instance.GetAllPlayer().Count > 0;
	}

	private bool AreAllPlayersStill()
	{
		foreach (var player in PlayerManager.Instance.GetAllPlayer())
		{
			if (player.LinearVelocity.LengthSquared() > MinVelocity * MinVelocity)
			{
				return false;
			}
		}

		return true;
	}

	private void ReviveAllPlayers()
	{
		if (!GodotExtensions.IsValid(PlayerManager.Instance))
		{
			return;
		}
		
		// Find the respawn position. This starts at the spawn position and moves
		// to the revive point of each activated flag pole that lies below it
		var respawnPosition = new Vector3(0, 0, 0);
		if (GodotExtensions.IsValid(PlayerSpawnManager.Instance))
		{
			respawnPosition = PlayerSpawnManager.Instance.GlobalPosition;
		}
		
		foreach (var node in NodeInstanceRegistry.Instance.GetInstances(typeof(BiomeFlagPoleComponent)))
		{
			if (node is not BiomeFlagPoleComponent flagPole)
				continue;
			
			// Each accepted pole's revive point becomes the new reference height, so a later pole
			// must lie below that point to replace it.
			if (!GodotExtensions.IsValid(flagPole) || 
			    !flagPole.IsActivated ||
				flagPole.GlobalPosition.Y >= respawnPosition.Y ||
				!GodotExtensions.IsValid(flagPole.Entity.InteractableReviveAllComponent))
				
				continue;
			
			respawnPosition = flagPole.Entity.InteractableReviveAllComponent.RevivePoint.GlobalPosition;
		}
		
		foreach (var player in PlayerManager.Instance.GetAllPlayer())
		{
			if (!GodotExtensions.IsValid(player) ||
				!GodotExtensions.IsValid(player.PlayerReviveComponent) ||
				!player.DeathComponent.IsDead()) 
				continue;
			
			player.PlayerReviveComponent.RequestRevive(respawnPosition,
				150, true, false);
		}
	}
	
	public override void _Process(double delta)
	{
		base._Process(delta);
		
		if (WinGameOnDeathComponent.IsWinning)
		{
			return;
		}

		// Only the host can trigger game over
		if (Entity.NetworkComponent.HasAuthority())
		{
			if (!_gameOver && AreAllPlayersDead())
			{
				// If players are still moving, nothing happens this frame and the check repeats on
				// the next one.
				if (_fullRevivesLeft == -1 || _fullRevivesLeft > 0)
				{
					// Attempt to revive all players, but only if they've stopped
					// moving. 
					if (AreAllPlayersStill())
					{
						// _fullRevivesLeft = -1 means infinite revives, else decrement
						if (_fullRevivesLeft != -1)
						{
							_fullRevivesLeft--;
						}
						ReviveAllPlayers();
					}
				}
				else
				{
					_gameOver = true;
					_isFinished = false;
					// Guarantees FinishGameOver runs even if the stillness check below never
					// passes.
					_timeoutJob = WaitJob.Create(_ => FinishGameOver(), Timeout);
				}
			}

			if (!_isFinished && _gameOver)
			{
				// Check if players are still
				if (AreAllPlayersStill())
				{
					// Setting this first makes the delayed job get scheduled only once.
					_isFinished = true;
					_gameOverJob = WaitJob.Create(_ => FinishGameOver(), GameOverDelay);
				}

				// Pausing skips the remaining wait.
				if (Input.IsActionJustPressed(InputActions.TogglePauseMenu))
				{
					_isFinished = true;
					FinishGameOver();
				}
			}
		}
	}

	private void FinishGameOver()
	{
		Job.Cancel(ref _timeoutJob);
		Job.Cancel(ref _gameOverJob);
		
		// Rechecks because a player may have been revived or gained a checkpoint during the wait.
		// If so, Reset re-arms detection.
		if (AreAllPlayersDead())
		{
			ShowGameOver(false);
			Entity.NetworkComponent.SendEvent(Constants.EventIdGameOver,
				new NetworkEvent<bool>(false),
				NetworkMessageSendOption.Reliable);
		}
		else
		{
			Reset();
		}
	}
	
	// For use by other components to trigger game over
	public void TriggerGameOverFromOutside(bool success)
	{
		ShowGameOver(success);
		Entity.NetworkComponent.SendEvent(Constants.EventIdGameOver,
			new NetworkEvent<bool>(success),
			NetworkMessageSendOption.Reliable);
	}
}
