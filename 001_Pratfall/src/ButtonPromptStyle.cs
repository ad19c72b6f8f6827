/// <summary>
/// Button prompt styles; Auto is zero, so it is the default.
/// </summary>
public enum ButtonPromptStyle
{
	Auto = 0,
	Style1 = 1,
	Style2 = 2,
	Style3 = 3,
	Style4 = 4,
	Style5 = 5,
	KeyboardAndMouse = 6,
}
