/*
 * Runs a timed test scene: performance capture starts when the node is ready, a screenshot is
 * taken on the first frame, and after four seconds of frame time the test ends as passed.
 */
using Godot;

public partial class HelloTestNode : Node3D
{
    private double _passedTime;
    
    public override void _Ready()
    {
        base._Ready();
        TestRunner.Instance.StartPerformanceCapture();
    }
    
    public override void _Process(double delta)
    {
        base._Process(delta);
        
        // The timer is still zero only before the first delta is added, so this fires on the first
        // processed frame.
        if (_passedTime == 0.0)
        {
            TestRunner.Instance.CaptureScreenshot("Test");
        }
        
        _passedTime += delta;
        
        // Uses summed frame deltas, not wall-clock time.
        if (_passedTime > 4.0)
        {
            TestRunner.Instance.EndPerformanceCapture();
            TestRunner.Instance.EndTest(TestResult.Passed, true);
        }
    }
}
