/*
 * Reorders voice packets by 16-bit sequence number in a 64-slot ring, stored at slot sequence %
 * 64. The buffer owns each pooled array until Pull hands it out or the buffer frees it. Pull
 * reports Buffering until PlayoutDelay packets are held and Starting once; after that it yields
 * one sequence per call as Ok or PacketLost.
 */
using System;
public class NetworkVoiceJitterBuffer
{
    private const int BufferSize = 64;
    private const int MaxBufferedPackets = 60;
    
    private const int MinPlayoutDelay = 1;
    private const int MaxPlayoutDelay = 8;

    /// <summary>
    /// Static, so every buffer shares one delay, and any UpdatePlayoutDelay call moves it for all
    /// of them.
    /// </summary>
    public static int PlayoutDelay = 3;

    private readonly NetworkVoiceJitterBufferItem?[] _slots;

    private TrackedArrayPool<byte> _pool;

    private ushort _nextPlayoutSequence;
    private bool _started;
    private int _bufferedCount;
    private bool _playbackStarted;

    public NetworkVoiceJitterBuffer(TrackedArrayPool<byte> pool)
    {
        _pool = pool;
        _slots = new NetworkVoiceJitterBufferItem?[BufferSize];
    }

    public bool Push(ushort sequenceNumber, NetworkVoiceJitterBufferItem item)
    {
        if (!_started)
        {
            _nextPlayoutSequence = sequenceNumber;
            _started = true;
        }

        // A full buffer is flushed and restarted at the incoming sequence, returning every held
        // array.
        if (_bufferedCount >= MaxBufferedPackets)
        {
            Log.Always($"Jitter buffer full, resyncing to sequence {sequenceNumber}");
            ClearSlots();
            _nextPlayoutSequence = sequenceNumber;
            _bufferedCount = 0;
            _playbackStarted = false;
        }

        // The offset uses ushort wraparound: next 65534 and sequence 3 give offset 5. Packets
        // older than the playout point wrap to large offsets and are refused, with their array
        // returned.
        ushort offset = (ushort)(sequenceNumber - _nextPlayoutSequence);
        if (offset >= BufferSize)
        {
            _pool.Return(item.Data, false);
            return false;
        }

        int slotIndex = sequenceNumber % BufferSize;

        // Return old packet if overwriting one
        if (_slots[slotIndex].HasValue)
        {
            _pool.Return(_slots[slotIndex].Value.Data, false);
            _bufferedCount--;
        }

        _slots[slotIndex] = item;
        _bufferedCount++;

        return true;
    }

    public NetworkVoiceJitterBufferResult Pull(out NetworkVoiceJitterBufferItem item)
    {
        item = default;

        if (!_started)
        {
            return NetworkVoiceJitterBufferResult.Buffering;
        }

        if (_bufferedCount < PlayoutDelay)
        {
            return NetworkVoiceJitterBufferResult.Buffering;
        }

        // The first pull past the delay only starts playback and yields no packet.
        if (!_playbackStarted)
        {
            _playbackStarted = true;
            return NetworkVoiceJitterBufferResult.Starting;
        }

        int slotIndex = _nextPlayoutSequence % BufferSize;
        var slot = _slots[slotIndex];
        _slots[slotIndex] = null;

        // The sequence advances even past an empty slot, so a missing packet is reported once and
        // then skipped.
        _nextPlayoutSequence++;

        if (slot.HasValue)
        {
            item = slot.Value;
            _bufferedCount--;

            return NetworkVoiceJitterBufferResult.Ok;
        }

        return NetworkVoiceJitterBufferResult.PacketLost;
    }

    public void Clear()
    {
        for (int i = 0; i < BufferSize; i++)
        {
            if (_slots[i].HasValue)
            {
                _pool.Return(_slots[i].Value.Data, false);
                _slots[i] = null;
            }
        }

        _bufferedCount = 0;
        _started = false;
        _nextPlayoutSequence = 0;
        _playbackStarted = false;
    }

    /// <summary>
    /// Aims for one packet per 20 ms of ping plus one, clamped to 1..8, and moves one step per
    /// call. Ping 95 gives 5, so a delay of 3 becomes 4.
    /// </summary>
    public void UpdatePlayoutDelay(double ping)
    {
        int target = 1 + (int)(ping / 20);
        target = Math.Clamp(target, MinPlayoutDelay, MaxPlayoutDelay);

        if (target > PlayoutDelay)
        {
            PlayoutDelay++;
            return;
        }

        if (target < PlayoutDelay)
        {
            PlayoutDelay--;
        }
    }

    /// <summary>
    /// Leaves the sequence, counters and started state untouched; the overflow path in Push resets
    /// those itself.
    /// </summary>
    private void ClearSlots()
    {
        for (int i = 0; i < BufferSize; i++)
        {
            if (_slots[i].HasValue)
            {
                _pool.Return(_slots[i].Value.Data, false);
                _slots[i] = null;
            }
        }
    }
}

/// <summary>
/// Holds one received voice packet. DataLength is kept separately from the length of the pooled
/// Data array.
/// </summary>
public struct NetworkVoiceJitterBufferItem
{
    public readonly byte SpeakerIndex;
    public readonly NetworkVoiceSourceType VoiceSourceType;
    public readonly byte[] Data;
    public readonly int DataLength;
    public readonly uint FrameSize;

    public NetworkVoiceJitterBufferItem(VoiceDataNetworkMessage message, byte[] data, int dataLength)
    {
        SpeakerIndex = message.SpeakerIndex;
        VoiceSourceType = message.VoiceSourceType;
        Data = data;
        DataLength = dataLength;
        FrameSize = message.FrameSize;
    }
}
