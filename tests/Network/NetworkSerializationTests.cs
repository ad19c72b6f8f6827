/*
 * Writes each kind of synced value and network event with ByteBufferWriter, reads it back with
 * ByteBufferReader and checks that it comes back equal. VarRoundTrip covers NetworkVar types: it
 * serializes a var, deserializes into a fresh var and applies the data. EventRoundTrip covers
 * events: it wraps the event's bytes in a NetworkFrameEvent, so the frame header and the payload
 * round-trip together. Further tests check when IsDirty, HasDefaultValue and the change callbacks
 * change, and how single Half and char values are sized and read.
 */
using System;
using Godot;
using Xunit;

namespace Tests.Networking
{
    // Synced values and events travel through ByteBufferWriter and come back through
    // ByteBufferReader. Vars are built with their value (setting Value on an unregistered var logs
    // through Godot), and node/component vars and NetworkPath's node constructor are left out: they
    // resolve through Network, whose static setup needs the engine.
    public class NetworkSerializationTests
    {
        /// <summary>
        /// Starts the reader with capacity 0 and then gives it an array holding the writer's bytes,
        /// so the reader never shares the writer's buffer.
        /// </summary>
        private static ByteBufferReader ReaderOver(ByteBufferWriter writer)
        {
            var reader = new ByteBufferReader(0);
            reader.Replace(writer.Buffer.ToMemory().ToArray());
            return reader;
        }

        /// <summary>
        /// The received var only exposes the read value after ApplyData, which is also the step
        /// that raises its change callbacks, as the callback test below relies on.
        /// </summary>
        private static T VarRoundTrip<T>(NetworkVar<T> sent, NetworkVar<T> received)
        {
            var writer = new ByteBufferWriter(16);
            sent.Serialize(writer);

            var reader = ReaderOver(writer);
            received.Deserialize(reader);
            received.ApplyData();

            // The reader consumed exactly what the writer wrote.
            Assert.Equal(writer.Position, reader.Position);
            return received.Value;
        }

        /// <summary>
        /// Two layers are tested: the event's own Serialize writes the payload, and the frame
        /// carries it as Data next to a target id and event id; GetEvent then decodes the payload
        /// as T.
        /// </summary>
        private static T EventRoundTrip<T>(T sent) where T : INetworkEvent, new()
        {
            var payload = new ByteBufferWriter(16);
            sent.Serialize(payload);

            var frame = new ByteBufferWriter(16);
            new NetworkFrameEvent { TargetId = new NetworkId(25165829), EventId = 117, Data = payload.Buffer.ToMemory() }.Serialize(frame);

            var received = new NetworkFrameEvent();
            received.Deserialize(ReaderOver(frame));
            // Checks that the frame header fields read back unchanged, apart from the payload.
            Assert.Equal(25165829u, received.TargetId.Id);
            Assert.Equal((ushort)117, received.EventId);
            return received.GetEvent<T>();
        }

