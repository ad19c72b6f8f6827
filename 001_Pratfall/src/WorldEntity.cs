/*
 * Sets up a level, which is either the hub or a run, and holds the level's network state. When the
 * node enters the tree it becomes the static Instance, applies the reverb setting to the Game bus,
 * listens for network events and sets rich presence. When it is ready it registers its network
 * variables. On the authority outside the hub, it also seeds the late-join values and a new run
 * session id; a change to that id updates the run id and sends analytics. A static, optional ring
 * buffer of timestamped operations is logged by OnUpdate when the time between two updates exceeds
 * three seconds.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Godot;
using MemoryPack;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using Godot.Collections;

[GlobalClass]
[Icon("res://addons/landavel_shared_code/editor/icons/entity.svg")]
public partial class WorldEntity : Node3D, IEntity, ILifecycleHandler
{
 
	/// <summary>
	/// Assigned in _EnterTree, so the most recently entered level replaces any earlier one.
	/// </summary>
	public static WorldEntity Instance;
	[Export] public bool ReverbEnabled = true;
	private static readonly StringName GameBusName = new StringName("Game");

	[Export] public AudioStreamPlayer WindAudio;
	[Export] public AudioStreamPlayer CaveAmbienceAudio;

	[Export] public int ReverbEffectIndex;

	[Export] public bool EnableStarvation = true;
	[Export] public bool IsHub = false;
	public bool GameHasEnded;

	public ulong TimeOfLevelLoad;

	public readonly NetworkVarBool IsLateJoining = new(false);
	public readonly NetworkVarVector3 LateJoinPosition = new(Vector3.Zero);
	
	/// <summary>
	/// Starts as null; the change handler parses it as a Guid, so only GUID strings are expected.
	/// </summary>
	private readonly NetworkVarString _sessionIdRun = new(null);


	public override void _Ready()
	{
		base._Ready();

		_lastOperationCheckTime = DateTime.UtcNow;
		NetworkComponent.RegisterVar(_sessionIdRun);
		NetworkComponent.RegisterVar(IsLateJoining);
		NetworkComponent.RegisterVar(LateJoinPosition);

		// Only the authority copies the late-join state from the manager; other peers get it
		// through the registered network variables.
		if (!IsHub && NetworkComponent.HasAuthority() && LateJoinManager.Instance.IsValid())
		{
			IsLateJoining.Value = LateJoinManager.Instance.IsLateSpawning;
			LateJoinPosition.Value = LateJoinManager.Instance.RevivePosition;
		}

		// The handler is attached before the authority assigns a value below. Guid.Parse throws if
		// the string is not a valid GUID.
		_sessionIdRun.OnValueChanged += (s) =>
		{
			GameController.Instance.SetRunSessionId(Guid.Parse(s));
			Analytics.Track("StartGame:PlayerNum", new AnalyticsPlayerNumData(PlayerManager.Instance.GetAllPlayer().Count, GameController.Instance.SessionId_Gameplay, GameController.Instance.SessionId_Run, ModManager.EnabledModCount), false);
			SentryHelper.UpdateContext();
		};
		if (!IsHub && NetworkComponent.HasAuthority())
		{
			_sessionIdRun.Value = Guid.NewGuid().ToString();
		}

		if (!IsHub)
		{
			CaveAmbienceAudio.Play();
		}
		else
		{
			GameModeManager.Instance.OnGameModeEnd(false);
			MusicManager.Instance.FadeToMusic(MusicType.Menu);
		}
		
		TimeOfLevelLoad = Time.GetTicksMsec();

		if (Player.LocalPlayer.IsValid())
		{
			Player.LocalPlayer.PlayerCameraComponent.UpdateCameraFar();
		}
	}

	public override void _EnterTree()
	{
		base._EnterTree();

		Instance = this;
		
		// Turns the effect at ReverbEffectIndex on the Game bus on or off for each level as it
		// enters the tree.
		AudioServer.SetBusEffectEnabled(AudioServer.GetBusIndex(GameBusName), ReverbEffectIndex, ReverbEnabled);
		// Paired with the unsubscribe in _ExitTree.
		Network.EventManager.OnNetworkEventReceived += OnNetworkEventReceived;

		if (IsHub)
		{
			Network.SetAcceptNewConnections(true);

			Game.Platform.SetRichPresence("steam_display", "#Hub");
		}
		else
		{
			Game.Platform.SetRichPresence("steam_display", "#RescuingDog");
			Game.Platform.SetRichPresence("depth", "0");
		}
	}

	private void OnNetworkEventReceived(ushort eventId, NetworkFrameEvent eventData)
	{
		if (eventId == Constants.EventIdGameRestart)
		{
			// The restart event carries a bool, which is forwarded unchanged with the Game_Restart
			// tag.
			var restartEvent = eventData.GetEvent<NetworkEvent<bool>>();
			GameEventBus.Instance.SendEvent(GameplayTags.Game_Restart, new GameEvent<bool>(restartEvent.Value));
		}
	}

	private static List<string> _operationHistory = new();
	private static int _maxOperationHistoryLength = 250;
	private static bool _enableOperationHistory = false;
	public static bool IsOperationsHistoryEnabled => _enableOperationHistory;
	private static int _lastOperationIndex = 0;

	/// <summary>
	/// Appends entries until 250 are stored, with the index following the count. After 250 appends
	/// the index wraps to 0, so entry 251 overwrites slot 0 (the oldest) and entry 252 overwrites
	/// slot 1. A dump therefore starts in the middle of the buffer, not at the oldest entry.
	/// </summary>
	public static void LogOperation(string operation)
	{
		if (_enableOperationHistory)
		{
			string timestampedOperation = DateTime.UtcNow.ToString("HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture) + " " + operation;

			if (_operationHistory.Count < _maxOperationHistoryLength)
			{
				_operationHistory.Add(timestampedOperation);
				_lastOperationIndex = (_lastOperationIndex + 1) % _maxOperationHistoryLength;
			}
			else
			{
				if (_lastOperationIndex >= 0 && _lastOperationIndex < _operationHistory.Count)
				{
					_operationHistory[_lastOperationIndex] = timestampedOperation;
				}
				_lastOperationIndex = (_lastOperationIndex + 1) % _maxOperationHistoryLength;
			}
		}
	}

	private DateTime _lastOperationCheckTime;
	private float _lifetime;

	public void OnUpdate(double delta)
	{
		if (_enableOperationHistory)
		{
			// During the first 10 seconds of accumulated delta, the call only resets the clock, so
			// slow frames while loading are not reported.
			if (_lifetime < 10)
			{
				_lifetime += (float)delta;
				_lastOperationCheckTime = DateTime.UtcNow;
				return;
			}
			
			// This compares wall-clock time, not delta. For example, with the previous call at
			// 12:00:00.000 and this one at 12:00:04.500, the gap is 4.5 s, which is over 3 s, so
			// the history is logged.
			if (DateTime.UtcNow - _lastOperationCheckTime > TimeSpan.FromSeconds(3))
			{
				// FOUND SOMETHING!
				string operationsString = "";
				foreach (var operation in _operationHistory)
				{
					operationsString += operation + ";";
				}
				
				Log.Always(operationsString, Log.LogLevel.Info);
				Log.Always("HANG START " + _lastOperationCheckTime.ToString("HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture), Log.LogLevel.Info);
				Log.Always("HANG END " + DateTime.UtcNow.ToString("HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture), Log.LogLevel.Info);
				Log.Error("NEW HANG FOR MORE THAN 3 SECONDS");
			}
			// Reset on every call, so each gap is measured from the previous update.
			_lastOperationCheckTime = DateTime.UtcNow;
		}
	}

	public override void _ExitTree()
	{
		base._ExitTree();

		Network.EventManager.OnNetworkEventReceived -= OnNetworkEventReceived;
	}

	public override void _Notification(int what)
	{
		this.ProcessNotification(what);
	}
}
