using System;
using Godot;

/// <summary>
/// Single-finger camera look region for touch devices, active on the right
/// part of the screen. Exposes its smoothed drag delta as `Output`.
///
/// Single-finger drag = look.
/// Two quick taps in succession = OnDoubleTapped.
/// </summary>
[GlobalClass]
public partial class TouchCameraLook : Node
{
	[Export] public bool IsEnabled = true;
	[Export] public float TouchSensitivity = 2.0f;
	[Export] public float ActivationZoneFraction = 0.5f;
	[Export] public float SmoothingSpeed = 20.0f;

	// Tap-vs-drag and double-tap detection thresholds.
	// TapMaxDuration:     max time finger can be down before it counts as a drag (not a tap).
	// TapMaxMovement:     max distance (pixels) the finger can travel during a tap.
	// DoubleTapMaxInterval: max time between taps for them to count as a double-tap.
	// DoubleTapMaxDistance: max distance (pixels) between taps for a double-tap.
	[Export] public float DoubleTapMaxInterval = 0.30f;
	[Export] public float DoubleTapMaxDistance = 60.0f;
	[Export] public float TapMaxDuration = 0.20f;
	[Export] public float TapMaxMovement = 24.0f;

	public Action OnDoubleTapped;

	public Vector2 Output => _output;

	Vector2 _rawDelta = Vector2.Zero;
	Vector2 _output = Vector2.Zero;
	int _touchIndex = -1;
	bool _mouseDragging = false;

	ulong _pressTimeMsec;
	Vector2 _pressPosition;

	ulong _lastTapTimeMsec;
	Vector2 _lastTapPosition;

	public override void _UnhandledInput(InputEvent inputEvent)
	{
		if (!IsEnabled)
		{
			// A finger held while disabling is let go, so a press after re-enabling is not blocked.
			_touchIndex = -1;
			return;
		}

		if (inputEvent is InputEventScreenTouch touch)
		{
			HandleTouch(touch);
		}
		else if (inputEvent is InputEventScreenDrag drag)
		{
			if (drag.Index == _touchIndex)
			{
				_rawDelta += drag.Relative * TouchSensitivity;
			}
		}
	}

	public override void _Process(double delta)
	{
		if (!IsEnabled)
		{
			return;
		}

		// Frame-rate independent smoothing factor; at 20 and a 60 fps frame, 1 - e^(-0.333) gives
		// about 0.28 of the gap closed.
		float pt = 1.0f - Mathf.Exp(-SmoothingSpeed * (float)delta);
		// Accumulated drag for the frame is capped at length 1, so Output stays within the unit
		// circle.
		Vector2 newOutput = _rawDelta.LimitLength(1.0f);
		_output = _output.Lerp(newOutput, pt);
		// Deltas are consumed each frame; without this reset, movement would keep adding up after
		// the finger stops.
		_rawDelta = Vector2.Zero;
	}

	public void ClearOutput()
	{
		_output = Vector2.Zero;
		_rawDelta = Vector2.Zero;
	}

	void HandleTouch(InputEventScreenTouch touch)
	{
		if (touch.Pressed)
		{
			// Only the first finger to land in the zone drives look; other fingers never affect it
			// until release.
			if (_touchIndex == -1 && IsInActivationZone(touch.Position))
			{
				_touchIndex = touch.Index;
				_pressTimeMsec = Time.GetTicksMsec();
				_pressPosition = touch.Position;
			}
		}
		else if (touch.Index == _touchIndex)
		{
			_touchIndex = -1;
			EvaluateTap(touch.Position);
		}
	}

	void EvaluateTap(Vector2 releasePosition)
	{
		ulong now = Time.GetTicksMsec();
		// Ticks are unsigned milliseconds; 150 ms gives 0.15 seconds.
		float duration = (now - _pressTimeMsec) / 1000.0f;
		float movement = (releasePosition - _pressPosition).Length();

		if (duration > TapMaxDuration || movement > TapMaxMovement)
		{
			// It was a drag, not a tap - clear any pending tap state too so a
			// follow-up press doesn't accidentally register as a double-tap.
			_lastTapTimeMsec = 0;
			return;
		}

		// Quick tap detected - check whether it pairs with the previous tap.
		float sinceLastTap = (now - _lastTapTimeMsec) / 1000.0f;
		float distanceFromLastTap = (releasePosition - _lastTapPosition).Length();

		// Zero marks no pending tap, set after a drag or a completed double tap.
		if (_lastTapTimeMsec != 0
			&& sinceLastTap <= DoubleTapMaxInterval
			&& distanceFromLastTap <= DoubleTapMaxDistance)
		{
			OnDoubleTapped?.Invoke();
			_lastTapTimeMsec = 0; // reset so a third tap doesn't instantly trigger again
		}
		else
		{
			// The unmatched tap becomes the first of a possible pair.
			_lastTapTimeMsec = now;
			_lastTapPosition = releasePosition;
		}
	}

	bool IsInActivationZone(Vector2 screenPosition)
	{
		// With fraction 0.5 on a 1920-wide view, presses at X of 960 or more qualify.
		float zoneStart = GetViewport().GetVisibleRect().Size.X * (1.0f - ActivationZoneFraction);
		return screenPosition.X >= zoneStart;
	}
}
