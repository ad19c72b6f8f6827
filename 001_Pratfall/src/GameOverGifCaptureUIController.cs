/*
 * Records a GIF of the player journey graph behind a fading loading overlay and shows where the
 * file is saved. Capture picks a logo for the current locale, turns on sub-viewport rendering,
 * fades the overlay in, starts the recorder and loads the graph. When loading finishes, the
 * recorder stops with the caller's callback, the overlay fades out and hides, and the capturing
 * flag clears.
 */
using System;
using Godot;

[GlobalClass]
public partial class GameOverGifCaptureUIController : Node
{
    public static GameOverGifCaptureUIController Instance;

    [Export] public SubViewport SubViewport;
    [Export] public CanvasLayer LoadingOverlay;
    [Export] public Control LoadingOverlayRoot;
    [Export] public Label PathLabel;
    [Export] public GifRecorder GifRecorder;
    [Export] public PlayerJourneyGraph JourneyGraph;
    [Export] public TextureRect LogoTexture;

    [Export] public Godot.Collections.Dictionary<string, Texture2D> LogoTextures;

    private readonly TaskQueue _tasks = new(TaskQueueUpdateMode.Job);
    /// <summary>
    /// Set by Capture and cleared only after the fade-out, so calls made during a capture are
    /// ignored and their callbacks never run.
    /// </summary>
    private bool _isCapturing;

    public override void _Ready()
    {
        base._Ready();
        Instance = this;
        SubViewport.RenderTargetUpdateMode = SubViewport.UpdateMode.Disabled;
        LoadingOverlay.Visible = false;
        JourneyGraph.PlayAudio = false;
    }

    public void Capture(Action<string> onComplete = null)
    {
        if (_isCapturing) return;
        _isCapturing = true;

        // The "en" entry is the fallback and must exist, or this lookup fails before the locale is
        // checked.
        var selectedLogo = LogoTextures["en"];
        if (LogoTextures.TryGetValue(SettingsManager.Current.General.Locale, out var logo))
            selectedLogo = logo;

        LogoTexture.Texture = selectedLogo;

        Analytics.Track("GifCapture", false);
        var path = GifRecorder.GetDirectoryPath();
        if (!string.IsNullOrEmpty(path))
        {
            PathLabel.SetVisible(true);
            PathLabel.Text = path;
        }
        else
        {
            PathLabel.SetVisible(false);
        }

        SubViewport.RenderTargetUpdateMode = SubViewport.UpdateMode.Always;
        LoadingOverlay.Visible = true;
        // Fully transparent first, so the 0.2 second fade-in starts from nothing.
        LoadingOverlayRoot.Modulate = Colors.Transparent;

        _tasks.Add(CommonTasks.FadeIn(LoadingOverlayRoot, 0.2));

        GifRecorder.StartRecording();
        JourneyGraph.Load(() => {
            GifRecorder.StopRecording(onComplete);
            _tasks.Add(CommonTasks.FadeOut(LoadingOverlayRoot, 0.2));
            // Queued after the fade-out, so the overlay hides and new captures are allowed only
            // once it is invisible.
            _tasks.Add(CommonTasks.Execute(() => {
                LoadingOverlay.Visible = false;
                _isCapturing = false;
            }));
            // Rendering stops right away, while the fade-out still runs.
            SubViewport.RenderTargetUpdateMode = SubViewport.UpdateMode.Disabled;
        });
    }

    private void OnCopyToClipboardButtonPressed()
    {
        var path = PathLabel.Text;
        if (path.IsNullOrEmpty())
            return;
            
        // Clipboard failures are ignored.
        try
        {
            DisplayServer.ClipboardSet(path);
        }
        catch
        {
        }
    }
}
