/*
 * Holds serialized network variable updates that arrive before their target variable exists, and
 * applies them once it does. Each entry's bytes are copied into a pooled buffer, and every removal
 * path hands that buffer back to the pool. Each ApplyData call walks all entries: found variables
 * are deserialized, applied and removed, while missing ones stay cached. If the config allows it,
 * missing ones older than MaxNetVarCacheAgeInMs are dropped.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using Godot;

public class NetworkCacheManager {
    public static TrackedArrayPool<byte> ArrayPool { get; } = new TrackedArrayPool<byte>();
    
    /// <summary>
    /// A single reader is reused, pointed at each entry's buffer in turn.
    /// </summary>
    private readonly ByteBufferReader _reader = new(0);
    private readonly List<NetworkVarCacheData> _varData = new(256);

    public void Cleanup() {
        _reader.SeekZero();
        ClearCache();
    }

    public void ApplyData() {
        int count = _varData.Count;
        if (count == 0) {
            return;
        }

        // Iterate backwards (safer for List removal)
        for (int i = count - 1; i >= 0; i--) {
            NetworkVarCacheData cache = _varData[i];
            NetworkVarBase networkVar = Network.ComponentManager.GetNetworkVar(cache.NetworkId, cache.Index);

            if (networkVar == null) {
                // Age is measured in Godot engine milliseconds; with a 5000 ms limit, an entry
                // cached at tick 1000 becomes removable from tick 6000 on.
                if (Time.GetTicksMsec() - cache.Time >= Network.Config.MaxNetVarCacheAgeInMs &&
                    Network.Config.RemoveOutdatedNetVarsFromCache) {
                    RemoveDataAtIndex(i);
                }
                continue;
            }

            try {
                _reader.SeekZero();
                _reader.Replace(cache.Data);
                // A failure to deserialize or apply is swallowed, and the entry is still removed
                // below.
                networkVar.Deserialize(_reader); 
                networkVar.ApplyData();
            }
            catch {
                // ignored
            }

            // Remove processed item regardless of success to prevent infinite loops/retries
            RemoveDataAtIndex(i);
        }
    }

    public void AddNetworkVarDataToCache(NetworkId networkId, byte index, ReadOnlyMemory<byte> data) {
        // Only the newest data for a given network id and index is kept; older entries are removed
        // first.
        RemoveNetworkVarDataFromCache(networkId, index);

        byte[] myBuffer = ArrayPool.Rent(data.Length);
        data.CopyTo(myBuffer);

        NetworkVarCacheData cacheData = new() {
            NetworkId = networkId,
            Index = index,
            Data = myBuffer,
            Time = Time.GetTicksMsec()
        };

        _varData.Add(cacheData);
    }
    
    private void RemoveDataAtIndex(int index) {
        NetworkVarCacheData data = _varData[index];
        _varData.RemoveAt(index);
        // The buffer is returned after removal, so no one may use an entry's Data once it has left
        // the list.
        ArrayPool.Return(data.Data);
    }

    private void RemoveNetworkVarDataFromCache(NetworkId networkId, byte index) {
        // Iterate backwards
        for (int i = _varData.Count - 1; i >= 0; i--) {
            NetworkVarCacheData cache = _varData[i];
            if (cache.NetworkId.Id == networkId.Id && cache.Index == index) {
                RemoveDataAtIndex(i);
            }
        }
    }

    private void ClearCache() {
        // Iterate backwards
        for (int i = _varData.Count - 1; i >= 0; i--) {
            RemoveDataAtIndex(i);
        }
    }

    public void ClearCache(NetworkId networkId) {
        // Iterate backwards
        for (int i = _varData.Count - 1; i >= 0; i--) {
            if (_varData[i].NetworkId.Id == networkId.Id) {
                RemoveDataAtIndex(i);
            }
        }
    }
    
    /// <summary>
    /// Returns the live list, not a copy, so changes made by callers affect the cache.
    /// </summary>
    public List<NetworkVarCacheData> GetNetworkVarDataCache() {
        return _varData;
    }
}

public struct NetworkVarCacheData {
    public NetworkId NetworkId;
    public byte Index;
    public byte[] Data;
    /// <summary>
    /// Godot tick count in milliseconds at the time of caching, read by the age check in ApplyData.
    /// </summary>
    public ulong Time;

    public override string ToString() {
        // Assumes Data is not null.
        return $"Id: {NetworkId}, Index: {Index}, Data Size: {Data.Length} bytes";
    }
}
