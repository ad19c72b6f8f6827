/*
 * Loads a packed scene, instantiates it under the World node and tracks every scene it has added.
 * A load runs LoadScene, an optional loading screen, then StartSceneLoad. From there it either
 * polls a threaded load in _Process or calls ScenePreloadCompleted directly, which routes through
 * the pre-activation callback or straight to ActivateLoadedScene. Only one load runs at a time: a
 * non-null _currentLoadingScenePath marks the manager busy, and the fields beside it carry the
 * request through these steps.
 */
using System;
using System.Collections.Generic;
using Godot;

/// <summary>
/// Options for one LoadScene call. Fields a preset leaves out, such as HideLoadingScreenText, take
/// their default of false.
/// </summary>
public struct SceneLoadSettings
{
    public SceneLoadMode LoadMode;

    public bool ShowLoadingScreen;
    public bool HideLoadingScreenText;
    public bool AutoHideLoadingScreen;
    public bool LoadAsync;

    /// <summary>
    /// Instant loads synchronously with no loading screen. Default loads synchronously behind a
    /// loading screen that ActivateLoadedScene hides once the scene is added.
    /// </summary>
    public static readonly SceneLoadSettings Instant = new SceneLoadSettings
    {
        LoadMode = SceneLoadMode.Single,
        ShowLoadingScreen = false,
        AutoHideLoadingScreen = false,
        LoadAsync = false
    };

    public static readonly SceneLoadSettings Default = new SceneLoadSettings
    {
        LoadMode = SceneLoadMode.Single,
        ShowLoadingScreen = true,
        AutoHideLoadingScreen = true,
        LoadAsync = false
    };
}

public partial class SceneManager : Node
{
    public static SceneManager Instance;
    
    private readonly List<LoadedSceneData> _loadedScenes = new List<LoadedSceneData>();
    
    [ExportGroup("Mappings")]
    [Export]
    public LoadingScreenManager LoadingScreenManager;
    
    [Export]
    public Node World;
    
    private string _currentLoadingScenePath;
    private SceneLoadSettings _currentLoadingSceneSettings;
    /// <summary>
    /// Receives ActivateLoadedScene as its argument, so the load stalls until this callback invokes
    /// it.
    /// </summary>
    private Action<Action> _preSceneActivationCallback;
    private Action<bool, LoadedSceneData> _onLoadCompleteCallback;

    
    /// <summary>
    /// Retry counters for ActivateLoadedScene, reset to zero after a successful activation.
    /// </summary>
    private int _loadTryCount = 0;
    private int _instantiateTryCount = 0;
    
    public override void _Ready()
    {
        base._Ready();
        Instance = this;
        SetProcess(false);
    }

    public override void _Process(double delta)
    {
        // Runs only while a threaded load is pending, checking its status once per frame.
        ResourceLoader.ThreadLoadStatus loadStatus = ResourceLoader.LoadThreadedGetStatus(_currentLoadingScenePath);
        
        switch (loadStatus)
        {
            case ResourceLoader.ThreadLoadStatus.InvalidResource:
            case ResourceLoader.ThreadLoadStatus.Failed:
                // On failure the pending state is cleared, and the completion callback receives
                // false and a null scene.
                SetProcess(false);
                GcManager.Instance.ReleaseCollectBlock(this);
                _currentLoadingScenePath = null;
                _preSceneActivationCallback = null;
                _onLoadCompleteCallback?.Invoke(false, null);
                _onLoadCompleteCallback = null;
                return;
            
            case ResourceLoader.ThreadLoadStatus.InProgress:
                return;
            
            case ResourceLoader.ThreadLoadStatus.Loaded:
                ScenePreloadCompleted();
                return;
        }
    }

    public void CancelSceneLoad()
    {
        // Does nothing when no load is pending. Otherwise it drops the request and its callbacks
        // without invoking them, releases the collection block and hides the loading screen.
        if (_currentLoadingScenePath != null)
        {
            _currentLoadingScenePath = null;
            _preSceneActivationCallback = null;
            _onLoadCompleteCallback = null;
            _loadTryCount = 0;
            GcManager.Instance.ReleaseCollectBlock(this);
            LoadingScreenManager.HideLoadingScreen(true);
            SetProcess(false);
        }
    }

    public void LoadScene(string scenePath, SceneLoadSettings settings, Action<Action> preActivation = null,
        Action<bool, LoadedSceneData> onComplete = null)
    {
        // A second request made while one is pending is ignored, and its callbacks are never
        // called.
        if (_currentLoadingScenePath != null)
            return;

        // The collection block is held from here until the load completes, fails or is cancelled.
        GcManager.Instance.RequestCollectBlock(this, 2, 30 * 1000);
        
        _currentLoadingScenePath = scenePath;
        _currentLoadingSceneSettings = settings;
        _preSceneActivationCallback = preActivation;
        _onLoadCompleteCallback = onComplete;

        if (settings.ShowLoadingScreen)
        {
            LoadingScreenManager.SetLoadingScreenTextVisible(!settings.HideLoadingScreenText);
            // The load begins only when the loading screen calls StartSceneLoad back.
            LoadingScreenManager.ShowLoadingScreen(true, StartSceneLoad);
        }
        else
        {
            StartSceneLoad();
        }
    }

