/*
 * Chooses the platform backend: a registered OnPlatformInit callback wins if it returns a non-null
 * platform; otherwise a new SteamGamePlatform is created.
 */
using Godot;

public static class GamePlatformInit
{
    public delegate GamePlatformBase CustomPlatformInitCallback();

    public static CustomPlatformInitCallback OnPlatformInit;

    public static GamePlatformBase GetPlatform()
    {
        if (OnPlatformInit != null)
        {
            var customPlatform = OnPlatformInit();

            if (customPlatform != null)
            {
                return customPlatform;
            }
        }

        return new SteamGamePlatform();
    }
}
