/*
 * Provides collection versions of the array helpers, plus an in-place shuffle that draws from one
 * Random instance shared by every call.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Text;

namespace SharedCode
{
    public static class ICollectionExtension
    {
        private static Random RNG = new Random();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsNullOrEmtpy<T>(this ICollection<T> _collection)
        {
            return _collection == null || _collection.Count == 0;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsInRange<T>(this ICollection<T> _collection, int _index)
        {
            return _collection != null && _index >= 0 && _index < _collection.Count;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void ForEach<T>(this IList<T> _source, Action<T> _action)
        {
            int count = _source.Count;
            for (int i = 0; i < count; i++)
            {
                _action(_source[i]);
            }
        }


        /// <summary>
        /// Unlike the array version, this always includes the length prefix, and it returns null
        /// for a null or empty list.
        /// </summary>
        public static string ToFormattedString<T>(this IList<T> _source, string _split = ", ")
        {
            if (_source.IsNullOrEmtpy())
            {
                return null;
            }

            StringBuilder stringBuilder = new();
            stringBuilder.Append("Length: ");
            stringBuilder.Append(_source.Count);
            stringBuilder.Append(" => ");
            stringBuilder.Append(string.Join(_split, _source));
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Shuffles in place with Fisher–Yates: walking down from the last slot, each slot swaps
        /// with a random slot at or below it. With a uniform RNG every ordering is equally likely,
        /// and lists of 0 or 1 items are left unchanged.
        /// </summary>
        public static void Shuffle<T>(this IList<T> _list)
        {
            int index = _list.Count;
            while (index > 1)
            {
                index--;
                // Next(index + 1) returns a value from 0 to index inclusive, so an element may
                // stay where it is.
                int randomIndex = RNG.Next(index + 1);
                T value = _list[randomIndex];
                _list[randomIndex] = _list[index];
                _list[index] = value;
            }
        }
    }
}
