/*
 * Loads one save through Game.Platform, reading metadata first when LoadMetaData is set. It hands
 * both to OnComplete before Complete lets the queue start its next item.
 */
using System;
using Godot;

public class SaveDataLoadQueueItem : SaveDataQueueItemBase
{
    public Action<SaveDataLoadResult, byte[], byte[]> OnComplete;
    public StringName SavegameName;
    public bool LoadMetaData;

    protected override void Process() {
        if (LoadMetaData) {
            Game.Platform.LoadMetaData(SavegameName, (metaResult, meta) => {
                Game.Platform.LoadData(SavegameName, (result, data) => {
                    OnComplete?.Invoke(result, data, meta);
                    Complete();
                });
            });
        }
        else {
            Game.Platform.LoadData(SavegameName, (result, data) => {
                OnComplete?.Invoke(result, data, null);
                Complete();
            });
        }
    }
}
