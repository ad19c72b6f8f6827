/*
 * Times each frame by the wall clock and, after a warmup, logs any frame that is both over 25 ms
 * and 2.5 times the moving average. Every frame it samples cumulative Godot monitors (pipeline
 * compilations, node count) and .NET GC and JIT counters, keeping the previous values in fields so
 * a report shows what changed during that one frame. _Ready must run first so the viewport
 * measures render time. LogHitch builds one log line and GetHint picks a single cause by checking
 * in a fixed order.
 */
using Godot;

/// <summary>
/// Debug-only frame hitch logger. Enable with the "--qh-hitch-log" application argument.
/// Logs frames taking significantly longer than normal, with an attribution hint based on
/// cpu frame time vs rendering monitors, new rendering pipeline compilations, memory activity and
/// the node tree size.
/// </summary>
public partial class FrameHitchLogger : Node
{
    /// <summary>
    /// Read by IsEnabled; nothing in this class checks it before running.
    /// </summary>
    public const string EnableFlag = "--qh-hitch-log";

    /// <summary> Minimum frame time (in ms) to always be considered a hitch. </summary>
    private const double MinHitchMs = 25.0;
    /// <summary> A frame must also be this many times slower than the moving average to be a hitch. </summary>
    private const double HitchAverageFactor = 2.5;
    /// <summary> Frames ignored at startup, where everything is compiling anyway. </summary>
    private const int WarmupFrames = 120;
    /// <summary> Smoothing factor for the moving frame time average. </summary>
    private const double AverageSmoothing = 0.05;
    /// <summary> A frame time share above this counts as the attribution (time based). </summary>
    private const double HintTimeShare = 0.3;
    /// <summary> Physics share above this counts as the attribution (physics based). </summary>
    private const double HintPhysicsShare = 0.5;
    /// <summary> This many or more new nodes in a hitch implies spawning. </summary>
    private const double HintSpawnedNodes = 50.0;

    /// <summary>
    /// Set in _Ready; LogHitch reads the measured CPU and GPU render times through it.
    /// </summary>
    private Rid _viewportRid;

    // Previous frame values, to calculate deltas.
    private bool _hasBaseline;
    /// <summary>
    /// Starts at 0, so the first frame's interval spans everything since startup; the _hasBaseline
    /// gate discards that frame.
    /// </summary>
    private ulong _lastTimestamp;

    /// <summary>
    /// Exponential moving average, updated only on frames that are not hitches, so a spike does not
    /// raise its own threshold.
    /// </summary>
    private double _averageMs;
    /// <summary>
    /// Counts frames after the first; it is compared with WarmupFrames.
    /// </summary>
    private int _frameCount;
    /// <summary>
    /// Counts only hitches that were actually logged.
    /// </summary>
    private int _hitchCount;

    /// <summary>
    /// These monitors are running totals, stored so the next frame can subtract them.
    /// </summary>
    private double _pipelinesCanvas;
    private double _pipelinesMesh;
    private double _pipelinesSurface;
    private double _pipelinesDraw;
    private double _pipelinesSpecialization;
    private double _nodeCount;

    private int _gcGen0;
    private int _gcGen1;
    private int _gcGen2;
    private System.TimeSpan _gcPause;
    private System.TimeSpan _jitTime;
    private long _jitMethods;
    public static bool IsEnabled() => SystemArguments.HasFlag(EnableFlag);

    public override void _Ready()
    {
        base._Ready();
        // Keeps timing while the tree is paused; otherwise the first frame after unpausing would
        // measure the whole pause.
        ProcessMode = ProcessModeEnum.Always;
        _viewportRid = GetViewport().GetViewportRid();
        // Without this the measured render time queries in LogHitch are not filled in.
        RenderingServer.ViewportSetMeasureRenderTime(_viewportRid, true);
        Log.Always("Frame hitch logger enabled");
    }

