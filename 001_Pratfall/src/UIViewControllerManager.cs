/*
 * Manages a stack of UI view controllers: showing pushes a controller and hiding pops the top
 * entry, and only the controller on top gets per-frame updates and focus notifications. Visibility
 * changes go through one helper that either toggles at once or queues fade tasks, which run during
 * this node's own processing. It also makes exact Button nodes that can take focus grab focus on
 * mouse hover, so mouse and gamepad share one focus path.
 */
using Godot;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 跳转界面UI管理器实现
/// </summary>
public partial class UIViewControllerManager : Node
{
    /// <summary>
    /// Assigned in _EnterTree, so it is only usable once this node is in the scene tree.
    /// </summary>
    public static UIViewControllerManager Instance;

    [ExportGroup("Settings")]
    [Export] public double FadeDuration = 0.2;

    // 任务队列
    private readonly TaskQueue _tasks = new TaskQueue(TaskQueueUpdateMode.Call);
    /// <summary>
    /// The top of the stack is the current view controller; 8 is only the initial capacity.
    /// </summary>
    private readonly Stack<UIViewControllerBase> _viewControllerStack = new(8);

    public override void _EnterTree()
    {
        base._EnterTree();

        Instance = this;
        // Always keeps _Process, and with it fades and controller updates, running while the scene
        // tree is paused.
        ProcessMode = ProcessModeEnum.Always;

        GetTree().NodeAdded += OnNodeAdded;
        GetViewport().GuiFocusChanged += OnGuiFocusChanged;
    }

    public override void _ExitTree()
    {
        base._ExitTree();

        GetTree().NodeAdded -= OnNodeAdded;
        GetViewport().GuiFocusChanged -= OnGuiFocusChanged;
    }

    /// <summary>
    /// Called for every node added to the tree while this manager is in it.
    /// </summary>
    private void OnNodeAdded(Node node)
    {
        // 可以获得焦点的控件
        if (node.GetType() == typeof(Button) &&
            node is Button button &&
            button.FocusMode == Control.FocusModeEnum.All)
        {
            void onMouseEntered()
            {
                button.GrabFocus();
            }

            // Grabbing focus here raises GuiFocusChanged, so hover reaches OnGuiFocusChanged the
            // same way gamepad navigation does.
            button.MouseEntered += onMouseEntered; 

            button.TreeExiting += () =>
            {
                // Detaches the local handler on leaving the tree, so it is not added twice if the
                // button re-enters.
                button.MouseEntered -= onMouseEntered;
            };
        }
    }

    private void OnGuiFocusChanged(Control node)
    {
        var topViewController = GetTopViewController();

        if (!topViewController.IsValid() || !topViewController.IsVisible())
            return;

        // The hover sound plays only when the last input came from a gamepad.
        if (InputManager.IsInputSourceGamepad(InputManager.LastInputSource))
            UISoundManager.Instance.Play(UISoundType.Hover);

        topViewController.LastFocusedControl = node;
        topViewController.OnGuiFocusChanged(node);
    }

    public override void _Process(double delta)
    {
        base._Process(delta);

        var topViewController = GetTopViewController();

        if (topViewController.IsValid() && topViewController.IsVisible())
        {
            topViewController.OnUIUpdate(delta);
        }

        // Fade tasks added by SetViewControllerVisible advance only here, each frame with that
        // frame's delta.
        if (_tasks.Count > 0)
            _tasks.UpdateQueue(delta);
    }

    /// <summary>
    /// Shows a ViewController
    /// </summary>
    public void ShowViewController(UIViewControllerBase viewController, UIViewControllerAnimationType animationType)
    {
        var topViewController = GetTopViewController();

        // An overlay leaves the controller beneath it shown; any other controller hides it first.
        if (!viewController.ShowAsOverlay() && topViewController.IsValid())
            SetViewControllerVisible(topViewController, false, animationType);

        // Null when the stack is empty.
        viewController.ParentViewController = topViewController;
        SetViewControllerVisible(viewController, true, animationType);

        _viewControllerStack.Push(viewController);
    }

    /// <summary>
    /// Hides a ViewController
    /// </summary>
    public void HideViewController(UIViewControllerBase viewController, UIViewControllerAnimationType animationType)
    {
        viewController.ParentViewController = null;
        SetViewControllerVisible(viewController, false, animationType);

        // Pops the top entry, whichever controller was passed in.
        if (_viewControllerStack.Count > 0)
            _viewControllerStack.Pop();

        var topViewController = GetTopViewController();
        if (topViewController.IsValid())
        {
            // If the hidden controller was an overlay, the one beneath stayed visible and only
            // needs its focus reset.
            if (!viewController.ShowAsOverlay())
            {
                SetViewControllerVisible(topViewController, true, animationType);
            }
            else
            {
                topViewController.ResetFocus();
            }
        }
    }

    /// <summary>
    /// 清除跳转栈
    /// </summary>
    public void ClearStack()
    {
        // Entries are dropped without hiding them or calling ViewDidDisappear.
        _viewControllerStack.Clear();
    }

    /// <summary>
    /// 获取栈顶控制器
    /// </summary>
    public UIViewControllerBase GetTopViewController()
    {
        if (_viewControllerStack.Count == 0)
            return null;

        return _viewControllerStack.Peek();
    }

    private void SetViewControllerVisible(UIViewControllerBase viewController, bool visible, UIViewControllerAnimationType animationType)
    {
        // The fade path needs a valid RootControl; otherwise, or for any other animation type,
        // visibility switches at once.
        if (viewController.RootControl.IsValid() && animationType == UIViewControllerAnimationType.Fade)
        {
            if (visible)
            {
                viewController.RootLayer.Visible = visible;
                viewController.RootControl.Modulate = Colors.Transparent;
                viewController.SetProcess(true);
                // ViewDidAppear runs before the fade-in task is queued, so the controller is set
                // up while still transparent.
                viewController.ViewDidAppear();

                _tasks.Add(CommonTasks.FadeIn(viewController.RootControl, FadeDuration));
            }
            else
            {
                viewController.RootLayer.Visible = visible;
                viewController.RootControl.Modulate = Colors.White;
                viewController.SetProcess(false);
                viewController.ViewDidDisappear();

                _tasks.Add(CommonTasks.FadeOut(viewController.RootControl, FadeDuration));
            }
        }
        else
        {
            viewController.RootLayer.Visible = visible;
            viewController.SetProcess(visible);

            if (visible) viewController.ViewDidAppear();
            else viewController.ViewDidDisappear();
        }
    }
}
