/*
 * Static helpers shared across the game: the savegame name, searches of a Godot node's children or
 * ancestors by type, snake_case and meter conversions for display, reading a file under the
 * application-data folder, and ISO week keys along with the time left until the next UTC Monday.
 * The tree searches are Node extensions that walk GetChildren or GetParent and return the first
 * match, or null if none matches.
 */
using System;
using System.Globalization;
using System.IO;
using Godot;
using Godot.Collections;

public static class Helper
{
    public static StringName GetSavegameName(bool useBinarySerialization)
    {
        // The slot is fixed at -1, so the result is savegame or savegame_readable; a slot of 3
        // would append _3 instead.
        var saveSlot = -1;
		
        if (useBinarySerialization)
        {
            if (saveSlot >= 0)
            {
                return new StringName($"savegame_{saveSlot}");
            }
            return new StringName("savegame");
        }
        if (saveSlot >= 0)
        {
            return new StringName($"savegame_readable_{saveSlot}");
        }
        return new StringName("savegame_readable");
    }

	/// <summary>
	/// Looks at direct children only, in order, and returns the first T that passes the predicate,
	/// else null.
	/// </summary>
	public static T GetChildOfType<T>(this Node node, Func<T, bool> predicate = null) where T : Node
	{
		foreach (Node child in node.GetChildren())
		{
			if (child is T castedNode)
			{
				if (predicate == null || predicate(castedNode))
				{
					return castedNode;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// The search is depth-first, so a match anywhere under the first child wins over a matching
	/// second child.
	/// </summary>
	public static T GetChildOfTypeRecursive<T>(this Node node, Func<T, bool> predicate = null) where T : Node
	{
		foreach (Node child in node.GetChildren())
		{
			if (child is T castedNode)
			{
				if (predicate == null || predicate(castedNode))
				{
					return castedNode;
				}
			}

			T foundInChild = GetChildOfTypeRecursive(child, predicate);

			if (foundInChild != null)
			{
				return foundInChild;
			}
		}

		return null;
	}

	/// <summary>
	/// onChild runs for every T found, whatever enter returns; enter only decides whether to
	/// descend into that child's subtree.
	/// </summary>
	public static void IterateChildrenRecursively<T>(this Node node, Func<Node, bool> enter, Action<T> onChild) where T : Node
	{
		foreach (Node child in node.GetChildren())
		{
			if (child is T castedNode)
			{
				onChild(castedNode);
			}
			if (enter(child))
			{
				IterateChildrenRecursively(child, enter, onChild);
			}
		}
	}

	/// <summary>
	/// The climb starts at the parent, so the node itself never matches.
	/// </summary>
	public static T GetParentOfType<T>(this Node node) where T : Node
	{
		if (!node.IsValid())
		{
			return null;
		}
		
		for (Node checkedNode = node.GetParent();
			 checkedNode.IsValid();
			 checkedNode = checkedNode.GetParent())
		{
			if (checkedNode is T castedNode)
			{
				return castedNode;
			}
		}

		return null;
	}

	/// <summary>
	/// This is kept separate from GetParentOfType because IEntity cannot satisfy the T : Node
	/// constraint.
	/// </summary>
	public static IEntity GetEntityInParent(Node node)
	{
		if (!node.IsValid())
		{
			return null;
		}
		
		for (Node checkedNode = node.GetParent();
			 checkedNode.IsValid();
			 checkedNode = checkedNode.GetParent())
		{
			if (checkedNode is IEntity castedNode)
			{
				return castedNode;
			}
		}

		return null;
	}

	public static void IterateParentsRecursively<T>(this Node node, Func<Node, bool> enter, Action<T> onParent) where T : Node
	{
		Node parent = node.GetParent();

		if (parent == null)
		{
			return;
		}

		if (parent is T castedNode)
		{
			onParent(castedNode);
		}
		if (enter(parent))
		{
			IterateParentsRecursively(parent, enter, onParent);
		}
	}

	public static NetworkComponent FindNetworkComponentUp(Node node)
	{
		for (Node checkedNode = node.GetParent();
			 checkedNode.IsValid();
			 checkedNode = checkedNode.GetParent())
		{
			// Only the direct children of each ancestor are checked, nearest ancestor first; the
			// node's own children are skipped.
			NetworkComponent networkComponent = GetChildOfType<NetworkComponent>(checkedNode);

			if (networkComponent.IsValid())
			{
				return networkComponent;
			}
		}

		return null;
	}
	
    /// <summary>
    /// Returns true when parent is the node itself or any of its ancestors.
    /// </summary>
    public static bool IsParentOf(this Node node, Node parent)
    {
        if (!node.IsValid())
        {
            return false;
        }
        
        for (Node current = node; current.IsValid(); current = current.GetParent())
        {
            if (current == parent)
            {
                return true;
            }
        }

        return false;
    }

    public static string SnakeToTitle(this string snakeCase)
    {
        if (string.IsNullOrEmpty(snakeCase))
            return snakeCase;

        var words = snakeCase.Split('_');
        var textInfo = CultureInfo.InvariantCulture.TextInfo;

        for (var i = 0; i < words.Length; i++)
        {
            // Lowercasing first turns PLAYER_NAME into Player Name; a double underscore leaves an
            // empty word, and so a double space.
            words[i] = textInfo.ToTitleCase(words[i].ToLower());
        }

        return string.Join(" ", words);
    }

    public static string LoadDataFromAppData(string pathInAppdata)
    {
        try
        {
            string appDataPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), pathInAppdata);

            if (File.Exists(appDataPath))
            {
                return File.ReadAllText(appDataPath);
            }
        }
        catch (Exception)
        {
        }
        
        // Null means the file is missing or an exception was swallowed.
        return null;
    }

    public static int ConvertMetersToUserUnits(float meters)
    {
        var returnValue = 0;

        if (SettingsManager.Current.General.UseMetricUnits)
        {
            returnValue = (int)meters;
        }
        else
        {
            returnValue = ConvertMetersToFeet(meters);
        }

        return returnValue;
    }

    public static int ConvertMetersToFeet(float meters)
    {
        // 10 meters gives 32.81, truncated to 32; negative input is clamped to 0.
        var returnValue = (int)(meters * Constants.MeterToFeetRatio);

        if (returnValue < 0)
        {
            returnValue = 0;
        }

        return returnValue;
    }

    public static int GetCalendarWeekAndYear()
    {
        // ISO week number
        return GetCalendarWeekAndYear(DateTime.UtcNow);
    }

    public static int GetCalendarWeekAndYear(DateTime date)
    {
        // ISO week number
        int isoWeek = System.Globalization.ISOWeek.GetWeekOfYear(date);
        int isoYear = System.Globalization.ISOWeek.GetYear(date);

        // Week 7 gives 70000 plus the ISO year, which can differ from the calendar year near the
        // turn of the year.
        return isoWeek * 10000 + isoYear;

    }

    public static int GetSecondsUntilNextWeek()
    {
        DateTime now = DateTime.UtcNow;
        // Sunday is 0 and Monday 1, so a Wednesday (3) gives (1 - 3 + 7) % 7 = 5 days; the +7
        // keeps the value non-negative.
        int daysUntilMonday = ((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7;

        // On a Monday the 0 becomes 7, so the countdown targets next Monday rather than today's
        // midnight, which has already passed.
        if (daysUntilMonday == 0)
        {
            daysUntilMonday = 7;
        }

        DateTime nextMonday = now.Date.AddDays(daysUntilMonday);
        TimeSpan difference = nextMonday - now;

        return (int)difference.TotalSeconds;
    }
}