        [Fact]
        public void EverySyncedValueKind_ReadsBackEqual()
        {
            // Quaternion(axis, angle) takes the angle in radians, so this is a turn of 0.75 rad
            // about the Y axis; the transform adds a translation with fractional and negative
            // parts.
            var rotation = new Quaternion(new Vector3(0, 1, 0), 0.75f);
            var transform = new Transform3D(new Basis(rotation), new Vector3(1.5f, -2f, 3.25f));

            Assert.True(VarRoundTrip(new NetworkVarBool(true), new NetworkVarBool()));
            // Several values sit outside the range of the next smaller signed type (200, 65000,
            // 3000000000, 70000) or use the top bit (ulong.MaxValue - 5), and the string holds
            // non-ASCII letters, so a too-narrow or lossy encoding would fail here.
            Assert.Equal((byte)200, VarRoundTrip(new NetworkVarByte(200), new NetworkVarByte()));
            Assert.Equal((short)-1234, VarRoundTrip(new NetworkVarShort(-1234), new NetworkVarShort()));
            Assert.Equal((ushort)65000, VarRoundTrip(new NetworkVarUShort(65000), new NetworkVarUShort()));
            Assert.Equal(-123456789, VarRoundTrip(new NetworkVarInt(-123456789), new NetworkVarInt()));
            Assert.Equal(3000000000u, VarRoundTrip(new NetworkVarUInt(3000000000u), new NetworkVarUInt()));
            Assert.Equal(ulong.MaxValue - 5, VarRoundTrip(new NetworkVarULong(ulong.MaxValue - 5), new NetworkVarULong()));
            Assert.Equal(1.5f, VarRoundTrip(new NetworkVarFloat(1.5f), new NetworkVarFloat()));
            Assert.Equal(-2.25e100, VarRoundTrip(new NetworkVarDouble(-2.25e100), new NetworkVarDouble()));
            Assert.Equal((Half)1.5f, VarRoundTrip(new NetworkVarHalf((Half)1.5f), new NetworkVarHalf()));
            Assert.Equal(new Half2((Half)0.25f, (Half)(-3.5f)), VarRoundTrip(new NetworkVarHalf2(new Half2((Half)0.25f, (Half)(-3.5f))), new NetworkVarHalf2()));
            Assert.Equal(new Half3((Half)1f, (Half)2.5f, (Half)(-0.125f)), VarRoundTrip(new NetworkVarHalf3(new Half3((Half)1f, (Half)2.5f, (Half)(-0.125f))), new NetworkVarHalf3()));
            Assert.Equal("grüße", VarRoundTrip(new NetworkVarString("grüße"), new NetworkVarString()));
            Assert.Equal(new Vector2(1.5f, -4f), VarRoundTrip(new NetworkVarVector2(new Vector2(1.5f, -4f)), new NetworkVarVector2()));
            Assert.Equal(new Vector2I(-7, 9), VarRoundTrip(new NetworkVarVector2I(new Vector2I(-7, 9)), new NetworkVarVector2I()));
            Assert.Equal(new Vector3(1, 2, 3), VarRoundTrip(new NetworkVarVector3(new Vector3(1, 2, 3)), new NetworkVarVector3()));
            Assert.Equal(new Vector3I(-1, 0, 70000), VarRoundTrip(new NetworkVarVector3I(new Vector3I(-1, 0, 70000)), new NetworkVarVector3I()));
            Assert.Equal(rotation, VarRoundTrip(new NetworkVarQuaternion(rotation), new NetworkVarQuaternion()));
            Assert.Equal(transform, VarRoundTrip(new NetworkVarTransform3D(transform), new NetworkVarTransform3D()));
            Assert.Equal((byte)3, VarRoundTrip(new NetworkVarOwnerIndex(3), new NetworkVarOwnerIndex()));
            Assert.Equal(new byte[] { 1, 2, 3, 250 }, VarRoundTrip(new NetworkVarByteArray(new byte[] { 1, 2, 3, 250 }), new NetworkVarByteArray()));

            // The compressed quaternion packs into 32 bits, so it only comes back close: same
            // rotation within a small angle.
            var compressed = VarRoundTrip(new NetworkVarQuaternionCompressed(rotation), new NetworkVarQuaternionCompressed());
            // Abs is used because q and -q describe the same rotation; a dot product of unit
            // quaternions is cos(θ/2), so above 0.9999 means θ/2 < about 0.0141 rad, that is a
            // difference under about 0.028 rad (1.6°).
            Assert.True(Math.Abs(compressed.Dot(rotation)) > 0.9999f, $"{compressed} vs {rotation}");
        }

        [Fact]
        public void EveryEventKind_ReadsBackEqual()
        {
            var path = new NetworkPath { ReferenceId = new NetworkId(25165829), Path = "Hands/Slot0" };

            // These asserts pass only if each event type compares equal by value, since
            // Assert.Equal goes through Equals.
            Assert.Equal(new NetworkEventBool(true), EventRoundTrip(new NetworkEventBool(true)));
            Assert.Equal(new NetworkEventByte(201), EventRoundTrip(new NetworkEventByte(201)));
            Assert.Equal(new NetworkEventInt(-42), EventRoundTrip(new NetworkEventInt(-42)));
            Assert.Equal(new NetworkEventFloat(0.5f), EventRoundTrip(new NetworkEventFloat(0.5f)));
            Assert.Equal(new NetworkEventUlong(ulong.MaxValue), EventRoundTrip(new NetworkEventUlong(ulong.MaxValue)));
            Assert.Equal(new NetworkEventString("hello"), EventRoundTrip(new NetworkEventString("hello")));
            Assert.Equal(new NetworkEventVector3(new Vector3(1, -2, 3)), EventRoundTrip(new NetworkEventVector3(new Vector3(1, -2, 3))));
            Assert.Equal(new NetworkEventVector3I(new Vector3I(4, 5, -6)), EventRoundTrip(new NetworkEventVector3I(new Vector3I(4, 5, -6))));
            Assert.Equal(new NetworkEventNetworkId(new NetworkId(99999)), EventRoundTrip(new NetworkEventNetworkId(new NetworkId(99999))));
            Assert.Equal(new NetworkEventNetworkPath(path), EventRoundTrip(new NetworkEventNetworkPath(path)));
            Assert.Equal(new NetworkEmoteEvent(path, "wave"), EventRoundTrip(new NetworkEmoteEvent(path, "wave")));
            Assert.Equal(new NetworkComponentDestroyEvent(0x80000011), EventRoundTrip(new NetworkComponentDestroyEvent(0x80000011)));

            // The generic NetworkEvent forms with one to six type arguments are each covered, and
            // the five-argument case also sends a null string, which has to read back as null.
            Assert.Equal(new NetworkEvent<NetworkPath>(path), EventRoundTrip(new NetworkEvent<NetworkPath>(path)));
            Assert.Equal(new NetworkEvent<string, int>("toast", -1), EventRoundTrip(new NetworkEvent<string, int>("toast", -1)));
            Assert.Equal(new NetworkEvent<NetworkPath, int, byte>(path, 1, 7), EventRoundTrip(new NetworkEvent<NetworkPath, int, byte>(path, 1, 7)));
            Assert.Equal(new NetworkEvent<Vector3, Vector3, float, byte>(Vector3.Up, Vector3.Left, 2.5f, 4),
                EventRoundTrip(new NetworkEvent<Vector3, Vector3, float, byte>(Vector3.Up, Vector3.Left, 2.5f, 4)));
            Assert.Equal(new NetworkEvent<ushort, NetworkId, bool, ulong, string>(65535, new NetworkId(5), true, 12345678901UL, null),
                EventRoundTrip(new NetworkEvent<ushort, NetworkId, bool, ulong, string>(65535, new NetworkId(5), true, 12345678901UL, null)));
            Assert.Equal(new NetworkEvent<ulong, Vector3, Vector3, Vector3, bool, bool>(9, Vector3.One, Vector3.Zero, Vector3.Back, true, false),
                EventRoundTrip(new NetworkEvent<ulong, Vector3, Vector3, Vector3, bool, bool>(9, Vector3.One, Vector3.Zero, Vector3.Back, true, false)));

            // An event without payload travels as an empty block and reads back as the default.
            Assert.Equal(NetworkEvent.Empty, EventRoundTrip(NetworkEvent.Empty));
        }

