/*
 * Holds an exported list of gameplay tags and answers membership queries on it. Init does its work
 * only once per instance. When CreateTagInstanceOnReady is set, it replaces each valid entry with
 * a shallow duplicate, so this container stops sharing tag resources with other users of the same
 * assets. Every lookup is a linear scan using object.Equals, which defers to GameplayTag's value
 * equality, so a different instance with the same type and Tag string still matches.
 */
using System.Collections.Generic;
using System.Linq;
using Godot;
using Godot.Collections;

[GlobalClass]
public partial class GameplayTagContainer : Resource
{
    [Export]
    public bool CreateTagInstanceOnReady;

    [Export]
    public Array<GameplayTag> Tags = new();

    private bool _isInitialized;

    public void Init()
    {
        if (_isInitialized)
        {
            return;
        }

        // The flag is set before duplicating, so a repeated call can never duplicate tags twice.
        _isInitialized = true;

        if (CreateTagInstanceOnReady && Tags != null)
        {
            for (var i = 0; i < Tags.Count; i++)
            {
                if (Tags[i].IsValid())
                {
                    Tags[i] = Tags[i].Duplicate(false) as GameplayTag;
                }
            }
        }
    }

    public void InternalAddTag(GameplayTag tag)
    {
        // Adding an equal tag is a no-op, but duplicates already entered in the inspector are not
        // removed.
        if (!InternalHasTag(tag))
        {
            Tags.Add(tag);
        }
    }

    public void InternalRemoveTag(GameplayTag tag)
    {
        for (var i = 0; i < Tags.Count; i++)
        {
            if (object.Equals(Tags[i], tag))
            {
                Tags.RemoveAt(i);
                // Only the first equal entry is removed, so any later duplicates remain.
                return;
            }
        }
    }

    public bool InternalHasTag(GameplayTag tag)
    {
        foreach (var currentTag in Tags)
        {
            if (object.Equals(currentTag, tag))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// An empty input yields false, so a caller needing "no constraint" must check the count first,
    /// as the filter does.
    /// </summary>
    public bool HasAnyTag(IEnumerable<GameplayTag> tags)
    {
        foreach (var tag in tags)
        {
            if (InternalHasTag(tag))
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// An empty input yields true, because nothing can fail the check.
    /// </summary>
    public bool HasAllTags(IEnumerable<GameplayTag> tags)
    {
        foreach (var tag in tags)
        {
            if (!InternalHasTag(tag))
            {
                return false;
            }
        }

        return true;
    }

    public IEnumerable<GameplayTag> GetTags()
    {
        return Tags;
    }

    public int GetTagCount()
    {
        return Tags.Count;
    }

    public override string ToString()
    {
        return string.Join(", ", Tags.Select(t => t.ToString()));
    }
}
