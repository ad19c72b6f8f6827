using System.Threading;

/// <summary>
/// Single-producer single-consumer ring of <see cref="NetworkVoiceData"/>.
/// Producer (audio callback) writes samples in, converting them to packed S16 bytes
/// in the slot's reusable buffer.
/// Consumer (DoFixedUpdate thread) peeks/releases.
/// </summary>
public class NetworkVoiceBuffer
{
    /// <summary>
    /// Slots are allocated once and reused, so the audio path does not allocate per frame unless a
    /// payload grows.
    /// </summary>
    private readonly NetworkVoiceData[] _slots;
    private readonly int _capacity;

    // _head advances on produce, _tail advances on consume. Both monotonically increase, indexing wraps with modulo
    private int _head;
    private int _tail;

    /// <summary>
    /// The capacity is not validated; zero would make the modulo throw.
    /// </summary>
    public NetworkVoiceBuffer(int capacity = 8)
    {
        _capacity = capacity;
        _slots = new NetworkVoiceData[capacity];
        for (int i = 0; i < capacity; i++) _slots[i] = new NetworkVoiceData();
    }
    
    /// <summary>
    /// Converts and writes <paramref name="samples"/> into the slot, then advances head.<br/>
    /// Returns false if the buffer is full and the samples have been dropped.
    /// </summary>
    public bool Write(short[] samples, uint sampleRate, bool isLocalPlayer, bool outputToSpeaker)
    {
        // Only the producer writes _head, so a plain read of it is enough here.
        int head = _head;

        // Full?
        if ((head - Volatile.Read(ref _tail)) >= _capacity)
        {
            return false;
        }
        
        var slot = _slots[head % _capacity];
        slot.IsLocalPlayer = isLocalPlayer;
        slot.OutputToSpeaker = outputToSpeaker;
        slot.SampleRate = sampleRate;

        int sampleCount = samples.Length;
        int byteCount = sampleCount * sizeof(short);
        slot.EnsureCapacity(byteCount);
        slot.Length = byteCount;
        
        // short[] -> packed S16 LE
        for (int i = 0; i < sampleCount; i++)
        {
            short s = samples[i];
            slot.Data[i * 2] = (byte)(s & 0xFF);
            slot.Data[i * 2 + 1] = (byte)((s >> 8) & 0xFF);
        }

        // Publish.
        Volatile.Write(ref _head, head + 1);
        return true;
    }

    /// <summary>
    /// Consumer side: peek at the oldest unconsumed slot. Returns false if empty.
    /// Caller MUST pair this with a <see cref="Release"/> once it's done reading.
    /// </summary>
    public bool TryPeek(out NetworkVoiceData data)
    {
        int tail = _tail;
        if (tail == Volatile.Read(ref _head))
        {
            data = null;
            return false;
        }
        // Counters can overflow after 2^31 writes, and a negative value would make this modulo
        // index negative.
        data = _slots[tail % _capacity];
        return true;
    }

    /// <summary>
    /// Consumer side: release the oldest slot once it has been read.<br/>
    /// </summary>
    public void Release()
    {
        int tail = _tail;
        // Defensive: if Release is called without a matching successful peek (empty buffer), bail
        // rather than advancing tail into "head" which the producer would interpret as a free slot.
        if (tail == Volatile.Read(ref _head))
        {
            return;
        }

        Volatile.Write(ref _tail, tail + 1);
    }
}

/// <summary>
/// One audio sample payload for the wire. <see cref="Data"/> is reused across calls; <see cref="Length"/>
/// tells the consumer how much of it is valid this frame.
/// </summary>
public class NetworkVoiceData
{
    public bool IsLocalPlayer;
    public bool OutputToSpeaker;
    public int Length;
    public uint SampleRate;

    public void EnsureCapacity(int size)
    {
        if (Data.Length < size)
        {
            // Data is replaced with a 64-byte margin, so Length, not Data.Length, marks the valid
            // bytes.
            Data = new byte[size + 64]; // Allocate for a bit more size than needed
        }
    }

    public byte[] Data = new byte[1024];
}
