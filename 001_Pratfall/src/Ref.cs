/*
 * A shared, poolable box around a value. Setting Value raises OnChange only when the new value
 * differs under the default comparer, while RawValue writes without checking or notifying. Equals
 * compares the wrapped values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class Ref<T> : IPooledObject
{
    private T _value;
    public Action<Ref<T>> OnChange;

    public T Value
    {
        get => _value;
        set
        {
            if (EqualityComparer<T>.Default.Equals(_value, value))
                return;

            _value = value;
            OnChange?.Invoke(this);
        }
    }

    public T RawValue
    {
        get => _value;
        set => _value = value;
    }

    public Ref(T value = default)
    {
        // OnChange is still null here, so setting Value in the constructor notifies no one.
        Value = value;
    }

    public bool IsInPool { get; set; } = false;

    // Called when returned to pool
    public void OnReturn()
    {
        // Value is reset before the listeners are cleared, so existing subscribers get one last
        // OnChange with the default value.
        Value = default;
        OnChange = null;
    }

    // Equality support for structs
    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;

        return obj is Ref<T> other && EqualityComparer<T>.Default.Equals(_value, other._value);
    }

    // GetHashCode using ID (for dictionary use)
    public override int GetHashCode()
    {
        return RuntimeHelpers.GetHashCode(this);
    }

    // Convenient string conversion
    public override string ToString()
    {
        T value = Value;
        return value?.ToString() ?? "null";
    }

    /// <summary>
    /// Each conversion makes a new Ref, so assigning a plain T to a Ref variable replaces the box,
    /// and listeners on the old box are not notified.
    /// </summary>
    public static implicit operator Ref<T>(T value) => new Ref<T>(value);
    /// <summary>
    /// Reads Value from the reference, so converting a null Ref throws NullReferenceException.
    /// </summary>
    public static implicit operator T(Ref<T> reference) => reference.Value;
}
