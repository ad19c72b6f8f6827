/// <summary>
/// View controller animation kind whose only value is Fade at zero.
/// </summary>
public enum UIViewControllerAnimationType : int
{
	Fade = 0
}
