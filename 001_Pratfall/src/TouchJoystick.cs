/*
 * Turns one screen touch into a virtual joystick vector. A press inside the lower-left activation
 * zone claims that touch index, and with FloatingBase the base jumps under the finger. Each drag
 * from that same index moves the knob, clamped to ClampRadius, and recomputes Output through the
 * dead zone. Release zeroes Output and either tweens base and knob back to the starting center or
 * just recenters the knob.
 */
using Godot;

[GlobalClass]
public partial class TouchJoystick : Control
{
    [Export] public float ClampRadius = 80f;
    [Export] public float DeadZone = 0.15f;
    [Export] public bool FloatingBase = true;
    [Export] public float ActivationZoneHorizontalFraction = 0.5f;
    [Export] public float ActivationZoneVerticalFraction = 0.5f;
    [Export] public float SnapBackDuration = 0.12f;
    [Export] private Control _base;
    [Export] private Control _knob;

    public Vector2 Output => _output;
    public bool IsPressed => _touchIndex != -1;

    /// <summary>
    /// -1 means no touch is held, so only one finger drives the joystick at a time; extra presses
    /// are ignored until release.
    /// </summary>
    private int _touchIndex = -1;
    private Vector2 _center;
    /// <summary>
    /// Taken from the base's layout in _Ready, so snap-back returns to where the scene placed the
    /// base.
    /// </summary>
    private Vector2 _originalCenter;
    private Vector2 _output = Vector2.Zero;
    private Tween _snapTween;

    private static readonly NodePath GlobalPositionPath = new("global_position");

    public override void _Ready()
    {
        _originalCenter = _base.GlobalPosition + _base.Size / 2f;
        _center = _originalCenter;
        SetKnobOffset(Vector2.Zero);
    }

    public override void _Input(InputEvent inputEvent)
    {
        if (inputEvent is InputEventScreenTouch touch)
        {
            HandleTouch(touch);
        }
        else if (inputEvent is InputEventScreenDrag drag && drag.Index == _touchIndex)
        {
            UpdateFromPosition(drag.Position);
            // Marks the drag handled so other nodes do not also receive it.
            GetViewport().SetInputAsHandled();
        }
    }

    private void HandleTouch(InputEventScreenTouch touch)
    {
        if (touch.Pressed)
        {
            if (_touchIndex != -1 || !IsInActivationZone(touch.Position))
                return;
            _touchIndex = touch.Index;
            // Stops a running snap-back, which would otherwise keep pulling the base and knob away
            // from the new press.
            _snapTween?.Kill();
            if (FloatingBase)
            {
                _center = touch.Position;
                _base.GlobalPosition = _center - _base.Size / 2f;
            }
            UpdateFromPosition(touch.Position);
            GetViewport().SetInputAsHandled();
        }
        else if (touch.Index == _touchIndex)
        {
            _touchIndex = -1;
            _output = Vector2.Zero;
            if (FloatingBase)
                SnapBackToOrigin();
            else
                SetKnobOffset(Vector2.Zero);
            GetViewport().SetInputAsHandled();
        }
    }

    private bool IsInActivationZone(Vector2 screenPosition)
    {
        Vector2 screenSize = GetViewportRect().Size;
        float maxX = screenSize.X * ActivationZoneHorizontalFraction;
        // Example: a 1000x600 viewport with both fractions at 0.5 accepts presses with x <= 500
        // and y >= 300.
        float minY = screenSize.Y * (1.0f - ActivationZoneVerticalFraction);
        return screenPosition.X <= maxX && screenPosition.Y >= minY;
    }

    private void SnapBackToOrigin()
    {
        _center = _originalCenter;
        _snapTween?.Kill();
        _snapTween = CreateTween();
        // Parallel, so base and knob ease back together over SnapBackDuration instead of one after
        // the other.
        _snapTween.SetParallel();
        _snapTween.TweenProperty(_base, GlobalPositionPath, _originalCenter - _base.Size / 2f, SnapBackDuration)
                  .SetTrans(Tween.TransitionType.Back)
                  .SetEase(Tween.EaseType.Out);
        _snapTween.TweenProperty(_knob, GlobalPositionPath, _originalCenter - _knob.Size / 2f, SnapBackDuration)
                  .SetTrans(Tween.TransitionType.Back)
                  .SetEase(Tween.EaseType.Out);
    }

    private void UpdateFromPosition(Vector2 screenPosition)
    {
        Vector2 diff = screenPosition - _center;
        float distance = Mathf.Min(diff.Length(), ClampRadius);
        // Skips normalizing a near-zero vector when the finger sits on the center.
        Vector2 clampedPos = distance > 0.001f ? diff.Normalized() * distance : Vector2.Zero;
        SetKnobOffset(clampedPos);
        float normalizedDistance = distance / ClampRadius;
        if (normalizedDistance < DeadZone)
        {
            _output = Vector2.Zero;
            return;
        }
        // Example: ClampRadius 80, DeadZone 0.15, finger 48 px out gives 0.6, rescaled to
        // (0.6-0.15)/0.85 ≈ 0.53; at the clamp edge it reaches 1.
        float rescaled = (normalizedDistance - DeadZone) / (1.0f - DeadZone);
        _output = clampedPos.Normalized() * rescaled;
        // Screen Y grows downward, so flipping makes pushing up give positive Y.
        _output.Y *= -1f;
    }

    private void SetKnobOffset(Vector2 offset)
    {
        // Places the knob's top-left so its center sits at the base center plus offset.
        _knob.GlobalPosition = _base.GlobalPosition + _base.Size / 2f + offset - _knob.Size / 2f;
    }
}
