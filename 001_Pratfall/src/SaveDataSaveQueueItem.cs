/*
 * Writes data and metadata bytes under SavegameName through Game.Platform, passing the result to
 * OnComplete before Complete lets the queue continue.
 */
using System;
using Godot;

public class SaveDataSaveQueueItem : SaveDataQueueItemBase
{
    public Action<SaveDataSaveResult> OnComplete;
    public StringName SavegameName;
    public byte[] Data;
    public byte[] Meta;
    
    protected override void Process() {
        Game.Platform.SaveData(Data, Meta, SavegameName, (result) => {
            OnComplete?.Invoke(result);
            Complete();
        });
    }
}
