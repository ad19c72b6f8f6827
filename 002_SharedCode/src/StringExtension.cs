/*
 * Provides string helpers that mostly accept null as a normal input instead of throwing.
 */
using System;
using System.Runtime.CompilerServices;

namespace SharedCode
{
    public static class StringExtension
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsNullOrEmtpy(this string _string)
        {
            return _string == null || _string.Length == 0;
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsNotNullOrEmtpy(this string _string)
        {
            return _string != null && _string.Length > 0;
        }
        // Custom compare instead of string.Equals for performance reasons
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool CustomCompare(this string _self, string _other)
        {
            // Needed to ensure valids
            if (_self == null || _other == null)
            {
                // Two nulls compare equal, but a null and a non-null do not.
                return _self == _other;
            }

            if (_self.Length != _other.Length)
            {
                return false;
            }

            // This is an ordinal, case-sensitive comparison, and the length check above only
            // returns early on a mismatch.
            return string.Equals(_self, _other);
        }

        /// <summary>
        /// Requires a non-empty string, because an empty one throws on the index. Only the first
        /// character changes, so "Name" gives "name".
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string LowercaseFirstLetter(this string _self)
        {
            char firstCharLower = char.ToLowerInvariant(_self[0]);
            return string.Concat(firstCharLower, _self.Substring(1));
        }

        /// <summary>
        /// Null or empty input is returned as is, and a negative _maxLength on a non-empty string
        /// throws from Substring.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string Truncate(this string _self, int _maxLength)
        {
            if (string.IsNullOrEmpty(_self))
            {
                return _self;
            }

            if (_self.Length > _maxLength)
            {
                return _self.Substring(0, _maxLength);
            }


            return _self;
        }

        /// <summary>
        /// A null source gives false, because the lifted comparison with null is false. For
        /// example, ("Build", "build", OrdinalIgnoreCase) gives true.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool Contains(this string _source, string _toCheck, StringComparison _comparison)
        {
            return _source?.IndexOf(_toCheck, _comparison) >= 0;
        }
    }
}
