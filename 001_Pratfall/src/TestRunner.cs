using Godot;
using System;
using System.Threading.Tasks;

#pragma warning disable CS0618

public partial class TestRunner : Node
{
    public static TestRunner Instance;
    private string _cachedDataPath;
    private string _currentTest;
    private Node _testSceneRoot;
    
    /// <summary>
    /// Creates a new TestRunner instance and adds it to the scene tree.
    /// </summary>
    public static void Create(Node parent = null)
    {
        // Only one runner exists; a later call returns here without reparenting or re-reading the
        // command line.
        if (GodotExtensions.IsValid(Instance))
        {
            return;
        }

        if (!GodotExtensions.IsValid(parent))
        {
            parent = Game.RootNode;
        }
        
        Instance = new TestRunner();
        Instance.Name = nameof(TestRunner);
        parent.AddChild(Instance);
        
        // Check for test runner arguments
        Instance.CheckCommandLineArgs();
    }
    
    /// <summary>
    /// Checks command line arguments for test runner flags.
    /// </summary>
    private void CheckCommandLineArgs()
    {
        // Get command line args
        string[] args = System.Environment.GetCommandLineArgs();
        
        // Look for --run-test flag with the correct format
        for (int i = 0; i < args.Length; i++)
        {
            // Only the first flag with a non-empty value counts; the index check keeps a trailing
            // flag with no value from reading past the array.
            if (args[i] == "--run-test" && i + 1 < args.Length)
            {
                string testName = args[i + 1];
                if (!string.IsNullOrEmpty(testName))
                {
                    _currentTest = testName;
                    break;
                }
            }
        }
        
        // Look for --test-data-dir flag
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--test-data-dir" && i + 1 < args.Length)
            {
                string testDataDir = args[i + 1];
                if (!string.IsNullOrEmpty(testDataDir))
                {
                    _cachedDataPath = testDataDir;
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Checks if a test is currently running.
    /// </summary>
    /// <returns>True if a test is running, false otherwise.</returns>
    public bool HasTest()
    {
        // Only null means no test, so ForceTest(null) cancels a test and an empty name still
        // counts as one.
        return _currentTest != null;
    }
    
    /// <summary>
    /// Forces a specific test to run, overriding command line arguments.
    /// </summary>
    /// <param name="testName">The name of the test to run.</param>
    public void ForceTest(string testName)
    {
        _currentTest = testName;
    }
    
    /// <summary>
    /// Starts the current test by loading and instantiating its scene.
    /// </summary>
    public void StartTest()
    {
        if (!HasTest()) return;
        
        // Get the current test name and construct the scene path in the tests folder
        string testScenePath = $"res://tests/{_currentTest}.tscn";
        
        // Load the test scene
        PackedScene testScene = ResourceLoader.Load<PackedScene>(testScenePath);
        
        if (!GodotExtensions.IsValid(testScene))
        {
            Log.Error($"Test scene not found:\n{testScenePath}");
            // A missing scene ends the run with the Failed exit code.
            EndTest(TestResult.Failed, true);
            return;
        }
        
        // Instantiate the scene
        Node testInstance = testScene.Instantiate();
        
        if (!GodotExtensions.IsValid(testInstance))
        {
            Log.Error($"Failed to instantiate test scene:\n{testScenePath}");
            EndTest(TestResult.Failed, true);
            return;
        }
        
        // Kept so EndTest can free the scene.
        _testSceneRoot = testInstance;
        AddChild(testInstance);
    }
    
    /// <summary>
    /// Ends the current test and quits the game.
    /// </summary>
    /// <param name="result">The result of the test.</param>
    /// <param name="shouldCloseGame"></param>
    public void EndTest(TestResult result, bool shouldCloseGame = true)
    {
        // Once a test has ended, further calls do nothing, so the exit code is set by the first
        // result only.
        if (!HasTest()) return;

        if (GodotExtensions.IsValid(_testSceneRoot))
        {
            _testSceneRoot.QueueFree();
            _testSceneRoot = null;
        }
        
        // Clearing the name also makes later screenshot calls return early.
        _currentTest = null;
        
        // Quit the game with the result code after we have a chance to
        // collect our performance metrics
        if (shouldCloseGame)
        {
            Game.Quit((int)result, 0.5f);
        }
    }

    /// <summary>
    /// Captures a screenshot and saves it to the test data directory.
    /// </summary>
    public void CaptureScreenshot(string fileName)
    {
        // This call is not awaited, so the caller never sees failures; they are only logged.
        CaptureScreenshotAsync(fileName);
    }

    public async Task CaptureScreenshotAsync(string fileName)
    {
        // Without --test-data-dir, screenshots are skipped without any log message.
        if (!HasTest() ||
            string.IsNullOrEmpty(_cachedDataPath))
        {
            return;
        }
        
        // Waiting until after the frame is drawn means the viewport texture holds a finished
        // frame.
        await ToSignal(RenderingServer.Singleton, RenderingServer.SignalName.FramePostDraw);
        ViewportTexture screenshot = GetViewport().GetTexture();
        
        if (screenshot == null)
        {
            Log.Error("Failed to capture screenshot: Viewport texture is null");
            return;
        }
        
        Image image = screenshot.GetImage();
        
        if (image == null)
        {
            Log.Error("Failed to capture screenshot: Failed to get image from viewport texture");
            return;
        }
        
        // For example, data dir "out" and name "Start" give out/Start.png.
        string fullPath = $"{_cachedDataPath}/{fileName}.png";
        Error err = image.SavePng(fullPath);
        
        if (err != Error.Ok)
        {
            Log.Error($"Failed to capture screenshot: Failed to save photo:\n{err} ({fullPath})");
        }
    }
    
    public void StartPerformanceCapture()
    {
        PerformanceMonitorUIController.Create();
        PerformanceMonitorUIController.Instance.EnableMonitor(PerformanceMonitorType.TimeFps);
        PerformanceMonitorUIController.Instance.Start();
    }

    public void EndPerformanceCapture()
    {
        PerformanceMonitorUIController.Instance.Stop();
        string filePath = $"{_cachedDataPath}/Performance.json";
        PerformanceMonitorUIController.Instance.WriteToFile(filePath);
    }
}