        [Fact]
        public void ApplyData_RaisesLocalAndRemoteCallbacks_OnlyWhenTheValueChanged()
        {
            var sent = new NetworkVarInt(5);
            var received = new NetworkVarInt();
            int localCalls = 0, remoteCalls = 0;
            received.OnValueChanged += _ => localCalls++;
            received.OnRemoteValueChanged += _ => remoteCalls++;

            // A fresh var starts with its default value; after the round trip it holds 5 and is
            // not dirty, because a remote value is applied without marking the var for sending.
            Assert.True(received.HasDefaultValue);
            Assert.Equal(5, VarRoundTrip(sent, received));
            Assert.False(received.HasDefaultValue);
            Assert.False(received.IsDirty);
            // One changed value from the network raises both the local and the remote callback
            // once.
            Assert.Equal((1, 1), (localCalls, remoteCalls));

            // The same value again changes nothing and raises nothing.
            VarRoundTrip(sent, received);
            Assert.Equal((1, 1), (localCalls, remoteCalls));
        }

        [Fact]
        public void SettingValue_MarksDirtyOnce_AndRaisesOnlyTheLocalCallback()
        {
            // The test sets Value on a var that no component owns, and turns this flag off before
            // doing so.
            var networkVar = new NetworkVarFloat { EmitNetworkComponentError = false };
            int localCalls = 0, remoteCalls = 0;
            networkVar.OnValueChanged += _ => localCalls++;
            networkVar.OnRemoteValueChanged += _ => remoteCalls++;

            // Setting the value the var already holds (0 is the float default) neither marks it
            // dirty nor raises a callback.
            networkVar.Value = 0f;
            Assert.False(networkVar.IsDirty);
            Assert.True(networkVar.HasDefaultValue);

            networkVar.Value = 2f;
            Assert.True(networkVar.IsDirty);
            Assert.False(networkVar.HasDefaultValue);
            // A local set raises only OnValueChanged; OnRemoteValueChanged is left for values
            // applied from the network.
            Assert.Equal((1, 0), (localCalls, remoteCalls));
            // Reads the value through the var's conversion to float.
            Assert.Equal(2f, (float)networkVar);

            networkVar.ClearDirty();
            networkVar.Value = 2f;
            // After ClearDirty, setting the same value again does not make the var dirty.
            Assert.False(networkVar.IsDirty);
        }

        [Fact]
        public void Half_KeepsItsFraction_OnTheWire()
        {
            var writer = new ByteBufferWriter(4);
            writer.Write((Half)0.333f);
            // A Half takes 2 bytes on the wire; the expected value is the same (Half)0.333f
            // conversion, so exact equality is checked even though 0.333 itself is not exactly
            // representable.
            Assert.Equal(2u, writer.Position);
            Assert.Equal((Half)0.333f, ReaderOver(writer).ReadHalf());
        }

        [Fact]
        public void Char_AboveCode255_ReadsBackEqual()
        {
            var writer = new ByteBufferWriter(4);
            // 'Ω' has code 937, which does not fit in one byte, so this checks that a char is not
            // cut down to a byte.
            writer.Write('Ω');
            Assert.Equal('Ω', ReaderOver(writer).ReadChar());
        }
    }
}
