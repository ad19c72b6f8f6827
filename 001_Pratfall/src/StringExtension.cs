/// <summary>
/// String emptiness checks in extension form, treating null as empty and whitespace as content.
/// </summary>
public static class StringExtension
{
    public static bool IsNullOrEmpty(this string value)
    {
        return string.IsNullOrEmpty(value);
    }

    public static bool IsNotNullOrEmpty(this string value)
    {
        return value is { Length: > 0 };
    }
}
