/*
 * Tolerance comparison for doubles: true when the absolute difference is strictly below epsilon.
 */
using Godot;

public static class DoubleExtensions
{
    public static bool ApproximatelyEqual(this double a, double b, double epsilon = 0.000001f)
    {
        return Mathf.Abs(a - b) < epsilon;
    }
}
