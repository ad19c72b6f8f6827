/*
 * Adjusts a viewport's 3D render scale to keep measured GPU time near a target frame time. Enable
 * captures the viewport's current scale and scaling mode, turns on GPU render-time measurement and
 * starts processing. _Process then, every UpdateInterval seconds, smooths the measured time and
 * nudges the scale within MinScale..MaxScale. Disable restores the captured settings and stops
 * processing. Instance holds whichever node entered the tree last.
 */
using Godot;

[GlobalClass]
public partial class DynamicResolutionManager : Node
{
    public static DynamicResolutionManager Instance;

    [Export]
    public double TargetFrameMs = 16.6; // ~60 FPS

    [Export]
    public double MinScale = 0.65; // Minimum resolution percentage

    [Export]
    public double MaxScale = 1.0; // Maximum resolution percentage

    [Export]
    public double Response = 0.04; // How quickly resolution changes

    [Export]
    public double MaxDelta = 0.02; // Max resolution change per update

    [Export]
    public double Smoothing = 0.2; // Lerp factor for GPU time smoothing

    [Export]
    public double UpdateInterval = 0.2; // Seconds between updates

    [Export]
    public double HysteresisMs = 1.0; // Deadzone to prevent oscillation

    [Export]
    public Viewport.Scaling3DModeEnum ScalingMode = Viewport.Scaling3DModeEnum.Fsr; // Rendering mode when dynamic resolution

    private bool _isEnabled = false;
    private double _smoothedGpuTime;
    private double _currentScale;
    private double _timer = 0.0;
    private float _defaultScale;
    private Viewport.Scaling3DModeEnum _defaultScalingMode;
    private Rid _viewportRid;
    private Viewport _viewport;

    public override void _EnterTree()
    {
        base._EnterTree();

        Instance = this;
    }

    public override void _Ready()
    {
        base._Ready();

        // Set the process mode to always so it can run while paused
        SetProcessMode(ProcessModeEnum.Always);

        // Processing stays off until Enable, because _Process reads the viewport and Rid that only
        // Enable sets.
        SetProcess(false);
    }

    public override void _Process(double delta)
    {
        base._Process(delta);

        _timer += delta;
        if (_timer < UpdateInterval)
        {
            return;
        }

        // The timer is reset rather than reduced by UpdateInterval, so any extra time past the
        // interval is dropped.
        _timer = 0.0;

        // Get GPU time
        double gpuMs = RenderingServer.ViewportGetMeasuredRenderTimeGpu(_viewportRid);

        // Smooth it
        _smoothedGpuTime = Mathf.Lerp(_smoothedGpuTime, gpuMs, Smoothing);

        // A positive error means the GPU is slower than the target, which lowers the scale.
        double error = _smoothedGpuTime - TargetFrameMs;

        if (Mathf.Abs(error) > HysteresisMs)
        {
            // The expression reduces to -error * Response; with error 5 ms and Response 0.04 this
            // gives -0.2, which is clamped to -0.02, so the scale falls by at most two points per
            // update.
            double delta2 =
                Mathf.Clamp(_currentScale - error * Response - _currentScale, -MaxDelta, MaxDelta);

            // Apply change
            _currentScale += delta2;
            _currentScale = Mathf.Clamp(_currentScale, MinScale, MaxScale);
            _viewport.Scaling3DScale = (float)_currentScale;
            // Below full scale the configured upscaler is used; at 1.0 the mode captured in Enable
            // comes back.
            _viewport.Scaling3DMode = (_currentScale < 1.0)
                ? ScalingMode
                : _defaultScalingMode;
        }
    }

    public double GetCurrentScale()
    {
        return _currentScale;
    }

    public bool IsEnabled()
    {
        return _isEnabled;
    }

    public bool Enable(Viewport viewport = null)
    {
        if (_isEnabled)
        {
            return false;
        }

        // Falls back to this node's own viewport when the given one is not valid.
        _viewport = viewport.IsValid() ? viewport : GetViewport();

        if (!_viewport.IsValid())
        {
            return false;
        }

        _isEnabled = true;
        _viewportRid = _viewport.GetViewportRid();

        _defaultScale = _viewport.Scaling3DScale;
        _defaultScalingMode = _viewport.Scaling3DMode;

        _currentScale = _defaultScale;
        // Starting the smoothed time at the target makes the first error zero, so the scale does
        // not jump before real measurements arrive.
        _smoothedGpuTime = TargetFrameMs;
        _timer = 0.0;

        // Measurement must be on for ViewportGetMeasuredRenderTimeGpu to report GPU times.
        RenderingServer.ViewportSetMeasureRenderTime(_viewportRid, true);

        SetProcess(true);

        return true;
    }

    public bool Disable()
    {
        if (!_isEnabled)
        {
            return false;
        }

        RenderingServer.ViewportSetMeasureRenderTime(_viewportRid, false);

        _isEnabled = false;
        _smoothedGpuTime = TargetFrameMs;
        _timer = 0.0;

        _currentScale = _defaultScale;

        if (_viewport.IsValid())
        {
            _viewport.Scaling3DScale = _defaultScale;
            _viewport.Scaling3DMode = _defaultScalingMode;
            _viewport = null;
        }

        // An empty Rid marks that no viewport is tracked until the next Enable.
        _viewportRid = new Rid();

        SetProcess(false);

        return true;
    }
}
