/*
 * Picks, once for each type T, a delegate that calls the matching ByteBufferWriter.Write overload,
 * and keeps it in the static Write field. Create runs during type initialization, compares
 * typeof(T) with each supported type in turn, and returns the lambda for the match. After that,
 * WriteGeneric invokes the stored delegate directly, with no type tests. For unsupported types the
 * stored delegate throws only when called, so initializing the cache never fails for them.
 */
using System;
using System.Runtime.CompilerServices;
using Godot;

public static class ByteBufferWriterCache<T>
{
    /// <summary>
    /// The delegate takes the writer and a value of T, so one stored instance serves every writer.
    /// </summary>
    public delegate void WriteDelegate(ByteBufferWriter writer, T value);

    private static WriteDelegate Create()
    {
        // Unsafe.As reinterprets the reference to v as the tested type without boxing or copying.
        // This is sound only because the typeof test on the line before has just proved that T is
        // that type.
        if (typeof(T) == typeof(byte))
            return (w, v) => w.Write(Unsafe.As<T, byte>(ref v));
        if (typeof(T) == typeof(short))
            return (w, v) => w.Write(Unsafe.As<T, short>(ref v));
        if (typeof(T) == typeof(ushort))
            return (w, v) => w.Write(Unsafe.As<T, ushort>(ref v));
        if (typeof(T) == typeof(int))
            return (w, v) => w.Write(Unsafe.As<T, int>(ref v));
        if (typeof(T) == typeof(uint))
            return (w, v) => w.Write(Unsafe.As<T, uint>(ref v));
        if (typeof(T) == typeof(long))
            return (w, v) => w.Write(Unsafe.As<T, long>(ref v));
        if (typeof(T) == typeof(ulong))
            return (w, v) => w.Write(Unsafe.As<T, ulong>(ref v));
        if (typeof(T) == typeof(float))
            return (w, v) => w.Write(Unsafe.As<T, float>(ref v));
        if (typeof(T) == typeof(double))
            return (w, v) => w.Write(Unsafe.As<T, double>(ref v));
        if (typeof(T) == typeof(bool))
            return (w, v) => w.Write(Unsafe.As<T, bool>(ref v));
        // For string, the same reinterpretation hands the object reference itself to
        // Write(string), including null, which goes out as the null marker.
        if (typeof(T) == typeof(string))
            return (w, v) => w.Write(Unsafe.As<T, string>(ref v));
        if (typeof(T) == typeof(NetworkId))
            return (w, v) => w.Write(Unsafe.As<T, NetworkId>(ref v));
        if (typeof(T) == typeof(NetworkPath))
            return (w, v) => w.Write(Unsafe.As<T, NetworkPath>(ref v));
        if (typeof(T) == typeof(Vector2))
            return (w, v) => w.Write(Unsafe.As<T, Vector2>(ref v));
        if (typeof(T) == typeof(Vector3))
            return (w, v) => w.Write(Unsafe.As<T, Vector3>(ref v));
        if (typeof(T) == typeof(Vector2I))
            return (w, v) => w.Write(Unsafe.As<T, Vector2I>(ref v));
        if (typeof(T) == typeof(Vector3I))
            return (w, v) => w.Write(Unsafe.As<T, Vector3I>(ref v));
        if (typeof(T) == typeof(Vector4))
            return (w, v) => w.Write(Unsafe.As<T, Vector4>(ref v));
        if (typeof(T) == typeof(decimal))
            return (w, v) => w.Write(Unsafe.As<T, decimal>(ref v));
        if (typeof(T) == typeof(sbyte))
            return (w, v) => w.Write(Unsafe.As<T, sbyte>(ref v));
        if (typeof(T) == typeof(char))
            return (w, v) => w.Write(Unsafe.As<T, char>(ref v));
        if (typeof(T) == typeof(Color))
            return (w, v) => w.Write(Unsafe.As<T, Color>(ref v));
        if (typeof(T) == typeof(Quaternion))
            return (w, v) => w.Write(Unsafe.As<T, Quaternion>(ref v));
        // Half here is System.Half, brought in by the using System directive.
        if (typeof(T) == typeof(Half))
            return (w, v) => w.Write(Unsafe.As<T, Half>(ref v));
        if (typeof(T) == typeof(Half2))
            return (w, v) => w.Write(Unsafe.As<T, Half2>(ref v));
        if (typeof(T) == typeof(Half3))
            return (w, v) => w.Write(Unsafe.As<T, Half3>(ref v));

        // This is reached only when no test above matched. The lambda throws on each call with the
        // type in the message.
        return (w, v) => throw new NotSupportedException($"No writer registered for {typeof(T)}");
    }

    /// <summary>
    /// The static field initializer calls Create exactly once per closed T, when the type is
    /// initialized, whether that happens on first use or through WarmUp.
    /// </summary>
    public static readonly WriteDelegate Write = Create();
}
