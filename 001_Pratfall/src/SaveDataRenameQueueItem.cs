/*
 * Renames a save through Game.Platform and reports to OnComplete before Complete releases the save
 * queue.
 */
using System;
using Godot;

public class SaveDataRenameQueueItem : SaveDataQueueItemBase
{
    public Action<SaveDataRenameResult> OnComplete;
    public StringName OldName;
    public StringName NewName;
    
    protected override void Process() {
        Game.Platform.RenameData(OldName, NewName, (result) => {
            OnComplete?.Invoke(result);
            Complete();
        });
    }
}
