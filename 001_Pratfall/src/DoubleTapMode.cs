// Describes what this touch button does when double-clicked
public enum DoubleTapMode
{
    /// <summary>
    /// None means a double tap triggers nothing; other members name the action.
    /// </summary>
    None,
    Sprint,
    Jump,
    Flare,
}
