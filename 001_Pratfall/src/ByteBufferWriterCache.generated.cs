/*
 * Forces the type initializer of ByteBufferWriterCache<T> to run for twenty-six element types, so
 * every stored Write delegate is created before the first WriteGeneric call. The list names
 * exactly the twenty-six types that Create tests for, so none of these warm-ups ends on the
 * throwing fallback. It is the same list, in the same order, as ByteBufferReaderCache.WarmUp.
 */
using System.Runtime.CompilerServices;
using Godot;

public static class ByteBufferWriterCache
{
    /// <summary>
    /// Triggers static constructor by using RuntimeHelpers.RunClassConstructor on all types for writers
    /// which causes all those static constructors to run and initialize their delegate caches.
    /// </summary>
    public static void WarmUp()
    {
        // These cause the static constructors to run and warm up each cached delegate.
        // Also allows NativeAOT's scanner to wire up the delegates.
        try
        {
            // RunClassConstructor runs each initializer at most once, so repeated calls to WarmUp
            // are cheap. Every call sits in one try block: if an initializer throws, the empty
            // catch swallows it and the types listed after it are not warmed here. A type added to
            // Create needs a matching line in this list.
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<byte>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<sbyte>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<short>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<ushort>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<int>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<uint>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<long>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<ulong>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<float>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<double>).TypeHandle);
            // Half is written out in full as System.Half because this file has no using System
            // directive.
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<System.Half>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<decimal>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<bool>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<char>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<string>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<NetworkId>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<NetworkPath>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<Vector2>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<Vector2I>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<Vector3>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<Vector3I>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<Vector4>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<Color>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<Quaternion>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<Half2>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferWriterCache<Half3>).TypeHandle);
        }
        catch
        {
        }
    }
}
