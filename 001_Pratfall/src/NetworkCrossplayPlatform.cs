using System;

[Flags]
public enum NetworkCrossplayPlatform
{
    None = 0,
    Steam = 1 << 0,
    PS5 = 1 << 1,
    Gdk = 1 << 2, // Microsoft Gaming (Xbox, Windows)
    /// <summary>
    /// All is the union of the three bits, value 7; new platforms must be added here too.
    /// </summary>
    All = Steam | PS5 | Gdk,
}
