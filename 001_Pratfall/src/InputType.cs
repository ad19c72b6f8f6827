/// <summary>
/// Two input categories: keyboard and mouse at zero, gamepad at one.
/// </summary>
public enum InputType
{
	KeyboardAndMouse  = 0,
	Gamepad           = 1
}
