/*
 * Keeps one current savegame in memory and moves it to and from platform storage through a shared
 * queue of load, rename, save and delete jobs. Setup sets the save name, backup name and format,
 * then loads, and the other methods rely on those fields, so Setup must run first. Loading falls
 * back from the main save to the backup and then to a fresh savegame. Saving waits, renames the
 * old save to the backup, serializes, and queues the write.
 */
using Godot;
using MemoryPack;
using System;
using System.Text;
using System.Text.Json;

public static class SavegameManager
{
	public delegate void SaveDataCallback();

	private static MetaSavegame _metaSavegame;
	private static StringName _savegameName;
	private static StringName _savegameBackupName;
	private static bool _useBinarySerialization;
	public static bool CreateSavegameBackupOnSave { get; set; } = true;

	private static bool _isSaving;
	private static ulong _lastSaveTime;

	public static Savegame CurrentSavegame { get; private set; }

	public static event SaveDataCallback OnGameWillSave;
	public static event SaveDataCallback OnGameDidSave;

	public static void Setup(StringName savegameName, bool useBinarySerialization, Action<SaveDataLoadResult, Savegame> onGameDidLoad = null)
	{
		_metaSavegame = new MetaSavegame();
		_metaSavegame.GameVersion = Game.Version.GetVersionNumber();

		_useBinarySerialization = useBinarySerialization;

		_savegameName = savegameName;
		// For a save named "slot1" the backup is "slot1.bak"; CreateBackup renames to it and Load
		// falls back to it.
		_savegameBackupName = new StringName((string)savegameName + ".bak");

		Load(onGameDidLoad);
	}

	public static void Load(Action<SaveDataLoadResult, Savegame> onGameDidLoad = null)
	{
		LoadData(_savegameName, (result, savegame) =>
		{
			if (result == SaveDataLoadResult.Success && savegame != null)
			{
				CurrentSavegame = savegame;
				CurrentSavegame.ValidateSavegame();
				UpdateLastSaveTime();

				onGameDidLoad?.Invoke(result, CurrentSavegame);
			}
			else
			{
				// Reached when the main load failed or yielded null, which LoadData also returns
				// for empty or undeserializable data.
				LoadData(_savegameBackupName, (backupResult, backupSavegame) =>
				{
					if (backupResult == SaveDataLoadResult.Success && backupSavegame != null)
					{
						CurrentSavegame = backupSavegame;
					}
					else
					{
						CurrentSavegame = new Savegame();
					}

					CurrentSavegame.ValidateSavegame();
					UpdateLastSaveTime();

					// The caller gets the backup's result, so a failed main load with a good
					// backup reports Success.
					onGameDidLoad?.Invoke(backupResult, CurrentSavegame);
				});
			}
		});
	}

	public static void Save(double waitTime = 1.0, Action<SaveDataSaveResult> onGameDidSave = null)
	{
		// A request made while a save is in progress, or before anything has loaded, is dropped,
		// not queued.
		if (_isSaving || CurrentSavegame == null)
		{
			return;
		}

		_isSaving = true;

		OnGameWillSave?.Invoke();

		WaitJob.Create((_) =>
		{
			// The old file becomes the backup before the new data is written.
			CreateBackup(() =>
			{
				var now = Time.GetTicksMsec();
				// Adds milliseconds since the last load or save; last at 10000 and now 70000 adds
				// 60000.
				CurrentSavegame.Playtime += (now - _lastSaveTime);
				UpdateLastSaveTime();

				byte[] data = null;
				byte[] meta = null;
				try
				{
					meta = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(_metaSavegame, MetaSavegameSourceGenerationContext.Default.MetaSavegame));

					if (_useBinarySerialization)
					{
						data = MemoryPackSerializer.Serialize(CurrentSavegame);
					}
					else
					{
						var json = JsonSerializer.Serialize(CurrentSavegame, SavegameSourceGenerationContext.Default.Savegame);
						data = json.ToUtf8Buffer();
					}

					// The flag clears once serialization ends, before the queued write completes.
					_isSaving = false;
				}
				catch
				{
					_isSaving = false;
					onGameDidSave?.Invoke(SaveDataSaveResult.SerializationFailed);
					return;
				}

				SaveDataQueue.Add(new SaveDataSaveQueueItem
				{
					SavegameName = _savegameName,
					Data = data,
					Meta = meta,
					OnComplete = (result) =>
					{
						// Fires for every write result, failures included.
						OnGameDidSave?.Invoke();
						onGameDidSave?.Invoke(result);
					}
				});
			});
		}, waitTime);
	}

	public static void Delete(Action<SaveDataDeleteResult> onGameDidDelete = null)
	{
		SaveDataQueue.Add(new SaveDataDeleteQueueItem
		{
			SavegameName = _savegameName,
			OnComplete = (result) =>
			{
				onGameDidDelete?.Invoke(result);
			}
		});
	}

	private static void LoadData(StringName savegameName, Action<SaveDataLoadResult, Savegame> onGameDidLoad)
	{
		SaveDataQueue.Add(new SaveDataLoadQueueItem
		{
			SavegameName = savegameName,
			LoadMetaData = false,
			OnComplete = (result, data, _) =>
			{
				Savegame savegame = null;

				try
				{
					if (result == SaveDataLoadResult.Success)
					{
						if (data != null && data.Length > 0)
						{
							if (_useBinarySerialization)
							{
								savegame = MemoryPackSerializer.Deserialize<Savegame>(data);
							}
							else
							{
								var json = Encoding.UTF8.GetString(data);
								savegame = JsonSerializer.Deserialize(json, SavegameSourceGenerationContext.Default.Savegame);
							}
						}
					}
				}
				catch
				{
					// ignore
				}

				// A swallowed deserialization error leaves savegame null while result may still be
				// Success; Load treats that null as a failure.
				onGameDidLoad?.Invoke(result, savegame);
			}
		});
	}

	private static void CreateBackup(Action onComplete)
	{
		if (!CreateSavegameBackupOnSave)
		{
			onComplete?.Invoke();
			return;
		}

		SaveDataQueue.Add(new SaveDataRenameQueueItem
		{
			OldName = _savegameName,
			NewName = _savegameBackupName,
			OnComplete = (_) => onComplete?.Invoke(),
		});
	}

	private static void UpdateLastSaveTime()
	{
		_lastSaveTime = Time.GetTicksMsec();
	}
}
