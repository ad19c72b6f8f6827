/*
 * Records a viewport to an animated GIF by sampling frames at a fixed rate while recording is on,
 * then encoding them with ImageSharp when recording stops. StartRecording picks the viewport,
 * clears old frames and turns on processing. From then on _Process schedules CaptureFrame, which
 * copies each rendered image into _frames. StopRecording turns processing off, calls CreateGif to
 * encode the frames and write them under a "gifs" folder in the platform's user data path, and
 * passes the resulting file path or null to its callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Godot;
using SixLabors.ImageSharp;
using Image = Godot.Image;
using FileAccess = Godot.FileAccess;

[GlobalClass, ScriptPath("res://scripts/recorder/GifRecorder.cs")]
public partial class GifRecorder : Node
{
    /// <summary>
    /// Frames per second to sample while recording; _Ready turns it into _frameInterval, and zero
    /// makes _Process capture on every processed frame.
    /// </summary>
    [Export]
    public int CaptureFps = 12;

    [Export]
    public SubViewport TargetViewport;

    /// <summary>
    /// Delay written into every GIF frame's metadata; ImageSharp counts GIF frame delay in
    /// hundredths of a second, so 10 plays back at ten frames per second.
    /// </summary>
    [Export]
    public int FrameDelay;

    /// <summary>
    /// Captured frames are held in memory until CreateGif encodes them; the list is cleared when
    /// recording starts and after encoding.
    /// </summary>
    private readonly List<FrameData> _frames = new(256);

    private bool _isRecording;
    private Viewport _currentViewport;

    private double _frameTimer;
    private double _frameInterval;

    private string _cachedUserDataPath;

    public bool IsRecording => _isRecording;

    public override void _Ready()
    {
        base._Ready();

        if (CaptureFps > 0)
        {
            // For 12 fps this is about 0.0833 seconds; when CaptureFps is zero or below, the
            // interval stays 0.
            _frameInterval = 1D / CaptureFps;
        }

        // Processing stays off until StartRecording enables it, so _Process does no work while
        // idle.
        SetProcess(false);
    }

    public override void _Process(double delta)
    {
        base._Process(delta);

        if (!_isRecording)
            return;

        _frameTimer += delta;

        // Example at 12 fps: a delta of 0.05 leaves the timer at 0.05 with no capture, and the
        // next 0.05 brings it to 0.10, which triggers a capture.
        if (CaptureFps == 0 || _frameTimer >= _frameInterval)
        {
            // Subtracting instead of resetting carries the leftover time forward, so the 0.10
            // above becomes about 0.0167 and the average rate holds.
            _frameTimer -= _frameInterval;
            // The capture is started without being awaited and finishes after the current frame
            // has been drawn.
            _ = CaptureFrame();
        }
    }

    private struct FrameData
    {
        public Image Image;
        public int Width;
        public int Height;
    }

    private async Task CaptureFrame()
    {
        // Waiting for FramePostDraw means the viewport texture holds the fully rendered frame
        // before it is read back.
        await ToSignal(RenderingServer.Singleton, RenderingServer.SignalName.FramePostDraw);

        try
        {
            var image = _currentViewport.GetTexture().GetImage();
            // Rgba8 gives four bytes per pixel, the layout CreateGif reads as ImageSharp Rgba32.
            image.Convert(Image.Format.Rgba8);

            _frames.Add(new FrameData
            {
                Image = image,
                Width = image.GetWidth(),
                Height = image.GetHeight()
            });
        }
        catch
        {
            // Ignore!
        }
    }

    private string CreateGif()
    {
        if (_frames.Count == 0)
        {
            return null;
        }

        try
        {
            // The first frame's width and height are used to read every frame.
            var firstFrame = _frames[0];
            int w = firstFrame.Width;
            int h = firstFrame.Height;

            using var gif = SixLabors.ImageSharp.Image.LoadPixelData<SixLabors.ImageSharp.PixelFormats.Rgba32>(firstFrame.Image.GetData(), w, h);

            var gifMetadata = gif.Metadata.GetGifMetadata();
            // A repeat count of 0 makes the GIF loop forever.
            gifMetadata.RepeatCount = 0;
            gif.Frames.RootFrame.Metadata.GetGifMetadata().FrameDelay = FrameDelay;

            for (int i = 1; i < _frames.Count; i++)
            {
                using var frame = SixLabors.ImageSharp.Image.LoadPixelData<SixLabors.ImageSharp.PixelFormats.Rgba32>(_frames[i].Image.GetData(), w, h);
                var addedFrame = gif.Frames.AddFrame(frame.Frames.RootFrame);
                addedFrame.Metadata.GetGifMetadata().FrameDelay = FrameDelay;
            }

            // A local colour table gives each frame its own palette rather than one palette shared
            // across the animation.
            var encoder = new SixLabors.ImageSharp.Formats.Gif.GifEncoder
            {
                ColorTableMode = SixLabors.ImageSharp.Formats.Gif.GifColorTableMode.Local
            };

            using var memStream = new MemoryStream();
            gif.SaveAsGif(memStream, encoder);

            memStream.Position = 0;

            // Sets _cachedUserDataPath before it is used to build the target path.
            CreateUserDataDirectory();
            string fullPath = _cachedUserDataPath + "/" + GetFileName();

            using var file = FileAccess.Open(fullPath, FileAccess.ModeFlags.Write);
            if (file is null)
            {
                Log.Error("Failed to open gif file for writing:\n" + fullPath);
                return null;
            }

            file.StoreBuffer(memStream.ToArray());
            file.Flush();

            // Frames are released after a successful write, and the exception path below clears
            // them as well.
            _frames.Clear();

            return fullPath;
        }
        catch
        {
            // Ignore!
        }

        _frames.Clear();

        return null;
    }

    public void StartRecording()
    {
        if (_isRecording)
            return;

        _isRecording = true;
        _frameTimer = 0;

        if (GodotExtensions.IsValid(TargetViewport))
        {
            // Always mode keeps the SubViewport rendering even when it is not on screen;
            // StopRecording sets it back to WhenVisible.
            TargetViewport.RenderTargetUpdateMode = SubViewport.UpdateMode.Always;
            _currentViewport = TargetViewport;
        }
        else
        {
            // Without a valid TargetViewport, the recorder captures the viewport this node belongs
            // to.
            _currentViewport = GetViewport();
        }

        _frames.Clear();
        SetProcess(true);
    }

    public void StopRecording(Action<string> onComplete = null)
    {
        if (!_isRecording)
        {
            // The callback still runs with null, so a caller gets an answer even when nothing was
            // recorded.
            onComplete?.Invoke(null);
            return;
        }

        _isRecording = false;
        // Encoding and writing run synchronously here, so this call blocks until the file is
        // written or encoding fails.
        var result = CreateGif();

        if (GodotExtensions.IsValid(TargetViewport))
        {
            TargetViewport.RenderTargetUpdateMode = SubViewport.UpdateMode.WhenVisible;
        }

        SetProcess(false);
        onComplete?.Invoke(result);
    }

    public string GetDirectoryPath()
    {
        try
        {
            CreateUserDataDirectory();

            // GlobalizePath turns a Godot path into an absolute operating system path; any
            // exception yields null.
            return ProjectSettings.GlobalizePath(_cachedUserDataPath);
        }
        catch
        {
            // Ignore!
        }
        return null;
    }

    private void CreateUserDataDirectory()
    {
        try
        {
            // The path is built and the folder created only on the first call; later calls reuse
            // the cached value.
            if (string.IsNullOrEmpty(_cachedUserDataPath))
            {
                string rootPath = Game.Platform.GetUserDataPath();
                _cachedUserDataPath = rootPath + "/gifs";

                if (!DirAccess.DirExistsAbsolute(_cachedUserDataPath))
                {
                    DirAccess.MakeDirAbsolute(_cachedUserDataPath);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    static string GetFileName()
    {
        var now = DateTime.Now;
        // The fields are not zero-padded and have a one-second resolution.
        return $"{now.Year}-{now.Month}-{now.Day} {now.Hour}-{now.Minute}-{now.Second}.gif";
    }

}
