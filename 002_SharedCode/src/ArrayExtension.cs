/*
 * Provides null-tolerant index and emptiness checks for arrays, plus element-wise comparison and
 * formatting. The guards treat a null array as empty or out of range instead of throwing.
 * GetWithBoundsCheck builds on IsInRange and returns default(T) for a bad index. ForEach,
 * CompareContent and GetCompareContentCount expect non-null arrays.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;

namespace SharedCode
{
    public static class ArrayExtension
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsNullOrEmtpy<T>(this T[] _array)
        {
            return _array == null || _array.Length == 0;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsNotNullAndEmtpy<T>(this T[] _array)
        {
            return _array != null && _array.Length > 0;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsInRange<T>(this T[] _array, int _index)
        {
            return _array != null && _index >= 0 && _index < _array.Length;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T GetWithBoundsCheck<T>(this T[] _array, int _index)
        {
            if (_array == null)
            {
                return default(T);
            }

            if (!_array.IsInRange(_index))
            {
                return default(T);
            }

            return _array[_index];
        }

        /// <summary>
        /// Wraps an out-of-range index to the other end. Any negative index becomes the last index,
        /// and any index at or past Length becomes 0. For a length-4 array, -3 gives 3 and 9 gives
        /// 0. A null array gives 0, and an empty array with a negative index gives -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static int ValidateIndex<T>(this T[] _array, int _index)
        {
            if (_array == null)
            {
                return 0;
            }

            if (_index < 0)
            {
                return _array.Length - 1;
            }

            if (_index >= _array.Length)
            {
                return 0;
            }

            return _index;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void ForEach<T>(this T[] _source, Action<T> _action)
        {
            int length = _source.Length;
            for (int i = 0; i < length; i++)
            {
                _action(_source[i]);
            }
        }


        /// <summary>
        /// Equal only when the lengths match and each pair is equal by object.Equals, so elements
        /// use their own Equals override.
        /// </summary>
        public static bool CompareContent<T>(this T[] _source, T[] _other)
        {
            int sourceLength = _source.Length;
            int otherLength = _other.Length;
            if (sourceLength != otherLength)
            {
                return false;
            }

            for (int i = 0; i < sourceLength; i++)
            {
                if (!Equals(_source[i], _other[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Counts positions that differ, plus each position that exists in only one array. For
        /// example, {1,2,3} against {1,5} gives 2: index 1 differs and index 2 is missing.
        /// </summary>
        public static int GetCompareContentCount<T>(this T[] _source, T[] _other)
        {
            int sourceLength = _source.Length;
            int otherLength = _other.Length;

            int differenceCount = 0;
            int maxLength = sourceLength > otherLength ? sourceLength : otherLength;
            for (int i = 0; i < maxLength; i++)
            {
                if (i >= sourceLength || i >= otherLength || !Equals(_source[i], _other[i]))
                {
                    differenceCount++;
                }
            }

            return differenceCount;
        }

        /// <summary>
        /// Returns null, not an empty string, for a null or empty array. For example, {1,2} with
        /// the defaults gives "Length: 2 =&gt; 1, 2".
        /// </summary>
        public static string ToFormattedString<T>(this T[] _array, string _split = ", ", bool _showLength = true)
        {
            if (_array.IsNullOrEmtpy())
            {
                return null;
            }

            StringBuilder stringBuilder = new();
            if (_showLength)
            {
                stringBuilder.Append("Length: ");
                stringBuilder.Append(_array.Length);
                stringBuilder.Append(" => ");
            }

            stringBuilder.Append(string.Join(_split, _array));
            return stringBuilder.ToString();
        }
    }
}
