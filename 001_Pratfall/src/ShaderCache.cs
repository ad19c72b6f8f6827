/*
 * Decides whether shaders need precompiling by comparing a stored JSON fingerprint of engine
 * version, renderer and GPU with the current one. MarkCompiled stores the current fingerprint.
 * Only the Compatibility renderer ever reports a need.
 */
using Godot;

public static class ShaderCache {
	private const string ShaderCachePath = "user://shader_cache";
	private const string ShaderCacheVersionFile = "user://shader_cache/qh_version.json";

	public static bool NeedsPrecompile() {
		if (GodotHelper.GetRenderer() != GodotRenderer.Compatibility) return false;
		if (!FileAccess.FileExists(ShaderCacheVersionFile)) return true;
		using var file = FileAccess.Open(ShaderCacheVersionFile, FileAccess.ModeFlags.Read);
		if (file is null) return true;
		var content = file.GetAsText();
		// Both sides come from identical Stringify arguments, so any changed field makes the text
		// differ and forces a precompile.
		var current = Json.Stringify(GetShaderFingerprint(), "", true);
		return content != current;
	}

	public static void MarkCompiled() {
		using var file = FileAccess.Open(ShaderCacheVersionFile, FileAccess.ModeFlags.Write);
		// If the file cannot be opened nothing is stored, and NeedsPrecompile keeps returning
		// true.
		if (file is null) return;
		file.StoreString(Json.Stringify(GetShaderFingerprint(), "", true));
	}

	public static Godot.Collections.Dictionary GetShaderFingerprint() => new() {
		["godot"] = Game.Version.GetEngineVersion(),
		["renderer"] = ProjectSettings.GetSetting("rendering/renderer/rendering_method").AsString(),
		["gpu_name"] = RenderingServer.GetVideoAdapterName(),
		["gpu_vendor"] = RenderingServer.GetVideoAdapterVendor(),
		["gpu_api_version"] = RenderingServer.GetVideoAdapterApiVersion(),
	};

	public static void ClearShaderCache() {
		var dir = ShaderCache.GetShaderCachePath();
		if (!DirAccess.DirExistsAbsolute(dir)) return;
		// The folder is recreated empty if the deletion removed it.
		FileHelper.DeleteDirectoryRecursive(dir);
		if (!DirAccess.DirExistsAbsolute(dir))
			DirAccess.MakeDirAbsolute(dir);
	}

	public static string GetShaderCachePath() => ShaderCachePath;
	public static string GetShaderCachePathGlobalized() => ProjectSettings.GlobalizePath(GetShaderCachePath());
}
