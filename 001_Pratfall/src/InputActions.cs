/*
 * Builds a cache of rebindable input actions from a fixed table of raw action names, for use by
 * input settings. `Setup` walks `AllActions` in order, drops names that start with an ignored
 * prefix, and pairs each remaining name with a display label. `GetInputActionName` produces that
 * label from a hand-written override when one exists, and otherwise from a snake-case to title
 * conversion. The `StringName` fields hold the same raw names for use in code, and
 * `CachedActionNames` stays empty until `Setup` runs.
 */
using System;
using System.Collections.Generic;
using Godot;

// Keep in sync with project.godot input_settings
public static class InputActions
{
	/// <summary>
	/// Any action whose raw name begins with one of these is left out of `CachedActionNames`, so
	/// "ui_accept", "debug_toggle_hud" and "_rotate" are all excluded.
	/// </summary>
	public static readonly string[] IgnoreActionNamesStartWith = ["ui_", "debug_", "_"];

	/// <summary>
	/// Filled only by `Setup`, in the same order as `AllActions`; 32 is just the starting capacity
	/// and the list grows past it.
	/// </summary>
	public static readonly List<InputSettingsAction> CachedActionNames = new(32);

	/// <summary>
	/// Keyed by raw action name, and checked before the generic title conversion, so "catch" is
	/// shown as "Catch (hold)" and not "Catch".
	/// </summary>
	private static readonly Dictionary<string, string> InputActionNameOverrides = new()
	{
		{ "primary_action", "Use / Eat (hold)" },
		{ "drop_item", "Drop / Throw (hold)" },
		{ "spectator_previous", "Spectate Previous Player" },
		{ "spectator_next", "Spectate Next Player" },
		{ "catch", "Catch (hold)" },
		{ "ping", "Ping A Point" },
		{ "honk", "Squeeze Dog Toy" },
		{ "throw_flare", "Throw Glowstick" },
	};

