/*
 * Queues frames from one sender and applies them through Network.UpdateManager, which also returns
 * their pooled data. Frames that are dropped or cleared get the same cleanup.
 */
using System.Collections.Generic;
public class NetworkFrameJitterBuffer
{
    private readonly Queue<NetworkFrameJitterBufferItem> _frames = new();
    private uint _lastFrameCount;

    public bool DropOldFrames { get; init; }

    public int DroppedFramesCount { get; private set; }

    public void AddFrame(NetworkFrameJitterBufferItem frame)
    {
        _frames.Enqueue(frame);
    }

    /// <summary>
    /// Always applies the first frame, then continues only while two or more remain, so one frame
    /// is held back. With three queued, two are applied and one waits for the next call.
    /// </summary>
    public void ApplyFrames()
    {
        if (_frames.Count <= 0) return;

        do
        {
            var frame = _frames.Dequeue();

            // A stale frame, numbered at or below the last applied one, is freed and counted
            // instead of applied.
            if (DropOldFrames && frame.FrameCount <= _lastFrameCount)
            {
                DroppedFramesCount++;
                Network.UpdateManager.CleanupFrame(frame);
                continue;
            }

            Network.UpdateManager.ApplyFrameData(frame);
            _lastFrameCount = frame.FrameCount;
        } while (_frames.Count >= 2);
    }

    public Queue<NetworkFrameJitterBufferItem> GetFrames() => _frames;

    public void Clear()
    {
        DroppedFramesCount = 0;

        foreach (var frame in _frames)
        {
            Network.UpdateManager.CleanupFrame(frame);
        }

        _frames.Clear();
        _lastFrameCount = 0;
    }
}
