/*
 * MemoryPack-serializable holder mapping virtual file paths to their raw bytes.
 */
using System.Collections.Generic;
using MemoryPack;

[MemoryPackable]
public partial class VirtualFileSystemData
{
    public Dictionary<string, byte[]> Data = new(16);
}
