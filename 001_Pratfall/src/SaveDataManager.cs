/*
 * Stores named save slots as paired data and metadata files under a fixed user directory, running
 * the save, load, delete and rename file work on a pool thread through Task.Run. Each async
 * operation turns any exception into a GenericError result. It hands its result to the callback on
 * the main thread, queuing it through MainThreadDispatcher when the await resumes elsewhere.
 * Listing slots is synchronous and fills a list the caller owns.
 */
using Godot;
using Godot.Collections;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static SaveDataManager;

public static class SaveDataManager
{
	public const string SaveDataPath = "user://save_data";
	public const string UserDataPath = "user://user_data";
	private const string SaveDataExtension = ".sav";
	private const string MetaDataExtension = ".meta.sav";

	public static void CreateDataPath()
	{
		if (!DirAccess.DirExistsAbsolute(SaveDataPath)) DirAccess.MakeDirAbsolute(SaveDataPath);
		if (!DirAccess.DirExistsAbsolute(UserDataPath)) DirAccess.MakeDirAbsolute(UserDataPath);
	}

	public static async Task SaveDataAsync(byte[] data, byte[] meta, StringName name, GamePlatformBase.DataSaved onComplete)
	{
		SaveDataSaveResult result;
		try
		{
			result = await Task.Run(() =>
			{
				// A null array skips that file, so metadata can be rewritten without touching the
				// data file, and the reverse.
				if (data != null)
				{
					using var f = FileAccess.Open(GetDataPath(name), FileAccess.ModeFlags.Write);
					if (f == null) return SaveDataSaveResult.GenericError;
					f.StoreBuffer(data);
				}
				// Reached only after the data write succeeded; if the metadata file then fails to
				// open, the result is GenericError while the new data file stays written.
				if (meta != null)
				{
					using var f = FileAccess.Open(GetMetaDataPath(name), FileAccess.ModeFlags.Write);
					if (f == null) return SaveDataSaveResult.GenericError;
					f.StoreBuffer(meta);
				}
				return SaveDataSaveResult.Success;
			});
		}
		catch
		{
			result = SaveDataSaveResult.GenericError;
		}

		// Callbacks must run on the main thread; if the continuation resumed on another thread, an
		// error is logged and the call is deferred to the dispatcher queue.
		if (ThreadHelper.IsMainThread())
		{
			onComplete?.Invoke(result);
		}
		else
		{
			Log.Error("SaveDataAsync returned not on main thread");
			MainThreadDispatcher.Instance.Enqueue(() => { onComplete?.Invoke(result); });
		}
	}

	public static async Task LoadDataAsync(StringName name, GamePlatformBase.DataLoaded onComplete)
	{
		await LoadFileAsync(GetDataPath(name), onComplete);
	}

	public static async Task LoadMetaDataAsync(StringName name, GamePlatformBase.DataLoaded onComplete)
	{
		await LoadFileAsync(GetMetaDataPath(name), onComplete);
	}

	private static async Task LoadFileAsync(string filePath, GamePlatformBase.DataLoaded onComplete)
	{
		SaveDataLoadResult result;
		byte[] data = null;
		try
		{
			(result, data) = await Task.Run<(SaveDataLoadResult, byte[])>(() =>
			{
				// A missing file is reported apart from read failures, with a null buffer.
				if (!FileAccess.FileExists(filePath)) return (SaveDataLoadResult.DataDoesNotExist, null);
				using var f = FileAccess.Open(filePath, FileAccess.ModeFlags.Read);
				if (!f.IsValid()) return (SaveDataLoadResult.GenericError, null);
				return (SaveDataLoadResult.Success, f.GetBuffer((long)f.GetLength()));
			});
		}
		catch
		{
			// data stays null here, so the callback receives null on any exception.
			result = SaveDataLoadResult.GenericError;
		}

		if (ThreadHelper.IsMainThread())
		{
			onComplete?.Invoke(result, data);
		}
		else
		{
			Log.Error("LoadFileAsync returned not on main thread");
			MainThreadDispatcher.Instance.Enqueue(() => { onComplete?.Invoke(result, data); });
		}
	}

