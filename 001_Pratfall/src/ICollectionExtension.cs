/*
 * Null-safe emptiness checks for any ICollection<T>, where null reads as empty and never as
 * non-empty.
 */
using System.Collections.Generic;

public static class ICollectionExtension
{
    public static bool IsNullOrEmpty<T>(this ICollection<T> collection)
    {
        return collection == null || collection.Count == 0;
    }

    public static bool IsNotNullAndEmpty<T>(this ICollection<T> collection)
    {
        return collection != null && collection.Count > 0;
    }
}
