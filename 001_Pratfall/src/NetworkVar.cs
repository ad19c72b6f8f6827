using System;
using System.Collections.Generic;

/// <summary>
/// Typed synced value. Setting Value locally marks it dirty and raises OnValueChanged; a value
/// received from the network raises OnValueChanged and then OnRemoteValueChanged.
/// </summary>
public abstract class NetworkVar<T> : NetworkVarBase
{
    public Action<T> OnValueChanged;
    public Action<T> OnRemoteValueChanged;

    private T _value;

    /// <summary>
    /// Filled by Deserialize and applied by ApplyData; subclasses may write single fields of it.
    /// </summary>
    protected T _stagedValue;

    protected NetworkVar(T value = default)
    {
        _value = value;
        _stagedValue = value;
    }

    public T Value
    {
        get => _value;
        set
        {
            // Setting the same value again sends nothing and raises nothing.
            if (EqualityComparer<T>.Default.Equals(_value, value))
            {
                return;
            }

            _value = value;
            HasDefaultValue = false;
            SetDirty();
            OnValueChanged?.Invoke(value);
        }
    }

    public override void ApplyData()
    {
        if (EqualityComparer<T>.Default.Equals(_value, _stagedValue))
        {
            return;
        }

        _value = _stagedValue;
        HasDefaultValue = false;
        OnValueChanged?.Invoke(_value);
        OnRemoteValueChanged?.Invoke(_value);
    }

    public static implicit operator T(NetworkVar<T> networkVar) => networkVar.Value;

    public override string ToString() => $"{GetType().Name}: {_value}";
}
