/*
 * Stores 2D and 3D vectors as half-precision components. With Pack = 1, Half2 takes 4 bytes and
 * Half3 takes 6, against 8 and 12 for Godot's float vectors. Implicit conversions in both
 * directions let either type stand in for a Vector2 or Vector3. Converting to Half keeps only
 * about three significant digits, and values above 65504 become infinity.
 */
using System;
using System.Numerics;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Half2 : IEquatable<Half2>
{
    public Half X, Y;
    
    public Half2(Half x, Half y) { 
        X = x; Y = y; 
    }
    /// <summary>
    /// Rounds each float to the nearest Half; for example, 1000.3 becomes 1000.5, because Half
    /// values between 512 and 1024 are spaced 0.5 apart.
    /// </summary>
    public Half2(Godot.Vector2 v) { 
        X = (Half)v.X;
        Y = (Half)v.Y;
    }
    
    /// <summary>
    /// Widening back to float is exact, so only the earlier narrowing loses precision.
    /// </summary>
    public Godot.Vector2 ToVector2() {
        return new Godot.Vector2((float)X, (float)Y);
    }
    
    /// <summary>
    /// Implicit, so the rounding happens silently wherever a Vector2 is assigned to a Half2.
    /// </summary>
    public static implicit operator Half2(Godot.Vector2 v) {
        return new Half2(v);
    }
    
    public static implicit operator Godot.Vector2(Half2 h) {
        return h.ToVector2();
    }

    // IEquatable<Half2> implementation
    public bool Equals(Half2 other)
    {
        // Half.Equals treats NaN as equal to NaN, so == on Half2 matches NaN components, unlike ==
        // on a single Half.
        return X.Equals(other.X) && Y.Equals(other.Y);
    }

    // Override Equals(object)
    public override bool Equals(object obj)
    {
        return obj is Half2 other && Equals(other);
    }

    // Override GetHashCode
    public override int GetHashCode()
    {
        return HashCode.Combine(X, Y);
    }

    // Optional: Add equality operators
    public static bool operator ==(Half2 left, Half2 right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Half2 left, Half2 right)
    {
        return !left.Equals(right);
    }

    // Optional: Add ToString for debugging convenience
    public override string ToString()
    {
        // Shows three decimals, for example Half2(1.000, 0.500).
        return $"Half2({(float)X:F3}, {(float)Y:F3})";
    }
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct Half3 : IEquatable<Half3>
{
    public Half X, Y, Z;
    
    public Half3(Half x, Half y, Half z) { X = x; Y = y; Z = z; }
    /// <summary>
    /// Each component is rounded as in Half2; magnitudes above 65504 become infinity.
    /// </summary>
    public Half3(Godot.Vector3 v) { 
        X = (Half)v.X;
        Y = (Half)v.Y;
        Z = (Half)v.Z;
    }
    
    public Godot.Vector3 ToVector3() {
        return new Godot.Vector3((float)X, (float)Y, (float)Z);
    }
    
    public static implicit operator Half3(Godot.Vector3 v) {
        return new Half3(v);
    }
    
    public static implicit operator Godot.Vector3(Half3 h) {
        return h.ToVector3();
    }

    // IEquatable<Half3> implementation
    public bool Equals(Half3 other)
    {
        // Compares every component with Half.Equals, with the same NaN handling as Half2.
        return X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
    }

    // Override Equals(object)
    public override bool Equals(object obj)
    {
        return obj is Half3 other && Equals(other);
    }

    // Override GetHashCode
    public override int GetHashCode()
    {
        return HashCode.Combine(X, Y, Z);
    }

    // Optional: Add equality operators
    public static bool operator ==(Half3 left, Half3 right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Half3 left, Half3 right)
    {
        return !left.Equals(right);
    }

    // Optional: Add ToString for debugging convenience
    public override string ToString()
    {
        return $"Half3({(float)X:F3}, {(float)Y:F3}, {(float)Z:F3})";
    }
}
