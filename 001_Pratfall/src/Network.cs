/*
 * A Godot node that hosts the networking layer: static managers shared across the game are driven
 * from its lifecycle callbacks, with per-frame polling in OnUpdate and timeout checks, voice,
 * updates and flushing in OnPhysicsUpdate. SetupConfig and SetupPlatform fill the static Config,
 * ConnectionManager and LobbyManager. Until a lobby manager is set and in a lobby, the physics
 * step skips updates and flushing. Shutdown cleans the managers up in a fixed order and then
 * publishes a ShutdownComplete signal.
 */
using System;
using Godot;

public partial class Network : Node, ILifecycleHandler
{
	/// <summary>
	/// Godot resolves the deferred target by this name when the call runs, so renaming
	/// InvokeDeferred means changing this string as well.
	/// </summary>
	private readonly StringName _methodName = "InvokeDeferred";
	public static Network Instance;
	
	public static int          DebugLevel      { get; set; } = -1;
	/// <summary>
	/// This is false while LobbyManager is null, so it stays false until SetupPlatform has run and
	/// the lobby reports membership.
	/// </summary>
	public static bool         IsReady         => LobbyManager is { IsInLobby: true };
	public static bool         IsShuttingDown  { get; private set; }
	public static bool         AcceptNewConnections { get; private set; } = true;
	public static NetworkSignalBus SignalBus { get; } = new();
	public static NetworkConnectionHandshakeHandler HandshakeHandler { get; } = new();
	public static NetworkUpdateManager UpdateManager { get; } = new NetworkUpdateManager();
	public static NetworkComponentManager ComponentManager { get; } = new NetworkComponentManager();
	public static NetworkPrefabManager PrefabManager { get; } = new NetworkPrefabManager();
	public static NetworkCacheManager CacheManager { get; } = new NetworkCacheManager();
	public static NetworkSceneComponentManager SceneComponentManager { get; } = new NetworkSceneComponentManager();
	public static NetworkEventManager EventManager { get; } = new NetworkEventManager();
	public static NetworkMessageManager MessageManager { get; } =  new NetworkMessageManager();
	public static NetworkVoiceManager VoiceManager { get; } = new NetworkVoiceManager();

	public static NetworkConfig? Config { get; private set; }
	public static NetworkConnectionManagerBase? ConnectionManager { get; private set; }
	public static NetworkLobbyManagerBase? LobbyManager { get; private set; }

	[ExportGroup("Mappings")]
	[Export] public Node? GameRoot;

	public void OnEnterTree()
	{
		Instance = this;
	}

	public void OnReady()
	{
		// Godot processes lower priority values first, so this node's process step runs before
		// other nodes and its physics step runs after them, letting Flush send what others queued
		// in that tick.
		ProcessPriority = int.MinValue;
		ProcessPhysicsPriority = int.MaxValue;

		ComponentManager.Prepare();

		// The user can override this value via a runtime argument
		if (VoiceManager.EnableJitterBuffer)
		{
			// This can only turn the buffer off; if it was already disabled, the flag is not read.
			VoiceManager.EnableJitterBuffer = !SystemArguments.HasFlag("qh-disable-voice-buffer");
		}
	}

	public void Shutdown(NetworkShutdownReason reason)
	{
		// A second call that arrives while cleanup is still running returns at once.
		if (IsShuttingDown)
		{
			return;
		}
		IsShuttingDown = true;
		AcceptNewConnections = true;

		HandshakeHandler.Cleanup();
		ComponentManager.Cleanup();
		CacheManager.Cleanup();
		SceneComponentManager.Cleanup();
		UpdateManager.Cleanup();
		EventManager.Cleanup();
		VoiceManager.Cleanup();

		ConnectionManager?.Cleanup();
		LobbyManager?.Cleanup();

		IsShuttingDown = false;

		// The flag is cleared before publishing, so listeners already see IsShuttingDown as false.
		SignalBus.Publish(NetworkSignal.Create(NetworkSignalType.ShutdownComplete, reason));
	}

	public override void _Notification(int what)
	{
		ProcessNotification(what);
	}

	public static void SetupConfig(NetworkConfig config)
	{
		Config = config;

		// Check for debug level setting from args
		string logLevelArg = SystemArguments.GetArgFor("--network-debug-level");
		// If the argument is missing or is not an integer, DebugLevel keeps its previous value,
		// which starts at -1.
		if (int.TryParse(logLevelArg, out int logLevel))
		{
			DebugLevel = logLevel;
		}
		
	}

	public static void SetupPlatform(NetworkConnectionManagerBase connectionManager, NetworkLobbyManagerBase lobbyManager)
	{
		ConnectionManager = connectionManager;
		LobbyManager = lobbyManager;
	}

	/// <summary>
	/// Native is the platform's own backend (Steam); it and EOS are available once their client
	/// is running; EOS counts once its platform exists.
	/// </summary>
	public static bool IsConnectionBackendAvailable(NetworkBackendType backendType) => backendType switch
	{
		NetworkBackendType.Native => Steamworks.SteamClient.IsValid,
		NetworkBackendType.Eos => EosManager.Platform != null,
		_ => false,
	};


	public void OnUpdate(double delta)
	{
		ConnectionManager?.Poll();
		LobbyManager?.Update();
		try
		{
			EosManager.Update();
		}
		catch
		{
			
		}

	}
	
	public void OnPhysicsUpdate(double delta)
	{
		HandshakeHandler.CheckTimeout(delta);
		ComponentManager.CheckBlockedNetworkIds(delta);
		VoiceManager.FixedUpdate(delta);
		
		// Handshake timeouts, blocked ids and voice run on every tick, even outside a lobby;
		// network updates and flushing run only when IsReady is true.
		if (!IsReady) return;
		
		UpdateManager.NetworkUpdate(delta);

		ConnectionManager?.Flush();
	}
	
	public static void SetAcceptNewConnections(bool accept)
	{
		// Returning early on an unchanged value means the lobby manager is told only about real
		// changes.
		if (AcceptNewConnections == accept)
		{
			return;
		}

		AcceptNewConnections = accept;
		LobbyManager?.OnSetAcceptNewConnections(accept);
	}

	/// <summary>
	/// Queues the action through CallDeferred, so it runs at Godot's idle time on this node rather
	/// than inside the caller's frame.
	/// </summary>
	public void Schedule(Action action) => CallDeferred(_methodName, Callable.From(action));
	private void InvokeDeferred(Callable action) => action.Call();
}
