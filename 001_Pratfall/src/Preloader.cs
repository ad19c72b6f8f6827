using System;
using Godot;

// ReSharper disable once CheckNamespace

/// <summary>
/// Preloader is responsible for preloading assets, prefabs, and other resources asynchronously
/// to ensure smooth gameplay without stutters.
/// This version is Godot-Specific. Solely made for visual preloading of assets.
/// </summary>
[GlobalClass]
public partial class Preloader : Node
{
    public static Preloader Instance;

    [Export] public bool AutoPrespawn = true;
    [Export] public bool AddPrefabsToScene = true;
    [Export] public bool QueueFreeAfterPreload = true;
    [Export] public ulong QueueFreeFrameDelay = 3;

    [ExportGroup("Prefabs")] [Export] public PackedScene[] Prefabs;
    [Export] public Node3D PrefabParent;

    [ExportGroup("Audio")] [Export] public AudioStreamsPreloadConfig AudioStreamsConfig;
    [Export] public AudioStreamPlayer AudioPlayer;

    /// <summary>
    /// Whether the preloader has triggered preload to free up time from further effecting instantiation of objects at runtime
    /// </summary>
    public bool IsPreloadTriggered { get; private set; }

    /// <summary>
    /// Whether the preloading process has finished
    /// </summary>
    public bool IsPreloadCompleted { get; private set; }

    public override void _Ready()
    {
        base._Ready();

        // Instance is set before the skip check, so it is available even when preloading is
        // skipped.
        Instance = this;

        if (SkipPreload())
        {
            // Gameplay data is still loaded when the visual warm-up is skipped.
            Network.PrefabManager.EnsureDataIsLoaded();
            IsPreloadTriggered = true;
            IsPreloadCompleted = true;
            return;
        }

        if (!AutoPrespawn) return;

        Execute();
    }

    public void Execute(Action onComplete = null)
    {
        // Preloading runs only once. Later calls, and calls after a skipped preload, just invoke
        // the callback right away.
        if (IsPreloadTriggered)
        {
            onComplete?.Invoke();
            return;
        }

        IsPreloadTriggered = true;

        try
        {
            Log.Always($"Start preloading at frame: {Engine.GetFramesDrawn()}");

            // GC stays blocked from here until completion or failure, for at most 30000 ms.
            GcManager.Instance.RequestCollectBlock(this, 1, maxBlockTime: 30000);

            // Preload Script Dependencies
            FrameBudgetTaskRunner.AssetLoader.Add(GameplayTags.PreloadAll); // We preload all the gameplay tags to avoid allocs at runtime
            // The steps chain through callbacks: data, then prefabs, then audio. Each step starts
            // only after the previous one reports done.
            Network.PrefabManager.PreloadData(prespawnPrefabs: true, onComplete: () =>
            {
                // Prespawn Prefabs
                PrespawnAllPrefabs(onComplete: () =>
                {
                    // Preload Audio Clips
                    PreloadAllAudioClips(onComplete: () =>
                    {
                        IsPreloadCompleted = true;
                        GcManager.Instance.ReleaseCollectBlock(this);

                        if (QueueFreeAfterPreload)
                            QueueFreeNextFrame(); // Free the Preloader itself next frame after the cleanup of prespawned assets

                        Log.Always($"End preloading at frame: {Engine.GetFramesDrawn()}");

                        onComplete?.Invoke();
                    }); // Preload Audio Clips
                }); // Prespawn Prefabs
            }); // Preload Script Dependencies
        }
        catch (Exception)
        {
            // On failure, mark completion and release the GC block so callers and collection are
            // not left waiting.
            IsPreloadCompleted = true;
            GcManager.Instance.ReleaseCollectBlock(this);
            onComplete?.Invoke();
        }
    }

    private void PrespawnAllPrefabs(Action onComplete)
    {
        // -----------------------------
        // Validate prerequisites
        // -----------------------------
        if (Prefabs == null || Prefabs.Length == 0 || !PrefabParent.IsValid())
        {
            onComplete?.Invoke();
            return;
        }

        // -----------------------------
        // Spawn each prefab
        // -----------------------------
        foreach (var prefab in Prefabs)
        {
            if (!prefab.IsValid())
                continue;
 
            // Each prefab gets its own task so the frame budget runner can spread instantiation
            // across frames.
            FrameBudgetTaskRunner.AssetLoader.Add(() =>
            {
                LifecycleHelper.BlockAllNotifications = true;
                try
                {
                    var instance = prefab.Instantiate();
                    if (!instance.IsValid())
                        return;

                    if (AddPrefabsToScene)
                    {
                        // When freeing after preload, instances stay under the parent until the
                        // Preloader frees itself.
                        PrefabParent.AddChild(instance);

                        // Remove if post cleanup is enabled
                        if (!QueueFreeAfterPreload)
                            instance.QueueFree();
                    }

                    else
                        instance.Free();
                }
                catch
                {
                }

                LifecycleHelper.BlockAllNotifications = false;
            });
        }

        // This task is queued after every prefab task, so completion follows the spawns.
        FrameBudgetTaskRunner.AssetLoader.Add(() =>
        {
            // -----------------------------
            // Post-cleanup on parent
            // -----------------------------
            if (!QueueFreeAfterPreload)
                PrefabParent.QueueFree();

            onComplete?.Invoke();
        });
    }

    private void PreloadAllAudioClips(Action onComplete = null)
    {
        if (!AudioStreamsConfig.IsValid() || !AudioPlayer.IsValid())
        {
            onComplete?.Invoke();
            return;
        }

        AudioStreamsConfig.PreloadAllAudioClips(AudioPlayer, onComplete);

        if (!QueueFreeAfterPreload)
            AudioPlayer.QueueFree();
    }

    /// <summary>
    /// Frees self after waiting QueueFreeFrameDelay frames.
    /// </summary>
    private void QueueFreeNextFrame()
    {
        // Waiting QueueFreeFrameDelay frames lets prespawned instances exist for a few frames
        // before removal. With the default of 3, that is three frames.
        WaitFrameJob.Create(_ =>
        {
            if (this.IsValid())
                QueueFree();
        }, QueueFreeFrameDelay);
    }

    /// <summary>
    /// Check wether the preloading should be skipped based on the current rendering device and platform
    /// </summary>
    private static bool SkipPreload()
    {
        // always preload in compatibility
        if (GodotHelper.GetRenderer() == GodotRenderer.Compatibility)
            return false;

        var renderingDevice = RenderingServer.GetRenderingDevice();

        // Without a rendering device there is no GPU to warm up.
        if (renderingDevice == null)
            return true;

        var vendorName = renderingDevice.GetDeviceVendorName();

        if (!string.IsNullOrEmpty(vendorName) && vendorName.Contains("Intel", StringComparison.OrdinalIgnoreCase))
        {
            Log.Always("Skipping preload on Intel GPU");
            return true;
        }

        // Check launch param arguments to see wether we should skip preloading. All debugging keys start with --qh-...
        return SystemArguments.HasFlag("--qh-skip-preload");
    }
}