	// ReSharper disable once InconsistentNaming
	public static (string, string)[] AllActions =
	[
		("ui_accept", "Ui Accept"),
		("ui_cancel", "Ui Cancel"),
		("ui_focus_next", "Ui Focus Next"),
		("ui_focus_prev", "Ui Focus Prev"),
		("ui_left", "Ui Left"),
		("ui_right", "Ui Right"),
		("ui_up", "Ui Up"),
		("ui_down", "Ui Down"),
		("move_left", "Move Left"),
		("move_right", "Move Right"),
		("move_forward", "Move Forward"),
		("move_backward", "Move Backward"),
		("primary_action", "Primary Action"),
		("sprint", "Sprint"),
		("sprint_toggle", "Sprint Toggle"),
		("jump", "Jump"),
		("interact", "Interact"),
		("drop_item", "Drop Item"),
		("emote", "Emote"),
		("spectator_previous", "Spectator Previous"),
		("spectator_next", "Spectator Next"),
		("debug_window_increase_size", "Debug Window Increase Size"),
		("debug_window_fullscreen", "Debug Window Fullscreen"),
		("_rotate", " Rotate"),
		("_toggle_pause_menu", " Toggle Pause Menu"),
		("look_left", "Look Left"),
		("look_right", "Look Right"),
		("look_up", "Look Up"),
		("look_down", "Look Down"),
		("catch", "Catch"),
		("catch_toggle", "Catch Toggle"),
		("throw_flare", "Throw Flare"),
		("debug_toggle_freeflycam", "Debug Toggle Freeflycam"),
		("ui_listen_cancel", "Ui Listen Cancel"),
		("item_select_next", "Item Select Next"),
		("item_select_previous", "Item Select Previous"),
		("item_select_1", "Item Select 1"),
		("item_select_2", "Item Select 2"),
		("item_select_3", "Item Select 3"),
		("item_stash", "Item Stash"),
		("use_pickaxe", "Use Pickaxe"),
		("ping", "Ping"),
		("ui_reset_option", "Ui Reset Option"),
		("honk", "Honk"),
		("debug_toggle_hud", "Debug Toggle Hud"),
		("ui_reset_category_option", "Ui Reset Category Option"),
		("debug_reload_editor_data", "Debug Reload Editor Data"),
		("spectate_zoom_in", "Spectate Zoom In"),
		("spectate_zoom_out", "Spectate Zoom Out"),
		("debug_reload_level", "Debug Reload Level"),
		("debug_change_language", "Debug Change Language"),
		("ui_tab_next", "Ui Tab Next"),
		("ui_tab_prev", "Ui Tab Prev"),
		("ui_scroll_up", "Ui Scroll Up"),
		("ui_scroll_down", "Ui Scroll Down"),
		("push_to_talk", "Push To Talk"),
		("ui_accept_late_join", "Ui Accept Late Join"),
		("ui_decline_late_join", "Ui Decline Late Join")
	];
#region Godot.Bridge.BridgeGenerator.InputActions.snippet
	/// <summary>
	/// Each field wraps the same raw name as the matching `AllActions` entry. The ones with ignored
	/// prefixes can still be used as action names in code even though `Setup` never caches them.
	/// </summary>
	public static readonly StringName UiAccept = new("ui_accept");
	public static readonly StringName UiCancel = new("ui_cancel");
	public static readonly StringName UiFocusNext = new("ui_focus_next");
	public static readonly StringName UiFocusPrev = new("ui_focus_prev");
	public static readonly StringName UiLeft = new("ui_left");
	public static readonly StringName UiRight = new("ui_right");
	public static readonly StringName UiUp = new("ui_up");
	public static readonly StringName UiDown = new("ui_down");
	public static readonly StringName MoveLeft = new("move_left");
	public static readonly StringName MoveRight = new("move_right");
	public static readonly StringName MoveForward = new("move_forward");
	public static readonly StringName MoveBackward = new("move_backward");
	public static readonly StringName PrimaryAction = new("primary_action");
	public static readonly StringName Sprint = new("sprint");
	public static readonly StringName SprintToggle = new("sprint_toggle");
	public static readonly StringName Jump = new("jump");
	public static readonly StringName Interact = new("interact");
	public static readonly StringName DropItem = new("drop_item");
	public static readonly StringName Emote = new("emote");
	public static readonly StringName SpectatorPrevious = new("spectator_previous");
	public static readonly StringName SpectatorNext = new("spectator_next");
	public static readonly StringName DebugWindowIncreaseSize = new("debug_window_increase_size");
	public static readonly StringName DebugWindowFullscreen = new("debug_window_fullscreen");
	/// <summary>
	/// The leading underscore matches the "_" prefix, so this action and `TogglePauseMenu` are kept
	/// out of the settings cache.
	/// </summary>
	public static readonly StringName Rotate = new("_rotate");
	public static readonly StringName TogglePauseMenu = new("_toggle_pause_menu");
	public static readonly StringName LookLeft = new("look_left");
	public static readonly StringName LookRight = new("look_right");
	public static readonly StringName LookUp = new("look_up");
	public static readonly StringName LookDown = new("look_down");
	public static readonly StringName Catch = new("catch");
	public static readonly StringName CatchToggle = new("catch_toggle");
	public static readonly StringName ThrowFlare = new("throw_flare");
	public static readonly StringName DebugToggleFreeflycam = new("debug_toggle_freeflycam");
	public static readonly StringName UiListenCancel = new("ui_listen_cancel");
	public static readonly StringName ItemSelectNext = new("item_select_next");
	public static readonly StringName ItemSelectPrevious = new("item_select_previous");
	public static readonly StringName ItemSelect1 = new("item_select_1");
	public static readonly StringName ItemSelect2 = new("item_select_2");
	public static readonly StringName ItemSelect3 = new("item_select_3");
	public static readonly StringName ItemStash = new("item_stash");
	public static readonly StringName UsePickaxe = new("use_pickaxe");
	public static readonly StringName Ping = new("ping");
	public static readonly StringName UiResetOption = new("ui_reset_option");
	public static readonly StringName Honk = new("honk");
	public static readonly StringName DebugToggleHud = new("debug_toggle_hud");
	public static readonly StringName UiResetCategoryOption = new("ui_reset_category_option");
	public static readonly StringName DebugReloadEditorData = new("debug_reload_editor_data");
	public static readonly StringName SpectateZoomIn = new("spectate_zoom_in");
	public static readonly StringName SpectateZoomOut = new("spectate_zoom_out");
	public static readonly StringName DebugReloadLevel = new("debug_reload_level");
	public static readonly StringName DebugChangeLanguage = new("debug_change_language");
	public static readonly StringName UiTabNext = new("ui_tab_next");
	public static readonly StringName UiTabPrev = new("ui_tab_prev");
	public static readonly StringName UiScrollUp = new("ui_scroll_up");
	public static readonly StringName UiScrollDown = new("ui_scroll_down");
	public static readonly StringName PushToTalk = new("push_to_talk");
	public static readonly StringName UiAcceptLateJoin = new("ui_accept_late_join");
	public static readonly StringName UiDeclineLateJoin = new("ui_decline_late_join");
#endregion

	/// <summary>
	/// Can be called again safely: the cache is rebuilt from scratch each time, not appended to.
	/// </summary>
	public static void Setup()
	{
		// Clearing first keeps a second call from adding every action a second time.
		CachedActionNames.Clear();
		foreach (var action in AllActions)
		{
			var inputActionName = action.Item1;
			var inputSettingsActionName = new StringName(inputActionName);
			// The display label comes from the raw name via the override table, not from the
			// second element of the tuple.
			var inputSettingsDisplayName = GetInputActionName(inputActionName);

			var skip = false;
			// The first matching prefix ends the scan; "use_pickaxe" matches none of "ui_",
			// "debug_" or "_" and is kept, while "ui_tab_next" matches "ui_" and is skipped.
			foreach (var ignoredPrefix in IgnoreActionNamesStartWith)
			{
				if (!inputActionName.StartsWith(ignoredPrefix))
				{
					continue;
				}
				skip = true;
				break;
			}
			// A flag is needed because a `continue` inside the inner loop would only move on to
			// the next prefix, not the next action.
			if (skip)
			{
				continue;
			}
			CachedActionNames.Add(new InputSettingsAction(inputSettingsActionName, inputSettingsDisplayName));
		}
	}

	/// <summary>
	/// Returns a new `StringName` on each call; an override, when present, replaces the converted
	/// name entirely.
	/// </summary>
	public static StringName GetInputActionName(string inputActionName)
	{
		if (InputActionNameOverrides.TryGetValue(inputActionName, out var inputSettingsDisplayName))
		{
			return new StringName(inputSettingsDisplayName);
		}
		// With no override, the raw name goes through the `SnakeToTitle` extension, so
		// "item_stash" gets its label from that conversion.
		return new StringName(inputActionName.SnakeToTitle());
	}
}
