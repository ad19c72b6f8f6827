/// <summary>
/// Null-safe emptiness checks for arrays, where a null array counts as empty and never as
/// non-empty.
/// </summary>
public static class ArrayExtension
{
    public static bool IsNullOrEmpty<T>(this T[] array)
    {
        return array == null || array.Length == 0;
    }

    public static bool IsNotNullAndEmpty<T>(this T[] array)
    {
        return array != null && array.Length > 0;
    }
}
