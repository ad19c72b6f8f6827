/*
 * Target platforms; renaming a value changes the text CSV rows must match.
 */
namespace SharedCode
{
    public enum PlatformName
    {
        Win64,
        Linux64,
        Android,
        Switch,
        PS4,
        PS5,
        XboxOneGDK,
        XSX,
    }
}
