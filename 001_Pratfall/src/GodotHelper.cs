/*
 * Static Godot helpers that compare packed scenes and lazily cache the project name and the
 * current rendering method.
 */
using Godot;

public static class GodotHelper {
	public static readonly StringName ProjectNameSettingsPath = new("application/config/name");
	public static readonly StringName ProjectVersionSettingsPath = new("application/config/version");
	private readonly static StringName AudioBusLayoutPath = new("audio/buses/default_bus_layout");
	private static string _cachedProjectName = null;
	private static string _cachedRendererMethod = null;
	private static GodotRenderer _cachedRenderer;

	public static bool ComparePackedScenes(PackedScene a, PackedScene b) {
		try {
			// Equal references or equal resource paths count as the same scene; a null on only one
			// side throws inside the try and yields false.
			return a == b || a.ResourcePath == b.ResourcePath;
		} catch { return false; }
	}

	public static string ProjectName {
		get {
			// An empty name is not kept as a cached value, so it is read again on every call.
			if (string.IsNullOrEmpty(_cachedProjectName)) {
				_cachedProjectName = ProjectSettings.GetSettingWithOverride(ProjectNameSettingsPath).AsString();
			}
			return _cachedProjectName;
		}
	}
	
	public static GodotRenderer GetRenderer() {
		if (string.IsNullOrEmpty(_cachedRendererMethod)) {
			_cachedRendererMethod = RenderingServer.GetCurrentRenderingMethod();
			// An unrecognized method string keeps the previous renderer, which is the enum default
			// at first; because the method string is now cached, it is never queried again.
			_cachedRenderer = _cachedRendererMethod switch {
				"forward_plus" => GodotRenderer.ForwardPlus,
				"mobile" => GodotRenderer.Mobile,
				"gl_compatibility" => GodotRenderer.Compatibility,
				_ => _cachedRenderer,
				};
		}
		return _cachedRenderer;
	}

	public static void ReloadAudioBusLayout() {
	}
}
