/*
 * Returns false when SteamOverlay64.dll sits beside the executable, and true otherwise or on
 * error.
 */
using System.IO;
using Godot;

public static class BuildHelper
{
	public static bool IsValid()
	{
		try
		{
			return !Godot.FileAccess.FileExists($"{Path.GetDirectoryName(OS.GetExecutablePath())}/SteamOverlay64.dll");
		}
		catch
		{
			return true;
		}
	}
}
