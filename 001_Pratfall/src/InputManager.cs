using System;
using System.Collections.Generic;
using Godot;

/// <summary>
/// Tracks the device the player used last (for button prompts and device-specific controls) and
/// owns the mouse cursor: it is shown while at least one show request is held and captured once
/// the last one is released.
/// </summary>
public partial class InputManager : Node
{
    /// <summary>
    /// Stick and trigger movement below this is drift, not use of the gamepad.
    /// </summary>
    private const float JoypadMotionThreshold = 0.5f;

    /// <summary>
    /// Set from _EnterTree, so it points at the most recently entered instance.
    /// </summary>
    public static InputManager Instance;

    public static event Action<InputSource> OnLastInputSourceChanged;

    /// <summary>
    /// Raised with false when the gamepad in use disconnects and with true when it comes back;
    /// other gamepads are ignored.
    /// </summary>
    public static event Action<bool> OnCurrentControllerConnectionChanged;

    /// <summary>
    /// None follows the detected device. A gamepad source replaces the detected gamepad (its
    /// prompts are shown for any gamepad), Keyboard replaces keyboard and mouse; an override never
    /// turns a gamepad into a keyboard or the other way round.
    /// </summary>
    public static InputSource OverrideInputSource { get; set; } = InputSource.None;

    public static InputType LastInputType { get; private set; } = InputType.KeyboardAndMouse;

    /// <summary>
    /// Device id of the gamepad used last; keyboard and mouse input leave it unchanged.
    /// </summary>
    public static int LastDeviceId { get; private set; }

    public static bool IsCursorVisible { get; private set; }

    private static InputSource _lastInputSource = InputSource.Keyboard;
    private static InputSource _lastGamepadInputSource = InputSource.Xbox;

    /// <summary>
    /// Held requests in order; one requester may hold several, each released on its own.
    /// </summary>
    private readonly List<object> _showCursorRequests = new();

    public static InputSource LastInputSource
    {
        get
        {
            if (OverrideInputSource != InputSource.None &&
                IsInputSourceGamepad(OverrideInputSource) == IsInputSourceGamepad(_lastInputSource))
            {
                return OverrideInputSource;
            }

            return _lastInputSource;
        }
    }

    /// <summary>
    /// The gamepad whose prompts are shown while no gamepad is in use: a gamepad override, else the
    /// gamepad used last, else Xbox.
    /// </summary>
    public static InputSource FallbackGamepadInputSource =>
        IsInputSourceGamepad(OverrideInputSource) ? OverrideInputSource : _lastGamepadInputSource;

    public static bool IsInputSourceGamepad(InputSource inputSource)
    {
        return inputSource is InputSource.Xbox or InputSource.DualSense or InputSource.DualShock
            or InputSource.Switch or InputSource.SteamDeck;
    }

    public static bool IsInputSourceKeyboardOrMouse(InputSource inputSource)
    {
        return inputSource is InputSource.Keyboard or InputSource.Mouse;
    }

    public override void _EnterTree()
    {
        base._EnterTree();
        Instance = this;

        // Device changes are tracked while the game is paused too.
        ProcessMode = ProcessModeEnum.Always;

        Input.JoyConnectionChanged += OnJoyConnectionChanged;
    }

    public override void _ExitTree()
    {
        base._ExitTree();
        Input.JoyConnectionChanged -= OnJoyConnectionChanged;
    }

    public override void _Input(InputEvent inputEvent)
    {
        base._Input(inputEvent);

        switch (inputEvent)
        {
            case InputEventKey:
                SetLastInput(InputSource.Keyboard, InputType.KeyboardAndMouse);
                break;
            case InputEventMouseButton:
            case InputEventMouseMotion:
                SetLastInput(InputSource.Mouse, InputType.KeyboardAndMouse);
                break;
            case InputEventJoypadButton:
                LastDeviceId = inputEvent.Device;
                SetLastInput(GetGamepadInputSource(inputEvent.Device), InputType.Gamepad);
                break;
            case InputEventJoypadMotion joypadMotion when Mathf.Abs(joypadMotion.AxisValue) >= JoypadMotionThreshold:
                LastDeviceId = inputEvent.Device;
                SetLastInput(GetGamepadInputSource(inputEvent.Device), InputType.Gamepad);
                break;
        }
    }

    public void RequestShowCursor(object requester)
    {
        _showCursorRequests.Add(requester);
        UpdateCursor();
    }

    /// <summary>
    /// Drops one request of this requester; a release without a held request changes nothing.
    /// </summary>
    public void ReleaseShowCursor(object requester)
    {
        _showCursorRequests.Remove(requester);
        UpdateCursor();
    }

    private void UpdateCursor()
    {
        IsCursorVisible = _showCursorRequests.Count > 0;
        Input.MouseMode = IsCursorVisible ? Input.MouseModeEnum.Visible : Input.MouseModeEnum.Captured;
    }

    private static void SetLastInput(InputSource inputSource, InputType inputType)
    {
        LastInputType = inputType;

        if (inputType == InputType.Gamepad)
        {
            _lastGamepadInputSource = inputSource;
        }

        if (_lastInputSource == inputSource)
        {
            return;
        }

        _lastInputSource = inputSource;
        OnLastInputSourceChanged?.Invoke(LastInputSource);
    }

    /// <summary>
    /// Tells the pad family from the name the engine reports; unknown pads get Xbox prompts.
    /// </summary>
    private static InputSource GetGamepadInputSource(int device)
    {
        string joyName = Input.GetJoyName(device).ToLowerInvariant();

        if (joyName.Contains("steam deck"))
            return InputSource.SteamDeck;
        if (joyName.Contains("ps5") || joyName.Contains("dualsense"))
            return InputSource.DualSense;
        if (joyName.Contains("ps4") || joyName.Contains("ps3") || joyName.Contains("dualshock"))
            return InputSource.DualShock;
        if (joyName.Contains("nintendo") || joyName.Contains("switch") || joyName.Contains("joy-con"))
            return InputSource.Switch;

        return InputSource.Xbox;
    }

    private static void OnJoyConnectionChanged(long device, bool connected)
    {
        if (LastInputType == InputType.Gamepad && device == LastDeviceId)
        {
            OnCurrentControllerConnectionChanged?.Invoke(connected);
        }
    }
}
