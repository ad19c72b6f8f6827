using System.Collections.Generic;
using System;
public class NetworkSignalBus
{
    private readonly Dictionary<Type, List<Delegate>> _subscribers = new();
    /// <summary>
    /// Static, so the spare lists are shared by every bus. A list is emptied before it is pushed
    /// back.
    /// </summary>
    private static readonly Stack<List<Delegate>> BufferPool = new();

    /// <summary>
    /// Publishes a signal of type <typeparamref name="T"/> to all subscribers.
    /// </summary>
    public void Publish<T>(T signal) where T : struct
    {
        if (!_subscribers.TryGetValue(typeof(T), out var callbacks))
            return;

        // Callbacks run from a copy, so subscribing or unsubscribing inside a handler does not
        // change the list being walked. Taking a separate list from the pool lets nested Publish
        // calls each get their own copy.
        if (!BufferPool.TryPop(out var callbackCopy))
            callbackCopy = new List<Delegate>(capacity: 16);

        try
        {
            callbackCopy.AddRange(callbacks);

            foreach (var del in callbackCopy)
            {
                ((Action<T>)del).Invoke(signal);
            }
        }
        finally
        {
            callbackCopy.Clear();
            BufferPool.Push(callbackCopy);
        }
    }

    /// <summary>
    /// Subscribes to signals of type <typeparamref name="T"/>.
    /// </summary>
    public void Subscribe<T>(Action<T> callback) where T : struct
    {
        if (!_subscribers.TryGetValue(typeof(T), out var list))
        {
            list = new List<Delegate>();
            _subscribers[typeof(T)] = list;
        }

        list.Add(callback);
    }

    /// <summary>
    /// Unsubscribes from signals of type <typeparamref name="T"/>.
    /// </summary>
    public void Unsubscribe<T>(Action<T> callback) where T : struct
    {
        if (_subscribers.TryGetValue(typeof(T), out var list))
        {
            // Removes only the first matching delegate, so a callback added twice needs two calls.
            // An emptied list stays in the dictionary.
            list.Remove(callback);
        }
    }

    /// <summary>
    /// Removes all signal subscribers.
    /// </summary>
    public void Clear()
    {
        _subscribers.Clear();
    }
}
