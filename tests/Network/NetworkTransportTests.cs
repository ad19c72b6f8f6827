/*
 * These tests check the transport pieces that run without the engine. A built frame is compressed
 * with LZ4, wrapped in a FrameCompressedNetworkMessage, serialized, read back and decompressed to
 * the same bytes. The voice jitter buffer is fed out-of-order, missing, late, duplicate and
 * wrapping sequence numbers. EosChunkReassembler joins fragments, and IsAddressedToLocalMember
 * filters incoming messages. Voice arrays are rented from a TrackedArrayPool, and RentedCount
 * dropping back to 0 after Clear shows that every array was returned.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests.Networking
{
    // Frame compression, the voice jitter buffer, EOS chunk reassembly and the receive check. The frame jitter buffer
    // is not covered: ApplyFrames and Clear hand every frame to Network.UpdateManager, and
    // Network's static setup asks the engine for its physics tick rate.
    public class NetworkTransportTests
    {
        /// <summary>
        /// The frame holds 20 spawn entries and 20 variable entries that differ only in their ids.
        /// That repetition gives LZ4 something to shrink, and the test below requires the
        /// compressed result to be smaller than the frame.
        /// </summary>
        private static byte[] BuildFrame()
        {
            // The layout NetworkUpdateManager writes: spawns, vars (id, index, size, value), events.
            var writer = new ByteBufferWriter(256);
            // Each section starts with its entry count as a packed integer, followed by the
            // entries.
            writer.WritePackedUInt32(20);
            for (var i = 0; i < 20; i++)
            {
                // The ids run from 1 to 20 and all carry the same owner value 1.
                new NetworkSpawnData { NetworkId = NetworkId.CreateRuntimeNetworkId(1, (uint)i + 1), PrefabIndex = 4, OwnerIndex = 1 }.Serialize(writer);
            }

            writer.WritePackedUInt32(20);
            for (var i = 0; i < 20; i++)
            {
                // Each variable entry is the id, index byte 0, and a size of 4 that matches the
                // four bytes of the float 1.25 that follows.
                writer.Write(NetworkId.CreateRuntimeNetworkId(1, (uint)i + 1));
                writer.Write((byte)0);
                writer.Write((ushort)4);
                writer.Write(1.25f);
            }

            // A count of zero events closes the frame.
            writer.WritePackedUInt32(0);
            // ToArray copies the written bytes, so the returned frame no longer depends on the
            // writer.
            return writer.Buffer.ToMemory().ToArray();
        }

        [Fact]
        public void Frame_CompressedAndSentAsMessage_DecompressesToTheSameBytes()
        {
            var frame = BuildFrame();
            // The frame is at least 128 bytes, the threshold pinned by the next test.
            Assert.True(NetworkDataCompressor.ShouldCompress(frame.Length));

            // The returned array can be longer than the output, so compressedLength marks how many
            // bytes are valid. The array goes back through ReturnBuffer once it is no longer
            // needed.
            var compressed = NetworkDataCompressor.CompressLz4(frame, out var compressedLength);
            // An upper bound of frame.Length - 1 requires real shrinkage, not just success.
            Assert.InRange(compressedLength, 1, frame.Length - 1);

            // OriginalDataSize travels with the message because the receiver needs it as the
            // target size for decompression.
            var message = new FrameCompressedNetworkMessage
            {
                MessageId = NetworkMessageId.ReliableFrameCompressed,
                FrameCount = 41,
                SessionId = 2,
                OriginalDataSize = (uint)frame.Length,
                Data = new ReadOnlyMemory<byte>(compressed, 0, compressedLength),
            };
            var writer = new ByteBufferWriter(64);
            message.Serialize(writer);
            // The array is handed back only after Serialize has written its bytes, since
            // message.Data views that array.
            NetworkDataCompressor.ReturnBuffer(compressed);

            // The reader starts empty and is then given the sent bytes, which mirrors a receiver
            // taking in a packet.
            var reader = new ByteBufferReader(0);
            reader.Replace(writer.Buffer.ToMemory().ToArray());
            var received = new FrameCompressedNetworkMessage();
            received.Deserialize(reader);

            // The decompressed buffer may be longer than the frame, so only the first length bytes
            // are compared below.
            var decompressed = NetworkDataCompressor.DecompressLz4(received.Data.Span, (int)received.OriginalDataSize, out var length);
            Assert.Equal(frame.Length, length);
            Assert.Equal(frame, decompressed.Take(length).ToArray());
            // The header fields must survive alongside the payload.
            Assert.Equal((41u, (ushort)2), (received.FrameCount, received.SessionId));
            NetworkDataCompressor.ReturnBuffer(decompressed);
        }

        [Fact]
        public void Compression_SkipsSmallFrames_AndFailsForATooSmallTarget()
        {
            // 127 and 128 pin the threshold exactly: 128 bytes is the smallest size that gets
            // compressed.
            Assert.False(NetworkDataCompressor.ShouldCompress(127));
            Assert.True(NetworkDataCompressor.ShouldCompress(128));

            var frame = BuildFrame();
            var compressed = NetworkDataCompressor.CompressLz4(frame, out var compressedLength);
            // The target is one byte short of the real size. Decompression signals failure with a
            // negative length, and both buffers are still returned.
            var decompressed = NetworkDataCompressor.DecompressLz4(compressed.AsSpan(0, compressedLength), frame.Length - 1, out var length);
            Assert.True(length < 0);
            NetworkDataCompressor.ReturnBuffer(compressed);
            NetworkDataCompressor.ReturnBuffer(decompressed);
        }

        /// <summary>
        /// Push rents a 4-byte array and sets FrameSize to the sequence number, so a later Pull
        /// shows which packet played. It returns the buffer's answer, which is false when the
        /// packet is refused.
        /// </summary>
        private static bool Push(NetworkVoiceJitterBuffer buffer, TrackedArrayPool<byte> pool, ushort sequence)
        {
            var data = pool.Rent(4);
            var message = new VoiceDataNetworkMessage { SpeakerIndex = 2, SequenceNumber = sequence, FrameSize = sequence };
            return buffer.Push(sequence, new NetworkVoiceJitterBufferItem(message, data, 4));
        }

        private static (NetworkVoiceJitterBufferResult, uint) Pull(NetworkVoiceJitterBuffer buffer, TrackedArrayPool<byte> pool)
        {
            // When a result carries no packet, Data is null and nothing is returned to the pool.
            // Otherwise the array goes back to the pool, as a real consumer would return it.
            var result = buffer.Pull(out var item);
            if (item.Data != null)
            {
                pool.Return(item.Data);
            }
            return (result, item.FrameSize);
        }

        [Fact]
        public void VoiceJitterBuffer_PlaysInSequenceOrder_ReportsGaps_AndDropsLatePackets()
        {
            var pool = new TrackedArrayPool<byte>();
            var buffer = new NetworkVoiceJitterBuffer(pool);
            // The delay is pinned to 3 because the packet counts in the comments below depend on
            // it.
            Assert.Equal(3, NetworkVoiceJitterBuffer.PlayoutDelay);

            // Nothing plays until PlayoutDelay packets are buffered, then one Starting tick.
            Push(buffer, pool, 10);
            // Only one packet is held, which is below the delay of 3.
            Assert.Equal(NetworkVoiceJitterBufferResult.Buffering, Pull(buffer, pool).Item1);

            // Arrival order 13, 11, 14, 15; 12 never comes.
            Push(buffer, pool, 13);
            Push(buffer, pool, 11);
            Push(buffer, pool, 14);
            Push(buffer, pool, 15);
            // Packets 10, 11, 13, 14 and 15 are now held. The first Pull only reports Starting,
            // and playback begins on the next call.
            Assert.Equal(NetworkVoiceJitterBufferResult.Starting, Pull(buffer, pool).Item1);
            Assert.Equal((NetworkVoiceJitterBufferResult.Ok, 10u), Pull(buffer, pool));
            Assert.Equal((NetworkVoiceJitterBufferResult.Ok, 11u), Pull(buffer, pool));
            // Packet 12's slot is reported as PacketLost instead of being skipped silently, and 13
            // follows in the next slot.
            Assert.Equal(NetworkVoiceJitterBufferResult.PacketLost, Pull(buffer, pool).Item1);
            Assert.Equal((NetworkVoiceJitterBufferResult.Ok, 13u), Pull(buffer, pool));

            // 12 arrives after its turn: refused, and its array goes straight back to the pool.
            var rentedBefore = pool.RentedCount;
            // rentedBefore was read before this Push rented its array, so an equal count
            // afterwards means the rent was matched by a return.
            Assert.False(Push(buffer, pool, 12));
            Assert.Equal(rentedBefore, pool.RentedCount);

            // Fewer than PlayoutDelay left: it buffers again instead of playing.
            Assert.Equal(NetworkVoiceJitterBufferResult.Buffering, Pull(buffer, pool).Item1);

            // Clear hands back every array still held. A RentedCount of 0 shows that nothing
            // leaked, including the refused packet's array.
            buffer.Clear();
            Assert.Equal(0, pool.RentedCount);
        }

        [Fact]
        public void VoiceJitterBuffer_OrdersAcrossTheSequenceWrap()
        {
            var pool = new TrackedArrayPool<byte>();
            var buffer = new NetworkVoiceJitterBuffer(pool);

            // Packets arrive as 65534, 0, 65535. Order is taken across the ushort wrap, so 0
            // counts as coming after 65535 and 65534 plays first. Plain numeric order would put 0
            // first.
            Push(buffer, pool, 65534);
            Push(buffer, pool, 0);
            Push(buffer, pool, 65535);
            Assert.Equal(NetworkVoiceJitterBufferResult.Starting, Pull(buffer, pool).Item1);
            Assert.Equal((NetworkVoiceJitterBufferResult.Ok, 65534u), Pull(buffer, pool));

            buffer.Clear();
            Assert.Equal(0, pool.RentedCount);
        }

        [Fact]
        public void VoiceJitterBuffer_DuplicatePacket_CountsOnce()
        {
            var pool = new TrackedArrayPool<byte>();
            var buffer = new NetworkVoiceJitterBuffer(pool);

            // 10 arrives twice: two packets are buffered, fewer than PlayoutDelay.
            Push(buffer, pool, 10);
            Push(buffer, pool, 10);
            Push(buffer, pool, 11);
            Assert.Equal(NetworkVoiceJitterBufferResult.Buffering, Pull(buffer, pool).Item1);

            // The array rented for the duplicate 10 must have gone back either at Push or at Clear
            // for this count to reach 0.
            buffer.Clear();
            Assert.Equal(0, pool.RentedCount);
        }

        /// <summary>
        /// Each packet is a 3-byte header (packet id, fragment index, fragment count) followed by
        /// the payload.
        /// </summary>
        private static byte[] Chunk(byte packetId, byte fragId, byte fragCount, params byte[] payload)
        {
            return new[] { packetId, fragId, fragCount }.Concat(payload).ToArray();
        }

        [Fact]
        public void ChunkReassembler_JoinsSplitChunksInFragmentOrder()
        {
            var reassembler = new EosChunkReassembler();

            // The fragments arrive in the order 2, 0, 1. A message appears only with the last one
            // and is joined by index, giving 1,2 then 3,4 then 5,6.
            Assert.False(reassembler.TryAddChunk("peer", Chunk(7, 2, 3, 5, 6), out var message));
            Assert.Null(message);
            Assert.False(reassembler.TryAddChunk("peer", Chunk(7, 0, 3, 1, 2), out _));
            Assert.True(reassembler.TryAddChunk("peer", Chunk(7, 1, 3, 3, 4), out message));
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, message);
        }

        [Fact]
        public void ChunkReassembler_RejectsIncompleteAndMalformedPackets()
        {
            var reassembler = new EosChunkReassembler();

            // Fragment 1 of 3 never arrives; a repeated fragment does not count twice.
            Assert.False(reassembler.TryAddChunk("peer", Chunk(9, 0, 3, 1), out _));
            Assert.False(reassembler.TryAddChunk("peer", Chunk(9, 2, 3, 3), out _));
            // Sending fragment 2 again still leaves fragment 1 missing, so there is no message.
            Assert.False(reassembler.TryAddChunk("peer", Chunk(9, 2, 3, 3), out var message));
            Assert.Null(message);

            // Same packet id from another connection is a separate message.
            Assert.True(reassembler.TryAddChunk("other", Chunk(9, 0, 1, 42), out message));
            Assert.Equal(new byte[] { 42 }, message);

            // Fragment index outside the count, zero count, or a header cut short.
            Assert.False(reassembler.TryAddChunk("peer", Chunk(1, 3, 3, 0), out _));
            Assert.False(reassembler.TryAddChunk("peer", Chunk(1, 0, 0, 0), out _));
            // Two bytes are shorter than the 3-byte header.
            Assert.False(reassembler.TryAddChunk("peer", new byte[] { 1, 0 }, out _));

            // A new fragment count for the same id restarts the packet.
            Assert.True(reassembler.TryAddChunk("peer", Chunk(9, 0, 1, 8), out message));
            Assert.Equal(new byte[] { 8 }, message);
        }

        [Fact]
        public void ReceiveCheck_LetsAJoinerWithoutIndexTakeTheHandshakeAnswer_AndDropsOthersMessages()
        {
            // The host addresses its approval to the index it just gave the joiner, who still has 0.
            Assert.True(NetworkMessageManager.IsAddressedToLocalMember(NetworkMessageId.HandshakeResponse, 2, 0));
            // The exception applies only to HandshakeResponse. A MemberJoined sent to index 2
            // while the local index is 0 is dropped.
            Assert.False(NetworkMessageManager.IsAddressedToLocalMember(NetworkMessageId.MemberJoined, 2, 0));
            // A message to member 2 is dropped by member 3.
            Assert.False(NetworkMessageManager.IsAddressedToLocalMember(NetworkMessageId.Ping, 2, 3));

            // These messages are accepted: one sent to the local member's own index, one sent to
            // the server receiver id, and one sent to the send-to-all id.
            Assert.True(NetworkMessageManager.IsAddressedToLocalMember(NetworkMessageId.Ping, 3, 3));
            Assert.True(NetworkMessageManager.IsAddressedToLocalMember(NetworkMessageId.Ping, NetworkConstants.SERVER_MESSAGE_RECEIVER_ID, 3));
            Assert.True(NetworkMessageManager.IsAddressedToLocalMember(NetworkMessageId.Ping, NetworkConstants.SEND_TO_ALL_MESSAGE_RECEIVER_ID, 3));
        }
    }
}
