/*
 * Runs save items one at a time. Add starts an item only when none is running, and each item's
 * completion callback clears it and starts the next. Clear drops pending items but not the running
 * one.
 */
using System.Collections.Generic;
public static class SaveDataQueue
{
    private static readonly Queue<SaveDataQueueItemBase> Queue = new();
    private static SaveDataQueueItemBase? _currentItem;
    
    public static void Add(SaveDataQueueItemBase item) {
        Queue.Enqueue(item);
        ProcessQueue();
    }

    public static int GetQueueCount() {
        return Queue.Count;
    }

    public static void Clear() {
        Queue.Clear();
    }
    
    private static void ProcessQueue() {
        if (_currentItem != null || Queue.Count == 0) {
            return;
        }

        _currentItem = Queue.Dequeue();
        
        _currentItem.Start(() => {
            _currentItem = null;
            ProcessQueue();
        });
    }
}
