/*
 * Keeps named byte arrays in an in-memory dictionary and persists the whole dictionary as one
 * MemoryPack blob through SaveDataQueue. Reads come straight from memory, and each change
 * serializes a full snapshot and queues a save. Loading, saving and pending-save flags allow at
 * most one write in flight; changes made meanwhile produce a single follow-up write.
 */
using System;
using System.Collections.Generic;
using Godot;
using MemoryPack;

public class VirtualFileSystem
{
    private readonly StringName _fileName;
    public bool IsReady { get; private set; }
    private VirtualFileSystemData _data;
    
    [MemoryPackIgnore]
    private bool _isSaving;
    [MemoryPackIgnore]
    private bool _isLoading;
    [MemoryPackIgnore]
    private bool _saveRequested;
    
    public VirtualFileSystem() : this("VirtualFileSystem") {
        
    }

    public VirtualFileSystem(StringName fileName) {
        _fileName = fileName;
        _data = new VirtualFileSystemData();
        // IsReady stays false until the first load finishes; files written before that are
        // merged into the loaded data.
        LoadFromDisk(() => {
            IsReady = true;
        });
    }

    public void SaveFile(string path, byte[] data) {
        _data.Data[path] = data;
        WriteFilesToDisk();
    }

    public byte[] LoadFile(string path) {
        // Returns null when the path is absent.
        return _data.Data.GetValueOrDefault(path);
    }

    public void DeleteFile(string path) {
        // A missing path returns here without triggering a write.
        if (!Exists(path)) {
            return;
        }
     
        _data.Data.Remove(path);
        WriteFilesToDisk();
    }

    public bool Exists(string path) {
        return _data.Data.ContainsKey(path);
    }
    
    
    private void LoadFromDisk(Action onComplete = null) {
        if (_isLoading) {
            return;
        }
        
        _isLoading = true;

        SaveDataQueue.Add(new SaveDataLoadQueueItem {
            SavegameName = _fileName,
            LoadMetaData = false,
            OnComplete = (result, data, meta) => {
                // A failed or empty load keeps the current data, and IsReady is still set.
                if (result == SaveDataLoadResult.Success && data != null && data.Length > 0) {
                    var loaded = MemoryPackSerializer.Deserialize<VirtualFileSystemData>(data);
                    // Entries written before the load finished overwrite loaded entries with the
                    // same path.
                    foreach (var entry in _data.Data) {
                        loaded.Data[entry.Key] = entry.Value;
                    }
                    _data = loaded;
                }
                _isLoading = false;
                if (_saveRequested) {
                    _saveRequested = false;
                    // Changes made while loading were not written yet, so one write now covers all
                    // of them.
                    WriteFilesToDisk();
                }
                
                onComplete?.Invoke();
            }
        });
    }

    private void WriteFilesToDisk(Action onComplete = null) {
        // While a load or write is queued, further changes start no new write; another write
        // is started once it completes.
        if (_isSaving || _isLoading) {
            _saveRequested = true;
            return;
        }
        
        _isSaving = true;
        // The snapshot is taken here. Changes after this point set _saveRequested and go into the
        // follow-up write.
        var bytes = MemoryPackSerializer.Serialize(_data);
        
        SaveDataQueue.Add(new SaveDataSaveQueueItem {
            SavegameName = _fileName,
            Data = bytes,
            OnComplete = (result) => {
                _isSaving = false;
                if (_saveRequested) {
                    _saveRequested = false;
                    WriteFilesToDisk();
                }
                // This runs once any follow-up write has been queued, not after that write
                // finishes.
                onComplete?.Invoke();
            }
        });
    }
}
