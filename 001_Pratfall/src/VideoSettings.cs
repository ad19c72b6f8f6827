using System.Text.Json.Serialization;
using Godot;

/// <summary>
/// Persisted display options; each Apply method pushes one of them into the game window handed to
/// SettingsManager.Setup.
/// </summary>
public class VideoSettings
{
    [JsonIgnore]
    public VideoSettings Defaults => _defaults;

    private static readonly VideoSettings _defaults = new();

    public WindowMode WindowMode { get; set; } = WindowMode.Fullscreen;
    public bool VSync { get; set; } = true;
    /// <summary>
    /// Frame cap used only while VSync is off.
    /// </summary>
    public int MaxFps { get; set; } = 144;
    /// <summary>
    /// Factor of the window size the 3D scene is rendered at, e.g. 0.5 renders at half size.
    /// </summary>
    public float ResolutionScaleFactor { get; set; } = 1.0f;
    public float UIScale { get; set; } = 1.0f;
    public float Brightness { get; set; } = 1.0f;
    public Antialiasing Antialiasing { get; set; } = Antialiasing.Fxaa;
    /// <summary>
    /// Only stored and saved; no Apply method for it.
    /// </summary>
    public FoliageDensity FoliageDensity { get; set; } = FoliageDensity.High;

    public void Apply(bool isInitialApply = false)
    {
        ApplyWindowMode();
        ApplyVSync();
        ApplyResolutionScaleFactor();
        ApplyUIScale();
        ApplyBrightness();
        ApplyAntialiasing();
    }

    /// <summary>
    /// Fullscreen is the exclusive mode; Borderless is Godot's borderless fullscreen window.
    /// </summary>
    public void ApplyWindowMode()
    {
        SettingsManager.Window.Mode = WindowMode switch
        {
            WindowMode.Fullscreen => Window.ModeEnum.ExclusiveFullscreen,
            WindowMode.Borderless => Window.ModeEnum.Fullscreen,
            _ => Window.ModeEnum.Windowed,
        };
    }

    /// <summary>
    /// Also sets the frame cap: none with VSync on, MaxFps with it off.
    /// </summary>
    public void ApplyVSync()
    {
        DisplayServer.WindowSetVsyncMode(VSync ? DisplayServer.VSyncMode.Enabled : DisplayServer.VSyncMode.Disabled,
            SettingsManager.Window.GetWindowId());
        Engine.MaxFps = VSync ? 0 : MaxFps;
    }

    public void ApplyResolutionScaleFactor()
    {
        SettingsManager.Window.Scaling3DScale = ResolutionScaleFactor;
    }

    public void ApplyUIScale()
    {
        SettingsManager.Window.ContentScaleFactor = UIScale;
    }

    /// <summary>
    /// Brightness is the adjustment of the world's environment, so it takes effect only while a
    /// world with an environment is shown.
    /// </summary>
    public void ApplyBrightness()
    {
        Environment environment = SettingsManager.Window.FindWorld3D()?.Environment;
        if (environment == null)
            return;

        environment.AdjustmentEnabled = true;
        environment.AdjustmentBrightness = Brightness;
    }

    /// <summary>
    /// One method at a time: the screen-space filters, TAA and the MSAA levels exclude each other.
    /// The engine's edge filter besides FXAA is SMAA, which Snaa stands for.
    /// </summary>
    public void ApplyAntialiasing()
    {
        Window window = SettingsManager.Window;

        window.ScreenSpaceAA = Antialiasing switch
        {
            Antialiasing.Fxaa => Viewport.ScreenSpaceAAEnum.Fxaa,
            Antialiasing.Snaa => Viewport.ScreenSpaceAAEnum.Smaa,
            _ => Viewport.ScreenSpaceAAEnum.Disabled,
        };

        window.UseTaa = Antialiasing == Antialiasing.Taa;

        window.Msaa3D = Antialiasing switch
        {
            Antialiasing.Msaa2X => Viewport.Msaa.Msaa2X,
            Antialiasing.Msaa4X => Viewport.Msaa.Msaa4X,
            Antialiasing.Msaa8X => Viewport.Msaa.Msaa8X,
            _ => Viewport.Msaa.Disabled,
        };
    }

    /// <summary>
    /// The size the 3D scene is rendered at: the window size times ResolutionScaleFactor.
    /// </summary>
    public Vector2I GetRenderResolution()
    {
        Vector2I windowSize = SettingsManager.Window.Size;
        return new Vector2I(Mathf.RoundToInt(windowSize.X * ResolutionScaleFactor),
            Mathf.RoundToInt(windowSize.Y * ResolutionScaleFactor));
    }
}
