/*
 * Captures the local player's voice through Steamworks and decompresses received Steam voice
 * packets. Update appends captured voice into an internal stream while recording, GetData exposes
 * those bytes, and ResetData empties the stream for the next read. Decompress runs through two
 * reusable streams, and the sample rate is cached in a static shared by all instances.
 */
using System;
using System.IO;
using Steamworks;
using Godot;

/// <summary>
/// https://partner.steamgames.com/doc/features/voice
/// </summary>
public class NetworkSteamVoiceRecorder : NetworkVoiceRecorderBase
{
    /// <summary>
    /// Reused by every Decompress call, so the span Decompress returns is only valid until the next
    /// call.
    /// </summary>
    private readonly MemoryStream _compressionStreamIn = new(1024);
    private readonly MemoryStream _compressionStreamOut = new(1024);
    /// <summary>
    /// Holds captured compressed voice between Update and ResetData; GetData returns a view over
    /// its buffer, not a copy.
    /// </summary>
    private readonly MemoryStream _voiceStream = new(2048);
    
    private const double MinRecordingTime = 0.025;
    
    private static uint _sampleRate;
    public static bool UseMinRecordingTime { get; set; } = true;
    
    /// <summary>
    /// Stores the value from Time.GetTicksMsec at the last read.
    /// </summary>
    private double _lastRecordingTime = 0.0;
    
    public override void Update(double delta)
    {
        if (!IsRecording || !SteamClient.IsValid)
        {
            return;
        }
        
        if (UseMinRecordingTime)
        {
            ulong currentTimeMs = Time.GetTicksMsec();
            if (currentTimeMs - _lastRecordingTime < MinRecordingTime)
                return;
            
            _lastRecordingTime = currentTimeMs;
        }
        
        SteamUser.ReadVoiceData(_voiceStream);
    }
    
    public override void StartRecording()
    {
        if (IsRecording || !SteamClient.IsValid)
        {
            return;
        }
        
        IsRecording = true;
        SteamUser.VoiceRecord = true;
        
        // Pushes the optimal rate to Steam once; later calls return the cached value.
        GetSampleRate();
    }

    public override void StopRecording()
    {
        if (!IsRecording || !SteamClient.IsValid)
        {
            return;
        }
        
        IsRecording = false;
        SteamUser.VoiceRecord = false;
    }
    
    public static uint GetSampleRate(bool force = false)
    {
        // Operator precedence makes this (_sampleRate != 0 && !force) || !SteamClient.IsValid, so
        // an invalid client returns the cached value, which is 0 if none was ever fetched.
        if (_sampleRate != 0 && !force || !SteamClient.IsValid)
        {
            return _sampleRate;
        }
        
        _sampleRate = SteamUser.OptimalSampleRate;
        SteamUser.SampleRate = _sampleRate;
        return _sampleRate;
    }
        
    public override ReadOnlySpan<byte> Decompress(byte speakerIndex, int frameSize, ReadOnlyMemory<byte> data)
    {
        // Invalid client or empty input returns the input bytes unchanged.
        if (!SteamClient.IsValid || data.Length <= 0)
        {
            return data.Span;
        }
        
        _compressionStreamOut.SetLength(0);
        _compressionStreamIn.SetLength(0);
        
        _compressionStreamIn.Write(data.Span); // Only reads packets of data.Length
        _compressionStreamIn.Position = 0;
        
        int dataSize = SteamUser.DecompressVoice(_compressionStreamIn, data.Length, _compressionStreamOut);
        return new ReadOnlySpan<byte>(_compressionStreamOut.GetBuffer(), 0, dataSize);
    }
    
    public override (int, ReadOnlyMemory<byte>) GetData()
    {
        // Frame size is always 0 for Steam data; length comes from the stream, not its capacity.
        return (0, new ReadOnlyMemory<byte>(_voiceStream.GetBuffer(), 0, (int)_voiceStream.Length));
    }

    public override void ResetData()
    {
        _voiceStream.SetLength(0);
    }
}