    public override void _Process(double delta)
    {
        base._Process(delta);

        // Uses the tick clock rather than delta; for example 16667 µs between calls gives 16.667
        // ms.
        ulong now = Time.GetTicksUsec();
        double frameMs = (now - _lastTimestamp) / 1000.0;
        _lastTimestamp = now;

        double newPipelinesCanvas =
            Performance.GetMonitor(Performance.Monitor.PipelineCompilationsCanvas);
        double newPipelinesMesh =
            Performance.GetMonitor(Performance.Monitor.PipelineCompilationsMesh);
        double newPipelinesSurface =
            Performance.GetMonitor(Performance.Monitor.PipelineCompilationsSurface);
        double newPipelinesDraw =
            Performance.GetMonitor(Performance.Monitor.PipelineCompilationsDraw);
        double newPipelinesSpecialization =
            Performance.GetMonitor(Performance.Monitor.PipelineCompilationsSpecialization);

        double newNodeCount = Performance.GetMonitor(Performance.Monitor.ObjectNodeCount);

        int gen0Delta = 0;
        int gen1Delta = 0;
        int gen2Delta = 0;
        double gcPauseMs = 0.0;
        double jitMs = 0.0;
        long jitMethodsDelta = 0;

        {
            // These are process-wide running totals, with JIT counted across all threads. They are
            // stored on every frame, hitch or not, so each delta covers exactly one frame.
            int newGen0 = System.GC.CollectionCount(0);
            int newGen1 = System.GC.CollectionCount(1);
            int newGen2 = System.GC.CollectionCount(2);
            var newGcPause = System.GC.GetTotalPauseDuration();
            var newJitTime = System.Runtime.JitInfo.GetCompilationTime(true);
            long newJitMethods = System.Runtime.JitInfo.GetCompiledMethodCount(true);

            gen0Delta = newGen0 - _gcGen0;
            gen1Delta = newGen1 - _gcGen1;
            gen2Delta = newGen2 - _gcGen2;
            gcPauseMs = (newGcPause - _gcPause).TotalMilliseconds;
            jitMs = (newJitTime - _jitTime).TotalMilliseconds;
            jitMethodsDelta = newJitMethods - _jitMethods;

            _gcGen0 = newGen0;
            _gcGen1 = newGen1;
            _gcGen2 = newGen2;
            _gcPause = newGcPause;
            _jitTime = newJitTime;
            _jitMethods = newJitMethods;
        }

        // The first frame has no previous values, so its deltas and interval are meaningless.
        if (_hasBaseline)
        {
            _frameCount++;

            // With an average of 10 ms, a 26 ms frame is a hitch, while a 20 ms frame fails the 25
            // ms floor. With an average of 12 ms the factor rule needs more than 30 ms.
            bool isHitch = _frameCount > WarmupFrames
                && frameMs > MinHitchMs
                && frameMs > _averageMs * HitchAverageFactor;

            if (isHitch)
            {
                LogHitch(
                    frameMs,
                    pipelinesCanvas: newPipelinesCanvas - _pipelinesCanvas,
                    pipelinesMesh: newPipelinesMesh - _pipelinesMesh,
                    pipelinesSurface: newPipelinesSurface - _pipelinesSurface,
                    pipelinesDraw: newPipelinesDraw - _pipelinesDraw,
                    pipelinesSpecialization:
                        newPipelinesSpecialization - _pipelinesSpecialization,
                    spawnedNodes: newNodeCount - _nodeCount,
                    gcGen0: gen0Delta,
                    gcGen1: gen1Delta,
                    gcGen2: gen2Delta,
                    gcPauseMs: gcPauseMs,
                    jitMs: jitMs,
                    jitMethods: jitMethodsDelta);
            }
            else
            {
                // The first counted frame seeds the average, and the average keeps updating during
                // warmup. Example: average 10 ms and a 14 ms frame gives 10 + 0.05 × 4 = 10.2 ms.
                _averageMs = _frameCount == 1
                    ? frameMs
                    : Mathf.Lerp(_averageMs, frameMs, AverageSmoothing);
            }
        }

        // Saved on every frame, including hitches, so the next report only counts its own frame.
        _hasBaseline = true;
        _pipelinesCanvas = newPipelinesCanvas;
        _pipelinesMesh = newPipelinesMesh;
        _pipelinesSurface = newPipelinesSurface;
        _pipelinesDraw = newPipelinesDraw;
        _pipelinesSpecialization = newPipelinesSpecialization;
        _nodeCount = newNodeCount;
    }

