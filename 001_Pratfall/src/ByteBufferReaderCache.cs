/*
 * Forces the type initializer of ByteBufferReaderCache<T> to run for a fixed list of twenty-six
 * element types, so that work happens when WarmUp is called rather than on the first read of each
 * type. The list matches the one in ByteBufferWriterCache.WarmUp type for type and in the same
 * order, so both directions of serialization are prepared together by calling the two WarmUp
 * methods.
 */
using Godot;
using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Triggers static constructor by using RuntimeHelpers.RunClassConstructor on all types for readers
/// which causes all those static constructors to run and initialize their delegate caches.
/// </summary>
public static class ByteBufferReaderCache
{
    /// <summary>
    /// RunClassConstructor runs a type initializer at most once per type, so calling WarmUp a
    /// second time, or after a type was already used, does no further work. All calls share one try
    /// block: if an initializer throws, the empty catch swallows it and the types listed after it
    /// are not warmed here. The runtime then raises TypeInitializationException whenever that
    /// failed type is next used.
    /// </summary>
    public static void WarmUp()
    {
        // These cause the static constructors to run and warm up each cached delegate.
        // Also allows NativeAOT's scanner to wire up the delegates.
        try
        {
            // There is one line per closed generic type. A type that gains a reader needs its own
            // line here, or it initializes lazily on first use.
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<byte>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<sbyte>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<short>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<ushort>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<int>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<uint>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<long>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<ulong>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<float>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<double>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<Half>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<decimal>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<bool>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<char>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<string>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<NetworkId>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<NetworkPath>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<Vector2>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<Vector2I>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<Vector3>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<Vector3I>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<Vector4>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<Color>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<Quaternion>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<Half2>).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ByteBufferReaderCache<Half3>).TypeHandle);
        }
        catch
        {
        }
    }
}
