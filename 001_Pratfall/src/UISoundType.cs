/// <summary>
/// UI sound cues Hover, Click and Cancel, numbered zero to two.
/// </summary>
public enum UISoundType : int
{
	Hover                  = 0,
	Click                  = 1,
	Cancel = 2,
}
