/*
 * Records the size of each sent and received network message while bandwidth tracking is enabled
 * in config, adding an entry to a per-direction ring buffer and raising running packet and byte
 * totals. The bandwidth queries sum the buffered entries whose timestamps fall within an age
 * window of the current network time, so they see only what the buffers still hold. Recorded voice
 * data is counted separately, and Cleanup resets all of this state.
 */
namespace Pratfall.Steamworks;

public class NetworkStatsManager
{
    /// <summary>
    /// Created with capacity 120; the bandwidth queries read only entries still in this buffer.
    /// </summary>
    public RingBuffer<NetworkMessageSizeStat> OutboundPacketStats { get; } = new RingBuffer<NetworkMessageSizeStat>(120);
    public uint TotalOutboundPackets { get; private set; }
    public uint TotalOutboundBytes { get; private set; }
    public RingBuffer<NetworkMessageSizeStat> InboundPacketStats { get; } = new RingBuffer<NetworkMessageSizeStat>(120);
    public uint TotalInboundPackets { get; private set; }
    public uint TotalInboundBytes { get; private set; }
    public uint TotalRecordedVoiceData { get; private set; }
    public void TrackOutboundPacket(NetworkMessageId messageId, int packetSize, NetworkMessageSendOption sendOption, NetworkTrafficType trafficType)
    {
        // When tracking is off, neither the buffer nor the totals change, so totals cover only
        // tracked periods.
        if (!Network.Config.TrackBandwidth)
            return;
        this.OutboundPacketStats.Add(new NetworkMessageSizeStat()
        {
            TrafficType = trafficType,
            Timestamp = Network.UpdateManager.NetworkTime,
            MessageId = messageId,
            PacketSize = packetSize,
            SendOption = sendOption
        });
        ++this.TotalOutboundPackets;
        // The totals are uint, so in the default unchecked context they wrap after 4,294,967,295
        // bytes.
        this.TotalOutboundBytes = this.TotalOutboundBytes + (uint) packetSize;
    }

    public void TrackInboundPacket(NetworkMessageId messageId, int packetSize, NetworkTrafficType trafficType)
    {
        if (!Network.Config.TrackBandwidth)
            return;
        // No send option is recorded for inbound packets.
        this.InboundPacketStats.Add(new NetworkMessageSizeStat()
        {
            TrafficType = trafficType,
            Timestamp = Network.UpdateManager.NetworkTime,
            MessageId = messageId,
            PacketSize = packetSize
        });
        ++this.TotalInboundPackets;
        this.TotalInboundBytes = this.TotalInboundBytes + (uint) packetSize;
    }

    public long GetOutboundBandwidth(NetworkTrafficType trafficType, double ageThreshold = 1.0)
    {
        long num = 0;
        foreach (NetworkMessageSizeStat outboundPacketStat in this.OutboundPacketStats)
        {
            // NetworkTrafficType.Everything matches every entry regardless of its own traffic type.
            if (trafficType == NetworkTrafficType.Everything || outboundPacketStat.TrafficType == trafficType)
            {
                NetworkUpdateManager updateManager = Network.UpdateManager;
                // With no update manager, the difference is empty and .Value below throws
                // InvalidOperationException, but only when a matching entry exists.
                double? nullable = updateManager != null ? new double?(updateManager.NetworkTime) : new double?();
                double timestamp = outboundPacketStat.Timestamp;
                // Age is current time minus the stamp: at time 10.5 with threshold 1.0, an entry
                // stamped 9.8 (age 0.7) counts and one at 9.2 (age 1.3) is skipped.
                if ((nullable.HasValue ? new double?(nullable.GetValueOrDefault() - timestamp) : new double?()).Value > ageThreshold)
                    continue;
                num += (long) outboundPacketStat.PacketSize;
            }
        }
        // Returns summed packet sizes in the window, or 0 when nothing matches.
        return num;
    }

    public long GetInboundBandwidth(NetworkTrafficType trafficType, double ageThreshold = 1.0)
    {
        long num = 0;
        foreach (NetworkMessageSizeStat inboundPacketStat in this.InboundPacketStats)
        {
            // Matches entries the same way as the outbound query.
            if (trafficType == NetworkTrafficType.Everything || inboundPacketStat.TrafficType == trafficType)
            {
                NetworkUpdateManager updateManager = Network.UpdateManager;
                double? nullable = updateManager != null ? new double?(updateManager.NetworkTime) : new double?();
                double timestamp = inboundPacketStat.Timestamp;
                if ((nullable.HasValue ? new double?(nullable.GetValueOrDefault() - timestamp) : new double?()).Value > ageThreshold)
                    continue;
                num += (long) inboundPacketStat.PacketSize;
            }
        }
        return num;
    }

    /// <summary>
    /// Unlike packet tracking, this is counted even when bandwidth tracking is off.
    /// </summary>
    public void TrackRecordedVoiceData(uint size) => this.TotalRecordedVoiceData += size;

    /// <summary>
    /// Empties both buffers and zeroes all five counters.
    /// </summary>
    public void Cleanup()
    {
        this.OutboundPacketStats.Clear();
        this.InboundPacketStats.Clear();
        this.TotalOutboundPackets = 0U;
        this.TotalInboundPackets = 0U;
        this.TotalOutboundBytes = 0U;
        this.TotalInboundBytes = 0U;
        this.TotalRecordedVoiceData = 0U;
    }
}
