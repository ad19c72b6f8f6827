/*
 * Moves, resizes and fades a touch control inside the viewport. Position is stored as the
 * control's center expressed as a fraction of the viewport. Scale is measured against the size
 * captured in _Ready.
 */
using Godot;

public partial class TouchControl : MarginContainer {
    [Export] public TouchControlId Id;
    private Vector2 _baseSize;

    public override void _Ready() {
        base._Ready();
        _baseSize = Size;
    }

    public void UpdatePosition(Vector2 position) {
        var viewportRect = GetViewportRect().Size;
        // Turns the fractional center into pixels and subtracts half the size; e.g. (0.5,0.5) on
        // 1000x600 with a 100x50 control gives (450,275).
        var targetGlobalPos = position * viewportRect - Size / 2;
        // Clamping keeps the whole control on screen, so GetButtonPosition can return a different
        // value than the one passed in.
        targetGlobalPos.X = Mathf.Clamp(targetGlobalPos.X, 0, viewportRect.X - Size.X);
        targetGlobalPos.Y = Mathf.Clamp(targetGlobalPos.Y, 0, viewportRect.Y - Size.Y);
        GlobalPosition = targetGlobalPos;
    }

    public Vector2 GetButtonPosition() {
        var viewportRect = GetViewportRect().Size;
        return (GlobalPosition + Size / 2) / viewportRect;
    }

    public void UpdateScale(float scale) {
        // Keeps the center fixed while the size changes.
        var prevCenter = GlobalPosition + Size / 2;
        Size = _baseSize * scale;
        GlobalPosition = prevCenter - Size / 2;
    }

    public float GetButtonScale() {
        // Returns 1 when the base width is zero or NaN, avoiding a bad division.
        if (!(_baseSize.X > 0)) {
            return 1f;
        }
        return Size.X / _baseSize.X;
    }

    public void UpdateOpacity(float opacity) {
        var modulate = Modulate;
        modulate.A = Mathf.Clamp(opacity, 0, 1);
        Modulate = modulate;
    }

    public float GetButtonOpacity() {
        return Modulate.A;
    }
}
