/*
 * Shows queued toast messages one at a time: each slides the panel in from above, stays for its
 * duration, slides back out, and then the next message is taken from the queue. Show adds to the
 * queue and starts the cycle only when nothing is showing. _Process counts display time and calls
 * ShowNextMessage, which either starts the hide animation or takes the next message. Hiding calls
 * ShowNextMessage again once it finishes. Slide animations share one cancellable job, and a
 * separate timer job hides the price panel.
 */
using Godot;
using System;
using System.Collections.Generic;

public partial class ToastUIController : Node
{
    public static ToastUIController Instance;

    [ExportGroup("Mappings")]
    [Export] public CanvasLayer RootLayer;
    [Export] public Control RootNode;
    [Export] public Control ToastControl;
    [Export] public RichTextLabel MessageLabel;
    [Export] public AudioStreamPlayer ToastSoundPlayer;
    [Export] public Control PriceControl;
    [Export] public RichTextLabel PriceLabel;
    [Export] public TextureRect PriceIcon;


    [ExportGroup("Settings")]
    [Export] public double MessageDuration = 3.0;

    [ExportGroup("Animation")]
    [Export] public float AnimationDuration = 1.0f;
    [Export] public float AnimationDelay = 0.5f;

    private readonly Queue<(string Message, double Duration, bool PlaySound)> _messages = new();

    private bool _isShowing;
    private double _currentDuration;
    private double _passedTime;

    private float _slideDistance;
    private float _originalPositionY;
    private float _targetPositionY;


    private JobHandle _animationJob;
    private JobHandle _priceAnimationJob;


    public override void _Ready()
    {
        base._Ready();
        Instance = this;

        // 计算滑动距离，包括原始位置
        _slideDistance = RootNode.Size.Y + RootNode.Position.Y;
        // The hidden position is the original Y minus height plus offset, which places the panel
        // just above the top edge: height 80 at Y 20 gives a hidden Y of 20 - 100 = -80.
        _originalPositionY = RootNode.Position.Y;

        ToastControl.Visible = false;
        // Processing stays off until a slide-in finishes, so display time is only counted while
        // the toast is fully shown.
        SetProcess(false);
    }

    public override void _Process(double delta)
    {
        if (!_isShowing)
        {
            return;
        }

        _passedTime += delta;

        if (_passedTime >= _currentDuration)
        {
            // ShowNextMessage turns processing off while hiding, so this runs once per message.
            ShowNextMessage();
        }
    }

    public void Show(string message, double duration = -1, bool playSound = true)
    {
        _messages.Enqueue((message, duration, playSound));

        // While a toast is on screen the message only waits in the queue until the current toast's
        // hide animation completes.
        if (!_isShowing)
        {
            ShowNextMessage();
        }
    }

    public void ShowPrice(string price, double duration = 5.0)
    {
        PriceControl.Visible = true;
        PriceLabel.Text = price;

        // Cancelling the earlier timer restarts the countdown, so an older timer cannot hide a
        // newer price early.
        Job.Cancel(ref _priceAnimationJob);
        _priceAnimationJob = WaitJob.Create(_ =>
        {
            PriceControl.Visible = false;
        }, duration);
    }

    private void ShowNextMessage()
    {
        if (_isShowing)
        {
            TriggerAnimation(_originalPositionY, _originalPositionY - _slideDistance, () =>
            {
                // Clearing the flag before calling ShowNextMessage again lets that call dequeue
                // the next message, or return with the toast hidden if the queue is empty.
                _isShowing = false;
                ToastControl.Visible = false;
                ShowNextMessage();
            });

            SetProcess(false);
            return;
        }

        if (_messages.Count == 0)
        {
            return;
        }

        _isShowing = true;
        _passedTime = 0f;

        var (message, duration, playSound) = _messages.Dequeue();
        MessageLabel.Text = message;
        ToastControl.Visible = true;
        _currentDuration = duration;

        // The default duration of -1, or any value of zero or less, uses MessageDuration.
        if (_currentDuration <= 0f)
        {
            _currentDuration = MessageDuration;
        }

        if (playSound)
        {
            ToastSoundPlayer.Play();
        }

        TriggerAnimation(_originalPositionY - _slideDistance, _originalPositionY, () => { SetProcess(true); });
    }

    private void TriggerAnimation(float startPositionY, float targetPositionY, Action onComplete = null)
    {
        // 设置 RootNode 的初始位置
        float initialPositionY = startPositionY;
        RootNode.Position = new Vector2(RootNode.Position.X, initialPositionY);

        // 设置目标位置
        _targetPositionY = targetPositionY;

        // 取消任何正在运行的动画任务
        Job.Cancel(ref _animationJob);

        // 初始化已过时间
        double passedTime = 0;

        // 开始新的动画任务
        _animationJob = Job.Create((job, delta) =>
        {
            passedTime += delta;

            // 计算插值系数 (0 到 1)
            double t = Mathf.Clamp(passedTime / AnimationDuration, 0, 1);

            // 使用插值计算当前位置
            float currentPositionY = (float)Mathf.Lerp(initialPositionY, _targetPositionY, t);
            RootNode.Position = new Vector2(RootNode.Position.X, currentPositionY);

            // 如果动画时间结束，完成 Job
            if (passedTime >= AnimationDuration + AnimationDelay)
            {
                // The job runs AnimationDelay past the slide: with 1.0 and 0.5, the panel stops at
                // 1.0s and onComplete runs at 1.5s.
                Job.Complete(ref job);
                onComplete?.Invoke();
            }
        });
    }
    [DebugAction("Toast")]
    private void TriggerTestToast()
    {
        Show("Test Toast", 5.0f);
    }
}
