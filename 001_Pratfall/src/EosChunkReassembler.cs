/*
 * Rebuilds messages that a sender split into fragments. Each buffer starts with a three-byte
 * header (message id, fragment index, fragment count) followed by payload bytes. TryAddChunk keeps
 * one in-progress record per connection key and message id, and stores a copy of each fragment in
 * its index slot. On the call that fills the last slot, it joins the slots in index order and
 * drops the record. Records that never complete are purged by age, but only on calls that do not
 * finish a message.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Handles reassembly of split EOS packets.
/// </summary>
public class EosChunkReassembler
{
    private const int HeaderSize = 3;

    /// <summary>
    /// Incomplete records older than this, counted from record creation rather than from the latest
    /// fragment, are removed by CleanupExpired.
    /// </summary>
    private readonly TimeSpan _expireAfter = TimeSpan.FromSeconds(30);

    private sealed class Inflight
    {
        public byte PacketId;
        public int Expected;
        /// <summary>
        /// Counts distinct fragment indexes stored, so duplicates never advance completion.
        /// </summary>
        public int Received;

        // Stores parts in order
        public byte[][] Parts;

        // Track what we have received
        public bool[] Seen;

        /// <summary>
        /// Running sum of stored payload lengths, used to allocate the assembled array once.
        /// </summary>
        public int TotalPayloadBytes;

        public DateTime CreatedAt = DateTime.UtcNow;
    }

    /// <summary>
    /// The connection key is part of the key, so equal message ids from two connections never mix;
    /// an id can be reused once its previous message completes and its record is removed.
    /// </summary>
    private readonly Dictionary<(string connectionKey, byte packetId), Inflight> _inflight = new();

    /// <summary>
    /// Add a raw EOS packet buffer. Returns true and outputs the complete reassembled message when ready.
    /// </summary>
    public bool TryAddChunk(string connectionKey, ReadOnlySpan<byte> packetData, out byte[] message)
    {
        message = null;

        if (packetData.Length < HeaderSize)
            return false;

        byte packetId = packetData[0];
        byte fragId = packetData[1];
        byte fragCount = packetData[2];

        // Example: count 3 allows indexes 0 to 2, so index 3 is dropped without touching any
        // state.
        if (fragCount == 0 || fragId >= fragCount)
            return false;

        // Empty when the buffer is exactly the header, which still counts as a fragment.
        var payload = packetData[HeaderSize..]; // chunk payload slice after 3-byte header

        var key = (connectionKey, packetId);

        // If the same id arrives with a different fragment count, the earlier record and its
        // fragments are replaced by a fresh one.
        if (!_inflight.TryGetValue(key, out var f))
        {
            f = new Inflight
            {
                PacketId = packetId,
                Expected = fragCount,
                Parts = new byte[fragCount][],
                Seen = new bool[fragCount]
            };
            _inflight[key] = f;
        }
        else if (f.Expected != fragCount)
        {
            // Restart if sender changed fragment count for same PacketId
            f = new Inflight
            {
                PacketId = packetId,
                Expected = fragCount,
                Parts = new byte[fragCount][],
                Seen = new bool[fragCount]
            };
            _inflight[key] = f;
        }

        // A repeated index keeps the first copy and is otherwise ignored.
        if (!f.Seen[fragId])
        {
            f.Seen[fragId] = true;
            f.Received++;

            // A span cannot be stored in a field, so the bytes are copied before the call returns.
            var copy = new byte[payload.Length];
            payload.CopyTo(copy);

            f.Parts[fragId] = copy;
            f.TotalPayloadBytes += copy.Length;
        }

        // Example: count 3 with fragments arriving as 2, 0, 1 sized 200, 1000, 1000 gives 2200
        // bytes, with slot 0 at offset 0, slot 1 at 1000 and slot 2 at 2000.
        if (f.Received == f.Expected)
        {
            var assembled = new byte[f.TotalPayloadBytes];
            int offset = 0;

            for (int i = 0; i < f.Expected; i++)
            {
                var part = f.Parts[i];
                if (part == null)
                {
                    _inflight.Remove(key);
                    return false;
                }

                Buffer.BlockCopy(part, 0, assembled, offset, part.Length);
                offset += part.Length;
            }

            _inflight.Remove(key);
            message = assembled;
            return true;
        }

        CleanupExpired();
        return false;
    }

    private void CleanupExpired()
    {
        if (_inflight.Count == 0) return;

        var now = DateTime.UtcNow;
        // Expired keys are collected first so the dictionary is not modified while it is being
        // enumerated.
        var toRemove = new List<(string connectionKey, byte packetId)>();

        foreach (var kvp in _inflight)
        {
            if (now - kvp.Value.CreatedAt > _expireAfter)
                toRemove.Add(kvp.Key);
        }

        foreach (var k in toRemove)
            _inflight.Remove(k);
    }

    public void Clear()
    {
        _inflight.Clear();
    }
}
