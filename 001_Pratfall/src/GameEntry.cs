/*
 * Boots the game from a Godot node. _Ready sets the clear color, registers quit cleanup, installs
 * an exception print filter and calls Game.Start with OnGameSetupCompleted as its callback. That
 * callback initializes analytics, input, networking, EOS, buffer caches, optional hang debuggers,
 * mods and GC timing logs. It then loads settings, then the savegame, and only after both finish
 * does it load the first scene. That scene is either the shader compiler or the game controller,
 * with retries.
 */
using Godot;
using System;
using System.IO;
using System.Net.Http;

[GlobalClass]
public partial class GameEntry : Node
{
    [ExportGroup("Settings")]
    [Export] public Color ClearColor = Colors.Black;
    [Export] public string AnalyticsApiKey;

    /// <summary>
    /// Stays false until the settings callback runs, and becomes true only when that load reports a
    /// newly created settings file.
    /// </summary>
    public static bool IsFirstLaunch { get; private set; }

    [ExportGroup("EOS Settings")]
    [Export] public string EosProductId;
    [Export] public string EosSandboxId;
    [Export] public string EosDeploymentId;
    [Export] public string EosClientId;
    [Export] public string EosClientSecret;

    private GcTimingListener _gcListener;

    public override void _Ready()
    {
        base._Ready();

        RenderingServer.SetDefaultClearColor(ClearColor);

        // On quit, Sentry is disabled and shut down first, then the folder of any exported GIF is
        // opened, and settings are shut down last.
        Game.OnQuit += () =>
        {
            SentryHelper.SetEnabled(false);
            SentryHelper.Shutdown();

            // kinda hacky here but whatever
            if (!string.IsNullOrEmpty(GameOverUIController.GifExportPath))
            {
                FileHelper.OpenDirectoryInFileExplorer(Path.GetDirectoryName(ProjectSettings.GlobalizePath(GameOverUIController.GifExportPath)));
            }

            SettingsManager.Shutdown();
        };
        
        // Every exception Log considers printing is passed through ShouldPrintException below.
        Log.ShouldPrintException = ShouldPrintException;
        
        uint steamId = 0; // Steam app id

        var config = new GameConfig
        {
            LaunchCrashReporter = false,
            AllowUserLocalization = false,
            
            Steam = new SteamConfig
            {
                AppId = steamId
            }
        };

        Game.Start(this, config, OnGameSetupCompleted);
    }

    private void OnGameSetupCompleted()
    {
        Analytics.Setup(new AnalyticsConfig()
        {
            UseHeartbeat = true,
            ApiKey = AnalyticsApiKey,
        });

        InputActions.Setup();
        Network.SetupConfig(new NetworkConfig());
        NetworkHelper.TriggerFirewallPrompt();
        
        EosHelper.Initialize(EosProductId, EosSandboxId, EosDeploymentId, EosClientId, EosClientSecret);

        ByteBufferWriterCache.WarmUp();
        ByteBufferReaderCache.WarmUp();
        DlcHelper.IsSupporterPackInstalled();
        
        // The two nodes get the lowest and highest process and physics priorities. Godot processes
        // lower priorities first, so one node runs before and the other after every other node
        // each frame.
        if (WorldEntity.IsOperationsHistoryEnabled)
        {
            AddChild(new HangDebuggerNode
            {
                IsStart = true,
                ProcessPriority = int.MinValue,
                ProcessPhysicsPriority = int.MinValue,
            });
        
            AddChild(new HangDebuggerNode
            {
                IsStart = false,
                ProcessPriority = int.MaxValue,
                ProcessPhysicsPriority = int.MaxValue,
            });   
        }
        
        ModManager.Setup();
        
        _gcListener = new GcTimingListener();
        _gcListener.OnGcTiming += (GcTimingListener.GcTiming t) =>
        {
            double ms = t.DurationSeconds * 1000.0;
            // The 16 ms threshold means a 20 ms collection is logged and a 10 ms one is not.
            if (ms > 16.0) // Log anything longer than 1 frame at 60Hz
            {
                Log.Always($"GC (gen {t.Generation}) took {ms:F3}ms (index {t.Index})");
            }
        };

        SettingsManager.Setup(GetWindow());
        // The callbacks are nested, so the savegame is set up only after settings load, and the
        // scene is chosen only after the savegame callback fires.
        SettingsManager.LoadSettings(saveIfCreated: true, (settings, settingsFileType) =>
        {
            IsFirstLaunch = settingsFileType == SettingsFileType.CreatedSettings;
            
            bool useMigratedSaveGame = true;
            SavegameManager.Setup(Helper.GetSavegameName(useMigratedSaveGame), useMigratedSaveGame, (result, savegame) =>
            {
                string nextScenePath = GetNextScenePath();
                LoadNextScene(nextScenePath);
            });
        });
    }

    /// <summary>
    /// tryCount 0 is the first attempt, and each failure re-enters with the count incremented after
    /// another 3-frame wait. Attempts run with counts 0 to 3, four in total; count 4 logs an error
    /// and returns without loading.
    /// </summary>
    void LoadNextScene(string scenePath, int tryCount = 0)
    {
        if (tryCount > 0)
        {
            Log.Error($"Failed to load first scene, try count:\n{tryCount} - {scenePath}");
        }

        if (tryCount > 3)
        {
            return;
        }
        
        // Add 3 Frame delay to allow video driver to load, Lets see if this helps with the random Vulkan crashes
        WaitFrameJob.Create(_ =>
        {
            Node worldScene;

            try
            {
                worldScene = SceneCache.CreateInstanceFromScene<Node>(scenePath);
                if (worldScene.IsValid())
                {
                    AddChild(worldScene);
                }
                else
                {
                    LoadNextScene(scenePath, ++tryCount);
                }
            }
            catch
            {
                // Exceptions from creating the instance and from AddChild both lead to a retry.
                LoadNextScene(scenePath, ++tryCount);
            }
        }, 3);
    }
    
    /// <summary>
    /// Precompilation takes priority, so the game controller scene loads only when ShaderCache
    /// reports nothing to precompile.
    /// </summary>
    static string GetNextScenePath()
    {
        string scenePath;

        if (ShaderCache.NeedsPrecompile())
        {
            scenePath = "res://scenes/shader_compiler.tscn";
        }
        else
        {
            scenePath = "res://scenes/core/game_controller.tscn";
        }
        
        return scenePath;
    }

    /// <summary>
    /// Returns false for every exception while shutting down, while mods load, while any mod is
    /// enabled, or when the build check fails. Otherwise it suppresses cancellation, disposal,
    /// HTTP, socket, timeout and missing-DLL exceptions, plus two transport and WebSocket errors
    /// matched by message text.
    /// </summary>
    private static bool ShouldPrintException(Exception exception)
    {
        if (Game.IsShuttingDown || ModManager.IsLoading || ModManager.EnabledModCount > 0 || !BuildHelper.IsValid())
            return false;

        return exception switch
        {
            OperationCanceledException or ObjectDisposedException => false,
            HttpRequestException or System.Net.Sockets.SocketException => false,
            TimeoutException => false,
            DllNotFoundException => false,
            IOException ioEx when ioEx.Message.Contains("Unable to read data from the transport connection: ") => false,
            System.Net.WebSockets.WebSocketException wsEx when wsEx.Message.Contains("The WebSocket is in an invalid state ('Aborted') for this operation") => false,
            _ => true
        };
    }
}
