/*
 * An ArrayPool that forwards to an inner pool, which defaults to the shared pool. It counts rents
 * minus returns, shown by RentedCount and ToString. For example, three rents and one return give
 * 2.
 */
using System.Buffers;

public class TrackedArrayPool<T> : ArrayPool<T>
{
    private readonly ArrayPool<T> _inner;
    private int _rentedCount;

    public TrackedArrayPool(ArrayPool<T> inner = null)
    {
        _inner = inner ?? ArrayPool<T>.Shared;
    }

    public int RentedCount => _rentedCount;

    public override T[] Rent(int minimumLength)
    {
        _rentedCount++;
        return _inner.Rent(minimumLength);
    }

    public override void Return(T[] array, bool clearArray = false)
    {
        _rentedCount--;
        _inner.Return(array, clearArray);
    }

    public override string ToString() => $"{nameof(TrackedArrayPool<T>)}({_rentedCount})";
}