    private void StartSceneLoad()
    {
        if (_currentLoadingSceneSettings.LoadAsync)
        {
            SetProcess(true);
            ResourceLoader.LoadThreadedRequest(_currentLoadingScenePath);
            return;
        }

        ScenePreloadCompleted();
    }
    
    private void ScenePreloadCompleted()
    {
        SetProcess(false);
        if (_preSceneActivationCallback != null)
        {
            _preSceneActivationCallback?.Invoke(ActivateLoadedScene);
            // Cleared after the call so the callback runs once per load.
            _preSceneActivationCallback = null;
            return;
        }

        ActivateLoadedScene();
    }

    public void ActivateLoadedScene()
    {
        // Returns when no load is pending, so a late or repeated call does nothing.
        if (_currentLoadingScenePath == null)
            return;
        
        PackedScene loadedScene;

        if (_currentLoadingSceneSettings.LoadAsync)
            loadedScene = (PackedScene)ResourceLoader.LoadThreadedGet(_currentLoadingScenePath);
        else
            loadedScene = ResourceLoader.Load<PackedScene>(_currentLoadingScenePath);

        if (!loadedScene.IsValid())
        {
            // A failed load is retried after a WaitFrameJob delay. The counter starts at 0 and the
            // error path runs once it exceeds 3, so the fifth failed attempt in a row reports the
            // error.
            if (_loadTryCount > 3)
            {
                Log.Error($"Failed to load scene:\n{_currentLoadingScenePath}");
                HandleSceneLoadError();
                return;
            }

            _loadTryCount++;
            WaitFrameJob.Create(_ =>
            {
                if (Instance.IsValid())
                    ActivateLoadedScene();
            }, 3);
            return;
        }

        Node instantiatedScene = loadedScene.Instantiate();
        if (!instantiatedScene.IsValid())
        {
            // Instantiation failures follow the same retry rule with their own counter.
            if (_instantiateTryCount > 3)
            {
                Log.Error($"Failed to instantiate scene:\n{_currentLoadingScenePath}");
                HandleSceneLoadError();
                return;
            }

            _instantiateTryCount++;
            WaitFrameJob.Create(_ =>
            {
                if (Instance.IsValid())
                    ActivateLoadedScene();
            }, 3);
            return;
        }

        // Single mode frees every scene added earlier before the new one is attached.
        if (_currentLoadingSceneSettings.LoadMode == SceneLoadMode.Single)
            UnloadAllScenes();

        LoadedSceneData loadedData = new LoadedSceneData
        {
            Path = _currentLoadingScenePath,
            RootNode = instantiatedScene
        };
        
        _loadedScenes.Add(loadedData);
        Action<bool, LoadedSceneData> callback = _onLoadCompleteCallback;
        // Pending state is cleared before the scene enters the tree, so code run from its ready
        // callbacks or from the completion callback can start another LoadScene.
        _currentLoadingScenePath = null;
        _onLoadCompleteCallback = null;
        _loadTryCount = 0;
        _instantiateTryCount = 0;
        
        World.AddChild(instantiatedScene);
        
        // _currentLoadingSceneSettings is never cleared, so it still holds this load's settings
        // here.
        if (_currentLoadingSceneSettings.AutoHideLoadingScreen)
            LoadingScreenManager.HideLoadingScreen(true);

        GcManager.Instance.ReleaseCollectBlock(this);
        callback?.Invoke(true, loadedData);
    }

    void HandleSceneLoadError()
    {
        // Captured first because CancelSceneLoad clears the field.
        Action<bool, LoadedSceneData> callback = _onLoadCompleteCallback;
        CancelSceneLoad();
        
        callback?.Invoke(false, null);
    }

    public bool IsSceneLoaded(string path)
    {
        return GetLoadedScene(path) != null;
    }

    public LoadedSceneData GetLoadedScene(Node node)
    {
        foreach (LoadedSceneData sceneData in _loadedScenes)
        {
            if (sceneData.RootNode == node)
                return sceneData;
        }

        return null;
    }

    public LoadedSceneData GetLoadedScene(string path)
    {
        foreach (LoadedSceneData sceneData in _loadedScenes)
        {
            if (sceneData.Path == path)
                return sceneData;
        }

        return null;
    }

    /// <summary>
    /// Returns the live list, so changes the caller makes alter what the manager tracks.
    /// </summary>
    public List<LoadedSceneData> GetLoadedScenes()
    {
        return _loadedScenes;
    }

    public void UnloadScene(LoadedSceneData sceneData)
    {
        // Removes the entry even when its root node is already gone. QueueFree defers deletion to
        // the end of the frame.
        _loadedScenes.Remove(sceneData);
        if (sceneData.RootNode.IsValid())
        {
            sceneData.RootNode.QueueFree();
        }
    }

    public void UnloadAllScenes()
    {
        for (int i = _loadedScenes.Count - 1; i >= 0; i--)
        {
            LoadedSceneData loadedScene = _loadedScenes[i];
            if (loadedScene.RootNode.IsValid())
            {
                loadedScene.RootNode.QueueFree();
            }
        }
        _loadedScenes.Clear();
    }
}
