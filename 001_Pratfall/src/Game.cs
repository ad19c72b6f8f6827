using System;
using Godot;

/// <summary>
/// The game's start and end: keeps the root node, the start config and the platform the game runs
/// on, and owns quitting so OnQuit always runs before the tree quits.
/// </summary>
public static class Game
{
    public static Node RootNode { get; private set; }

    public static GameConfig Config { get; private set; }

    public static GamePlatformBase Platform { get; private set; }

    public static GameVersion Version { get; } = new GameVersion();

    /// <summary>
    /// Set by the first Quit or QuitImmediately and never cleared.
    /// </summary>
    public static bool IsShuttingDown { get; private set; }

    /// <summary>
    /// Every desktop platform (Steam included) derives from DesktopGamePlatform, so any other
    /// platform handed in through GamePlatformInit.OnPlatformInit is a console. False before Start.
    /// </summary>
    public static bool IsRunningOnConsole => Platform != null && Platform is not DesktopGamePlatform;

    /// <summary>
    /// Runs once, when quitting begins, while the platform is still up.
    /// </summary>
    public static event Action OnQuit;

    /// <summary>
    /// Runs the platform's Init, PreSetup and Setup in that order and then onComplete. A failed
    /// Init (the game restarting through its store client, or quitting) ends the start there and
    /// quits, so onComplete never runs.
    /// </summary>
    public static void Start(Node root, GameConfig config, Action onComplete)
    {
        RootNode = root;
        Config = config;

        // IsMainThread compares against the thread that runs this, and the exception handler
        // reports through the filter GameEntry set.
        ThreadHelper.InitFromMainThread();
        Log.Setup();

        if (config.LaunchCrashReporter)
        {
            CrashReporter.Initialize();
        }

        Log.Always($"{config} - Version: {Version} - Engine: {Version.GetEngineVersion()}");

        // Window close requests are turned into Quit by this node, and the input manager tracks
        // the cursor and the last used device from the first frame on. The lifecycle, job, audio
        // and main thread managers run the components, frame jobs, sounds and queued calls.
        root.AddChild(new GameNotificationHandler { Name = nameof(GameNotificationHandler) });
        root.AddChild(new InputManager { Name = nameof(InputManager) });
        root.AddChild(new LifecycleManager { Name = nameof(LifecycleManager) });
        root.AddChild(new JobManager { Name = nameof(JobManager) });
        root.AddChild(new AudioManager { Name = nameof(AudioManager) });
        root.AddChild(new MainThreadDispatcher { Name = nameof(MainThreadDispatcher) });
        // Reads --run-test from the command line; GameController starts that test.
        TestRunner.Create(root);

        Platform = GamePlatformInit.GetPlatform();

        if (!Platform.Init())
        {
            // A platform that fails without quitting itself (the store client restarts the game)
            // still leaves this process, with the exit code of a normal quit.
            if (!IsShuttingDown)
            {
                QuitImmediately(0);
            }

            return;
        }

        // The settings loaded in onComplete apply their language through this manager, and the
        // user's own translations come from the platform's user data folder.
        var localizationManager = new LocalizationManager { Name = nameof(LocalizationManager) };
        root.AddChild(localizationManager);
        localizationManager.LoadUserLocalizations();

        Platform.PreSetup(() => Platform.Setup(onComplete));
    }

    public static bool IsRunningInEditor()
    {
        return OS.HasFeature("editor");
    }

    /// <summary>
    /// OnQuit runs at once; the platform shuts down and the tree quits after delay seconds, so
    /// last network messages can still go out. Further calls while quitting are ignored.
    /// </summary>
    public static void Quit(int exitCode, float delay)
    {
        if (IsShuttingDown)
        {
            return;
        }

        BeginShutdown();

        RootNode.GetTree().CreateTimer(delay).Timeout += () => QuitImmediately(exitCode);
    }

    /// <summary>
    /// Quits at the end of this frame; OnQuit runs first unless an earlier Quit already ran it.
    /// </summary>
    public static void QuitImmediately(int exitCode)
    {
        BeginShutdown();

        Platform?.Shutdown();
        RootNode.GetTree().Quit(exitCode);
    }

    private static void BeginShutdown()
    {
        if (IsShuttingDown)
        {
            return;
        }

        IsShuttingDown = true;
        OnQuit?.Invoke();
    }
}
