/// <summary>
/// Immutable pairing of a signal type with an optional untyped payload, which defaults to null.
/// ToString prints both.
/// </summary>
public readonly struct NetworkSignal
{
    public readonly NetworkSignalType Type;
    public readonly object Payload;

    public NetworkSignal(NetworkSignalType type, object payload = null)
    {
        Type = type;
        Payload = payload;
    }

    public static NetworkSignal Create(NetworkSignalType type) => new(type, null);

    public static NetworkSignal Create(NetworkSignalType type, object payload) => new(type, payload);

    public override string ToString()
        => $"{nameof(NetworkSignal)}, Type: {Type}, Payload: {Payload}";
}
