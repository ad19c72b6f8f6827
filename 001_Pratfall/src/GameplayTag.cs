/*
 * A named tag resource compared by value. Two instances are equal when their exact runtime types
 * and Tag strings match, so duplicates count as the same tag.
 */
using Godot;

[GlobalClass]
[Tool]
public partial class GameplayTag : Resource
{
    [Export]
    public string Tag { get; private set; }

    public override string ToString()
    {
        return Tag;
    }

    public override bool Equals(object obj)
    {
        if (obj == null || GetType() != obj.GetType())
        {
            return false;
        }

        var otherTag = (GameplayTag)obj;
        return Tag == otherTag.Tag;
    }

    public override int GetHashCode()
    {
        // A null Tag hashes to 0, consistent with two null-Tag instances comparing equal.
        return Tag?.GetHashCode() ?? 0;
    }
}