	public static async Task DeleteDataAsync(StringName name, GamePlatformBase.DataDeleted onComplete)
	{
		SaveDataDeleteResult result;
		try
		{
			result = await Task.Run(() =>
			{
				var p = GetDataPath(name);
				// Absent files are skipped, so deleting a slot with no files succeeds; a failed
				// data removal returns before the metadata file is tried.
				if (FileAccess.FileExists(p))
					if (DirAccess.RemoveAbsolute(p) != Error.Ok) return SaveDataDeleteResult.GenericError;
				p = GetMetaDataPath(name);
				if (FileAccess.FileExists(p))
					if (DirAccess.RemoveAbsolute(GetMetaDataPath(name)) != Error.Ok) return SaveDataDeleteResult.GenericError;
				return SaveDataDeleteResult.Success;
			});
		}
		catch
		{
			result = SaveDataDeleteResult.GenericError;
		}

		if (ThreadHelper.IsMainThread())
		{
			onComplete?.Invoke(result);
		}
		else
		{
			Log.Error("DeleteDataAsync returned not on main thread");
			MainThreadDispatcher.Instance.Enqueue(() => { onComplete?.Invoke(result); });
		}
	}

	public static async Task RenameDataAsync(StringName oldName, StringName newName, GamePlatformBase.DataRenamed onComplete)
	{
		SaveDataRenameResult result;
		try
		{
			result = await Task.Run(() =>
			{
				string oldDataPath = GetDataPath(oldName);
				string oldMetaPath = GetMetaDataPath(oldName);
				string newDataPath = GetDataPath(newName);
				string newMetaPath = GetMetaDataPath(newName);

				// Each file is renamed on its own; if only the data file exists, only it moves.
				if (FileAccess.FileExists(oldDataPath))
					if (DirAccess.RenameAbsolute(oldDataPath, newDataPath) != Error.Ok) return SaveDataRenameResult.GenericError;
				if (FileAccess.FileExists(oldMetaPath))
					if (DirAccess.RenameAbsolute(oldMetaPath, newMetaPath) != Error.Ok) return SaveDataRenameResult.GenericError;
				return SaveDataRenameResult.Success;
			});
		}
		catch
		{
			result = SaveDataRenameResult.GenericError;
		}

		if (ThreadHelper.IsMainThread())
		{
			onComplete?.Invoke(result);
		}
		else
		{
			Log.Error("RenameDataAsync returned not on main thread");
			MainThreadDispatcher.Instance.Enqueue(() => { onComplete?.Invoke(result); });
		}
	}

	public static void GetSavedData(List<StringName> names, GamePlatformBase.DataFound onComplete)
	{
		// The caller's list is cleared and refilled in place, and the same list is passed to the
		// callback.
		names.Clear();

		try
		{
			using var dir = DirAccess.Open(SaveDataPath);
			dir.ListDirBegin();
			try
			{
				var fileName = dir.GetNext();
				while (!string.IsNullOrEmpty(fileName))
				{
					if (!dir.CurrentIsDir())
					{
						// Matches names ending in "..sav"; trimming SaveDataExtension.Length + 1 =
						// 5 characters turns "a..sav" into "a".
						if (fileName.EndsWith("." + SaveDataExtension) && !fileName.EndsWith("." + MetaDataExtension))
						{
							names.Add(fileName.Substring(0, fileName.Length - SaveDataExtension.Length - 1));
						}
					}

					fileName = dir.GetNext();
				}
			}
			catch
			{

			}
			// An exception while iterating is swallowed, so the callback still reports Success
			// with the names gathered up to that point.
			dir.ListDirEnd();

			onComplete?.Invoke(SaveDataGetResult.Success, names);
		}
		catch (Exception)
		{
			// Reached when opening, starting or ending the directory listing throws.
			onComplete?.Invoke(SaveDataGetResult.GenericError, names);
		}
	}

	private static string GetDataPath(StringName name) => SaveDataPath + "/" + name + "." + SaveDataExtension;
	private static string GetMetaDataPath(StringName name) => SaveDataPath + "/" + name + "." + MetaDataExtension;
}