    private void LogHitch(
        double frameMs,
        double pipelinesCanvas, double pipelinesMesh, double pipelinesSurface,
        double pipelinesDraw, double pipelinesSpecialization, double spawnedNodes,
        int gcGen0, int gcGen1, int gcGen2, double gcPauseMs, double jitMs, long jitMethods)
    {
        // Hitches while the window is unfocused are dropped without being counted. Their deltas
        // have already been consumed.
        if (!DisplayServer.WindowIsFocused())
            return;

        _hitchCount++;

        // The monitor reports seconds; ×1000 converts to ms.
        double secondsProcessMs = Performance.GetMonitor(Performance.Monitor.TimeProcess) * 1000.0;
        double physicsMs = Performance.GetMonitor(Performance.Monitor.TimePhysicsProcess) * 1000.0;
        double cpuMs = RenderingServer.ViewportGetMeasuredRenderTimeCpu(_viewportRid);
        double gpuMs = RenderingServer.ViewportGetMeasuredRenderTimeGpu(_viewportRid);

        // Only surface and draw compilations feed the hint. Canvas, mesh and specialization counts
        // are logged but never attributed.
        string hint = GetHint(
            frameMs,
            blockingPipelines: pipelinesSurface + pipelinesDraw,
            spawnedNodes: spawnedNodes,
            gcPauseMs: gcPauseMs,
            jitMs: jitMs,
            physicsMs: physicsMs);

        bool loadingBlock = false;

        // The IsValid check guards the static instance before its IsBlocked flag appends "
        // (loading)".
        if (GodotExtensions.IsValid(GcManager.Instance))
            loadingBlock = GcManager.Instance.IsBlocked;

        string prefix = string.Concat(
            $"#{_hitchCount} frame {Engine.GetFramesDrawn()}: {frameMs:F1}ms (avg {_averageMs:F1}ms) hint: {hint}{(loadingBlock ? " (loading)" : "")} ",
            $"| process {secondsProcessMs:F1}ms physics {physicsMs:F1}ms render cpu {cpuMs:F1}ms gpu {gpuMs:F1}ms",
            $" | pipelines draw +{pipelinesDraw:F0} surface +{pipelinesSurface:F0} mesh +{pipelinesMesh:F0} canvas +{pipelinesCanvas:F0} specialization +{pipelinesSpecialization:F0}");
        string suffix = string.Concat(
            $" | gc pause {gcPauseMs:F1}ms gen0 +{gcGen0} gen1 +{gcGen1} gen2 +{gcGen2}",
            $" | jit {jitMs:F1}ms +{jitMethods} methods",
            $" | nodes {(spawnedNodes > 0.0 ? "+" : "")}{spawnedNodes:F0}");

        Log.Always(string.Concat(prefix, suffix));
    }

    private static string GetHint(
        double frameMs,
        double blockingPipelines, double spawnedNodes, double gcPauseMs, double jitMs,
        double physicsMs)
    {
        // The checks run in priority order, so the first match wins. For a 40 ms frame the time
        // threshold is 12 ms, so a 15 ms GC pause reports "gc" even if pipelines compiled.
        if (gcPauseMs >= frameMs * HintTimeShare)
            return "gc";
 
        if (jitMs >= frameMs * HintTimeShare)
            return "jit";
     
        // Any blocking compilation at all counts, regardless of how long it took.
        if (blockingPipelines > 0.0)
            return "pipeline";
 
        if (spawnedNodes >= HintSpawnedNodes)
            return "spawn";
     
        // Physics must take at least half the frame, e.g. 20 ms of a 40 ms hitch.
        if (physicsMs >= frameMs * HintPhysicsShare)
            return "physics";

        // None of the thresholds matched; the logged numbers remain for manual reading.
        return "unknown";
    }
}
