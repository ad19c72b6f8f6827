/*
 * A designer-edited tag filter with three lists: tags required all together, tags forbidden, and
 * tags of which at least one must be present. IsMatch applies these lists to a container or to a
 * component's container.
 */
using Godot;
using Godot.Collections;

[GlobalClass]
public partial class GameplayTagFilter : Resource
{
    [Export]
    public Array<GameplayTag> HasAllTags = new();

    [Export]
    public Array<GameplayTag> HasNotTags = new();

    [Export]
    public Array<GameplayTag> HasAnyTags = new();
}

public static class GodotExtensions_GameplayTagFilter
{
    public static bool IsMatch(this GameplayTagFilter filter, GameplayTagContainer tags)
    {
        // A null or freed filter imposes no constraint.
        if (!filter.IsValid())
        {
            return true;
        }

        // With no tags, HasNotTags is met trivially, so only filters requiring nothing can pass.
        if (!tags.IsValid())
        {
            return filter.HasAllTags.Count == 0 && filter.HasAnyTags.Count == 0;
        }

        // The HasAny list is skipped when empty, since HasAnyTag returns false for an empty list.
        // Example: HasAll [A], HasNot [B], HasAny [] against {A, C} skips this step, finds A,
        // finds no B, and passes.
        if (filter.HasAnyTags.Count > 0 && !tags.HasAnyTag(filter.HasAnyTags))
        {
            return false;
        }

        return tags.HasAllTags(filter.HasAllTags) && !tags.HasAnyTag(filter.HasNotTags);
    }

    public static bool IsMatch(this GameplayTagFilter filter, GameplayTagComponent tagComponent)
    {
        if (!filter.IsValid())
        {
            return true;
        }

        // A missing component is treated like a missing container.
        if (!tagComponent.IsValid())
        {
            return filter.HasAllTags.Count == 0 && filter.HasAnyTags.Count == 0;
        }

        return filter.IsMatch(tagComponent.Tags);
    }
}
