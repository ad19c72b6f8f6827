/*
 * Passes error-reporting settings, the user id and a context dictionary to the engine's main loop
 * object by setting its properties and calling its methods by name. Each method fetches the main
 * loop and acts only when it passes IsValid; otherwise the call does nothing. UpdateContext
 * rebuilds one shared dictionary from lobby and mod state and hands it to SetContext, which reuses
 * one shared two-slot argument array.
 */
using Godot;
using Godot.Collections;

public static class SentryHelper
{
	private static readonly StringName SentryEnabledName = new("sentry_enabled");
	private static readonly StringName ModdingEnabledName = new("modding_enabled");
	private static readonly StringName SentryShutdownMethod = new("_shutdown");
	private static readonly StringName SentrySetUserIdMethod = new("_set_user_id");
	private static readonly StringName SentrySetContextMethod = new("_set_context");
	/// <summary>
	/// Shared by every SetContext call: slot 0 holds the context name and slot 1 the dictionary.
	/// </summary>
	private static readonly Variant[] SentrySetContextParams = new Variant[2];
	private static readonly StringName SentryContextName = new("QUAD HEAD");
	private static readonly Dictionary SentryContextContent = new();
	private static readonly Variant SentryIsHostKey = new StringName("is_host");
	private static readonly Variant SentryLobbyMembersKey = new StringName("lobby_members");
	private static readonly Variant SentryPlayerIndexKey = new StringName("player_index");
	private static readonly Variant SentryModCountKey = new StringName("mods_count");

	public static void Shutdown()
	{
		MainLoop mainLoop = Engine.GetMainLoop();
		if (mainLoop.IsValid())
		{
			mainLoop.Call(SentryShutdownMethod);
		}
	}

	public static void SetEnabled(bool isEnabled)
	{
		MainLoop mainLoop = Engine.GetMainLoop();
		if (mainLoop.IsValid())
		{
			// Reporting stays off whenever BuildHelper.IsValid() returns false, whatever the
			// caller passes.
			mainLoop.Set(SentryEnabledName, isEnabled && BuildHelper.IsValid());
		}
	}

	public static void SetModdingEnabled(bool isEnabled)
	{
		MainLoop mainLoop = Engine.GetMainLoop();
		if (mainLoop.IsValid())
		{
			mainLoop.Set(ModdingEnabledName, isEnabled);
		}
	}

	public static void SetUserId(string userId)
	{
		// Null or empty ids return early, so an id set earlier is not replaced by a blank one.
		if (string.IsNullOrEmpty(userId))
		{
			return;
		}
		MainLoop mainLoop = Engine.GetMainLoop();
		if (mainLoop.IsValid())
		{
			mainLoop.Call(SentrySetUserIdMethod, userId);
		}
	}

	public static void UpdateContext()
	{
		// Any exception while reading lobby or mod state is swallowed, and the context sent last
		// time stays in place.
		try
		{
			// The dictionary is shared across calls, so it is cleared before the keys are added
			// again.
			SentryContextContent.Clear();
			SentryContextContent.Add(SentryIsHostKey, Network.LobbyManager.IsLobbyOwner);
			SentryContextContent.Add(SentryLobbyMembersKey, Network.LobbyManager.LobbyMembers.Count);
			// The value is -1 when there is no local lobby member.
			SentryContextContent.Add(SentryPlayerIndexKey, Network.LobbyManager.LocalLobbyMember?.Index ?? -1);
			SentryContextContent.Add(SentryModCountKey, ModManager.EnabledModCount);
			SetContext(SentryContextName, SentryContextContent);
		}
		catch { }
	}

	private static void SetContext(StringName key, Dictionary context)
	{
		MainLoop mainLoop = Engine.GetMainLoop();
		if (mainLoop.IsValid())
		{
			SentrySetContextParams[0] = key;
			SentrySetContextParams[1] = context;
			mainLoop.Call(SentrySetContextMethod, SentrySetContextParams);
		}
	}
}
