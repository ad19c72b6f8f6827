/// <summary>
/// Value-type event payloads that carry zero to six typed values and share the IGameEvent
/// interface, so one send path can accept any arity. Each generic form keeps its values in private
/// fields set by its constructor and exposes them through properties with readonly getters. Being
/// structs, they are copied on assignment, so a setter changes only the copy it is called on.
/// </summary>
public struct GameEvent : IGameEvent {
    /// <summary>
    /// Shared default instance for events that carry no data; since the struct has no fields, it is
    /// indistinguishable from any new GameEvent().
    /// </summary>
    public static readonly GameEvent Empty = new GameEvent();
}

public struct GameEvent<T> : IGameEvent {
    /// <summary>
    /// The readonly getter lets Value be read through a readonly field or an in parameter without
    /// the compiler first making a defensive copy.
    /// </summary>
    public T Value { 
        readonly get => _value; 
        set => _value = value; 
    }

    private T _value;

    /// <summary>
    /// A default-constructed instance skips this and leaves _value at default(T), such as null for
    /// reference types or 0 for numbers.
    /// </summary>
    public GameEvent(T value){
        _value = value;
    }
}

public struct GameEvent<T1, T2> : IGameEvent {
    public T1 Value1 {
        readonly get => _value1; 
        set => _value1 = value; 
    }
    public T2 Value2 {
        readonly get => _value2; 
        set => _value2 = value; 
    }

    private T1 _value1;
    private T2 _value2;


    /// <summary>
    /// Values are stored in parameter order, so Value1 always holds the first argument and Value2
    /// the second.
    /// </summary>
    public GameEvent(T1 value1, T2 value2){
        _value1 = value1;
        _value2 = value2;
    }
}

public struct GameEvent<T1, T2, T3> : IGameEvent {
    public T1 Value1 {
        readonly get => _value1; 
        set => _value1 = value; 
    }
    public T2 Value2 {
        readonly get => _value2; 
        set => _value2 = value; 
    }
    public T3 Value3 {
        readonly get => _value3; 
        set => _value3 = value; 
    }

    private T1 _value1;
    private T2 _value2;
    private T3 _value3;


    public GameEvent(T1 value1, T2 value2, T3 value3){ 
        _value1 = value1;
        _value2 = value2;
        _value3 = value3;
    }
}

/// <summary>
/// Value1 through Value4 map to constructor arguments one to four, following the same pattern as
/// the smaller forms.
/// </summary>
public struct GameEvent<T1, T2, T3, T4> : IGameEvent {
    public T1 Value1 {
        readonly get => _value1; 
        set => _value1 = value; 
    }
    public T2 Value2 {
        readonly get => _value2; 
        set => _value2 = value; 
    }
    public T3 Value3 {
        readonly get => _value3; 
        set => _value3 = value; 
    }
    public T4 Value4 {
        readonly get => _value4; 
        set => _value4 = value; 
    }

    private T1 _value1;
    private T2 _value2;
    private T3 _value3;
    private T4 _value4;

    public GameEvent(T1 value1, T2 value2, T3 value3, T4 value4){
        _value1 = value1;
        _value2 = value2;
        _value3 = value3;
        _value4 = value4;
    }
}

public struct GameEvent<T1, T2, T3, T4, T5> : IGameEvent {
    public T1 Value1 {
        readonly get => _value1; 
        set => _value1 = value; 
    }
    public T2 Value2 {
        readonly get => _value2; 
        set => _value2 = value; 
    }
    public T3 Value3 {
        readonly get => _value3; 
        set => _value3 = value; 
    }
    public T4 Value4 {
        readonly get => _value4; 
        set => _value4 = value; 
    }
    public T5 Value5 {
        readonly get => _value5; 
        set => _value5 = value; 
    }

    private T1 _value1;
    private T2 _value2;
    private T3 _value3;
    private T4 _value4;
    private T5 _value5;

    public GameEvent(T1 value1, T2 value2, T3 value3, T4 value4, T5 value5){
        _value1 = value1;
        _value2 = value2;
        _value3 = value3;
        _value4 = value4;
        _value5 = value5;
    }
}

/// <summary>
/// Six values is the largest arity defined, so an event needing more values has no matching struct.
/// </summary>
public struct GameEvent<T1, T2, T3, T4, T5, T6> : IGameEvent {
    public T1 Value1 {
        readonly get => _value1; 
        set => _value1 = value; 
    }
    public T2 Value2 {
        readonly get => _value2; 
        set => _value2 = value; 
    }
    public T3 Value3 {
        readonly get => _value3; 
        set => _value3 = value; 
    }
    public T4 Value4 {
        readonly get => _value4; 
        set => _value4 = value; 
    }
    public T5 Value5 {
        readonly get => _value5; 
        set => _value5 = value; 
    }
    public T6 Value6 {
        readonly get => _value6; 
        set => _value6 = value; 
    }

    private T1 _value1;
    private T2 _value2;
    private T3 _value3;
    private T4 _value4;
    private T5 _value5;
    private T6 _value6;

    /// <summary>
    /// Each argument is copied into its field; reference-type arguments share the same object
    /// rather than being cloned.
    /// </summary>
    public GameEvent(T1 value1, T2 value2, T3 value3, T4 value4, T5 value5, T6 value6){
        _value1 = value1;
        _value2 = value2;
        _value3 = value3;
        _value4 = value4;
        _value5 = value5;
        _value6 = value6;
    }
}
