/*
 * Tolerance comparison for floats: true when the absolute difference is strictly below epsilon.
 */
using Godot;

public static class FloatExtensions
{
    public static bool ApproximatelyEqual(this float a, float b, float epsilon = 0.000001f)
    {
        return Mathf.Abs(a - b) < epsilon;
    }
}
