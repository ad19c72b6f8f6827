/*
 * Helpers for working with folders: opening one in the system file explorer, deleting a tree
 * through Godot's DirAccess, and summing file sizes through either Godot's file API or System.IO.
 * Both size routines feed FormatBytes, which scales by 1024 up to TB.
 */
using System.Diagnostics;
using System.IO;
using Godot;

public static class FileHelper
{
	public static bool OpenDirectoryInFileExplorer(string path)
	{
		// Refuses outright on platforms without direct file access and on handhelds.
		if (!Game.Platform.IsSupportingDirectFileAccess() || Game.Platform.IsHandheld())
		{
			return false;
		}

		try
		{
			if (path.IsNotNullOrEmpty() && Directory.Exists(path))
			{
				Process.Start("explorer.exe", path);
			}

			// An empty or missing path still returns true; only an exception while launching gives
			// false.
			return true;
		}
		catch
		{
			return false;
		}
	}

	public static void DeleteDirectoryRecursive(string path)
	{
		using var dir = DirAccess.Open(path);
		if (dir == null) return;

		dir.ListDirBegin();
		string file;
		while ((file = dir.GetNext()) != string.Empty)
		{
			// Skips the self and parent entries so the recursion stays inside the tree.
			if (file == "." || file == "..") continue;
			var fullPath = path + "/" + file;
			if (dir.CurrentIsDir())
				DeleteDirectoryRecursive(fullPath);
			else
				DirAccess.RemoveAbsolute(fullPath);
		}
		dir.ListDirEnd();

		// Runs after the children have been removed, since Godot only removes empty directories.
		DirAccess.RemoveAbsolute(path);
	}

	public static long GetGodotFolderSize(string path)
	{
		var dir = DirAccess.Open(path);
		if (dir == null) return 0;

		long size = 0;
		dir.ListDirBegin();

		string file;
		while ((file = dir.GetNext()) != string.Empty)
		{
			if (file == "." || file == "..") continue;

			var fullPath = path + "/" + file;

			if (dir.CurrentIsDir())
			{
				size += GetGodotFolderSize(fullPath);
			}
			else
			{
				var f = Godot.FileAccess.Open(fullPath, Godot.FileAccess.ModeFlags.Read);
				if (f != null)
				{
					size += (long)f.GetLength();
					f.Close();
				}
			}
		}

		dir.ListDirEnd();
		return size;
	}

	public static string GetGodotFolderSizeFormatted(string path)
	{
		return FormatBytes(GetGodotFolderSize(path));
	}

	public static long GetGlobalFolderSize(string path)
	{
		long size = 0;

		foreach (var file in Directory.EnumerateFiles(path, "*", SearchOption.AllDirectories))
		{
			var info = new FileInfo(file);
			size += info.Length;
		}

		return size;
	}

	public static string GetGlobalFolderSizeFormatted(string path)
	{
		return FormatBytes(GetGlobalFolderSize(path));
	}

	private static readonly string[] Suffixes = { "B", "KB", "MB", "GB", "TB" };

	public static string FormatBytes(long bytes)
	{
		int i = 0;
		double dblBytes = bytes;

		while (dblBytes >= 1024 && i < Suffixes.Length - 1)
		{
			dblBytes /= 1024;
			i++;
		}

		// Below 1024 the raw integer is shown; 1536 becomes "1.50 KB" with two fixed decimals.
		return i == 0 ? $"{bytes} {Suffixes[i]}" : $"{dblBytes:F2} {Suffixes[i]}";
	}

}
