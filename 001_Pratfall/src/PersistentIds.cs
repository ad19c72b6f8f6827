using Godot;

/// <summary>
/// Holds no instance state. Everything is static, so a resource cached here is shared by every
/// caller for as long as the class's static state lives. Nothing in the class clears a backing
/// field once it holds a value.
/// </summary>
public class PersistentIds
{
    /// <summary>
    /// Backing cache for the property below. It starts null and only the getter writes it, so null
    /// means either the property has not been read yet or every load so far returned null.
    /// </summary>
    static IPersistentId COSMETIC_DEFAULT_EARS_Internal;
    /// <summary>
    /// Index 0 in GetAllPersistendIds. GetPersistentId tests keys in this same order, so this key
    /// matches on its first test; an entry at index i matches on test i + 1.
    /// </summary>
    public static IPersistentId COSMETIC_DEFAULT_EARS
    {
        get
        {
            // The null check is the only guard, with no separate flag. A load that yields null is
            // therefore tried again on the next read rather than remembered as done.
            if (COSMETIC_DEFAULT_EARS_Internal == null)
            {
                COSMETIC_DEFAULT_EARS_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_default_ears.tres");
            }
            // After the first load that returns non-null, every read returns this same stored
            // reference, whether it comes through the property, GetPersistentId or
            // GetAllPersistendIds.
            return COSMETIC_DEFAULT_EARS_Internal;
        }
    }
    static IPersistentId COSMETIC_DEFAULT_EYEBROWS_Internal;
    /// <summary>
    /// Index 1, matched on test 2. The getter follows the same load-once pattern as the entry
    /// above, with its own field.
    /// </summary>
    public static IPersistentId COSMETIC_DEFAULT_EYEBROWS
    {
        get
        {
            if (COSMETIC_DEFAULT_EYEBROWS_Internal == null)
            {
                COSMETIC_DEFAULT_EYEBROWS_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_default_eyebrows.tres");
            }
            return COSMETIC_DEFAULT_EYEBROWS_Internal;
        }
    }
    static IPersistentId COSMETIC_DEFAULT_EYELIDS_Internal;
    /// <summary>
    /// Index 2, matched on test 3. A lookup by this key loads only this resource: the tests before
    /// it compare strings and never read the earlier properties.
    /// </summary>
    public static IPersistentId COSMETIC_DEFAULT_EYELIDS
    {
        get
        {
            if (COSMETIC_DEFAULT_EYELIDS_Internal == null)
            {
                COSMETIC_DEFAULT_EYELIDS_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_default_eyelids.tres");
            }
            return COSMETIC_DEFAULT_EYELIDS_Internal;
        }
    }
    static IPersistentId COSMETIC_DEFAULT_EYES_Internal;
    /// <summary>
    /// Index 3, matched on test 4. Only reading this property, or building the full array, loads
    /// its file, so code that never asks for it never pays for the load.
    /// </summary>
    public static IPersistentId COSMETIC_DEFAULT_EYES
    {
        get
        {
            if (COSMETIC_DEFAULT_EYES_Internal == null)
            {
                COSMETIC_DEFAULT_EYES_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_default_eyes.tres");
            }
            return COSMETIC_DEFAULT_EYES_Internal;
        }
    }
    static IPersistentId COSMETIC_DEFAULT_HAT_Internal;
    /// <summary>
    /// Index 4, matched on test 5. The numbered hat keys that come later start at 02, and several
    /// of them load files whose names differ from their keys.
    /// </summary>
    public static IPersistentId COSMETIC_DEFAULT_HAT
    {
        get
        {
            if (COSMETIC_DEFAULT_HAT_Internal == null)
            {
                COSMETIC_DEFAULT_HAT_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_default_hat.tres");
            }
            return COSMETIC_DEFAULT_HAT_Internal;
        }
    }
    static IPersistentId COSMETIC_DEFAULT_NOSE_Internal;
    /// <summary>
    /// Index 5, matched on test 6.
    /// </summary>
    public static IPersistentId COSMETIC_DEFAULT_NOSE
    {
        get
        {
            if (COSMETIC_DEFAULT_NOSE_Internal == null)
            {
                COSMETIC_DEFAULT_NOSE_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_default_nose.tres");
            }
            return COSMETIC_DEFAULT_NOSE_Internal;
        }
    }
    static IPersistentId COSMETIC_DEFAULT_PICKAXE_Internal;
    /// <summary>
    /// Index 6, matched on test 7. The non-default pickaxe keys further down mostly end in words,
    /// while their files are numbered.
    /// </summary>
    public static IPersistentId COSMETIC_DEFAULT_PICKAXE
    {
        get
        {
            if (COSMETIC_DEFAULT_PICKAXE_Internal == null)
            {
                COSMETIC_DEFAULT_PICKAXE_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_default_pickaxe.tres");
            }
            return COSMETIC_DEFAULT_PICKAXE_Internal;
        }
    }
    static IPersistentId COSMETIC_DEFAULT_SHIRT_Internal;
    /// <summary>
    /// Index 7, matched on test 8. This is followed much later by numbered, word-suffixed and named
    /// shirt entries.
    /// </summary>
    public static IPersistentId COSMETIC_DEFAULT_SHIRT
    {
        get
        {
            if (COSMETIC_DEFAULT_SHIRT_Internal == null)
            {
                COSMETIC_DEFAULT_SHIRT_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_default_shirt.tres");
            }
            return COSMETIC_DEFAULT_SHIRT_Internal;
        }
    }
    static IPersistentId COSMETIC_DEFAULT_TEETH_Internal;
    /// <summary>
    /// Index 8, matched on test 9. This is the last of the nine default entries; the numbered
    /// variants begin right after it.
    /// </summary>
    public static IPersistentId COSMETIC_DEFAULT_TEETH
    {
        get
        {
            if (COSMETIC_DEFAULT_TEETH_Internal == null)
            {
                COSMETIC_DEFAULT_TEETH_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_default_teeth.tres");
            }
            return COSMETIC_DEFAULT_TEETH_Internal;
        }
    }
    static IPersistentId COSMETIC_EARS_02_Internal;
    /// <summary>
    /// Index 9, matched on test 10, and the first ear variant. There is no COSMETIC_EARS_01 key, so
    /// GetPersistentId("COSMETIC_EARS_01") runs all 213 tests and returns default(T).
    /// </summary>
    public static IPersistentId COSMETIC_EARS_02
    {
        get
        {
            if (COSMETIC_EARS_02_Internal == null)
            {
                COSMETIC_EARS_02_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_ears_02.tres");
            }
            return COSMETIC_EARS_02_Internal;
        }
    }
    static IPersistentId COSMETIC_EARS_03_Internal;
    /// <summary>
    /// Index 10, matched on test 11, after the defaults and the first ear variant have been
    /// rejected.
    /// </summary>
    public static IPersistentId COSMETIC_EARS_03
    {
        get
        {
            if (COSMETIC_EARS_03_Internal == null)
            {
                COSMETIC_EARS_03_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_ears_03.tres");
            }
            return COSMETIC_EARS_03_Internal;
        }
    }
    static IPersistentId COSMETIC_EARS_04_Internal;
    /// <summary>
    /// Index 11, matched on test 12. Reading it leaves the neighbouring ear entries untouched,
    /// since each keeps its own field.
    /// </summary>
    public static IPersistentId COSMETIC_EARS_04
    {
        get
        {
            if (COSMETIC_EARS_04_Internal == null)
            {
                COSMETIC_EARS_04_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_ears_04.tres");
            }
            return COSMETIC_EARS_04_Internal;
        }
    }
    static IPersistentId COSMETIC_EARS_05_Internal;
    /// <summary>
    /// Index 12, matched on test 13.
    /// </summary>
    public static IPersistentId COSMETIC_EARS_05
    {
        get
        {
            if (COSMETIC_EARS_05_Internal == null)
            {
                COSMETIC_EARS_05_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_ears_05.tres");
            }
            return COSMETIC_EARS_05_Internal;
        }
    }
    static IPersistentId COSMETIC_EARS_06_Internal;
    /// <summary>
    /// Index 13, matched on test 14.
    /// </summary>
    public static IPersistentId COSMETIC_EARS_06
    {
        get
        {
            if (COSMETIC_EARS_06_Internal == null)
            {
                COSMETIC_EARS_06_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_ears_06.tres");
            }
            return COSMETIC_EARS_06_Internal;
        }
    }
    static IPersistentId COSMETIC_EARS_07_Internal;
    /// <summary>
    /// Index 14, matched on test 15. The cost of a lookup grows by one test for each entry declared
    /// before it.
    /// </summary>
    public static IPersistentId COSMETIC_EARS_07
    {
        get
        {
            if (COSMETIC_EARS_07_Internal == null)
            {
                COSMETIC_EARS_07_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_ears_07.tres");
            }
            return COSMETIC_EARS_07_Internal;
        }
    }
    static IPersistentId COSMETIC_EARS_08_Internal;
    /// <summary>
    /// Index 15, matched on test 16. Moving this declaration without also moving its array element
    /// and its lookup test would leave the three orders out of step.
    /// </summary>
    public static IPersistentId COSMETIC_EARS_08
    {
        get
        {
            if (COSMETIC_EARS_08_Internal == null)
            {
                COSMETIC_EARS_08_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_ears_08.tres");
            }
            return COSMETIC_EARS_08_Internal;
        }
    }
    static IPersistentId COSMETIC_EARS_09_Internal;
    /// <summary>
    /// Index 16, matched on test 17.
    /// </summary>
    public static IPersistentId COSMETIC_EARS_09
    {
        get
        {
            if (COSMETIC_EARS_09_Internal == null)
            {
                COSMETIC_EARS_09_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_ears_09.tres");
            }
            return COSMETIC_EARS_09_Internal;
        }
    }
    static IPersistentId COSMETIC_EARS_10_Internal;
    /// <summary>
    /// Index 17, matched on test 18. The declarations, the tests and the array all list ears 02 to
    /// 14 as one contiguous run.
    /// </summary>
    public static IPersistentId COSMETIC_EARS_10
    {
        get
        {
            if (COSMETIC_EARS_10_Internal == null)
            {
                COSMETIC_EARS_10_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_ears_10.tres");
            }
            return COSMETIC_EARS_10_Internal;
        }
    }
    static IPersistentId COSMETIC_EARS_11_Internal;
    /// <summary>
    /// Index 18, matched on test 19.
    /// </summary>
    public static IPersistentId COSMETIC_EARS_11
    {
        get
        {
            if (COSMETIC_EARS_11_Internal == null)
            {
                COSMETIC_EARS_11_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_ears_11.tres");
            }
            return COSMETIC_EARS_11_Internal;
        }
    }
    static IPersistentId COSMETIC_EARS_12_Internal;
    /// <summary>
    /// Index 19, matched on test 20.
    /// </summary>
    public static IPersistentId COSMETIC_EARS_12
    {
        get
        {
            if (COSMETIC_EARS_12_Internal == null)
            {
                COSMETIC_EARS_12_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_ears_12.tres");
            }
            return COSMETIC_EARS_12_Internal;
        }
    }
    static IPersistentId COSMETIC_EARS_13_Internal;
    /// <summary>
    /// Index 20, matched on test 21.
    /// </summary>
    public static IPersistentId COSMETIC_EARS_13
    {
        get
        {
            if (COSMETIC_EARS_13_Internal == null)
            {
                COSMETIC_EARS_13_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_ears_13.tres");
            }
            return COSMETIC_EARS_13_Internal;
        }
    }
    static IPersistentId COSMETIC_EARS_14_Internal;
    /// <summary>
    /// Index 21, matched on test 22, and the last ear variant. COSMETIC_EARS_15 is not a key, so
    /// that string falls through to default(T).
    /// </summary>
    public static IPersistentId COSMETIC_EARS_14
    {
        get
        {
            if (COSMETIC_EARS_14_Internal == null)
            {
                COSMETIC_EARS_14_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_ears_14.tres");
            }
            return COSMETIC_EARS_14_Internal;
        }
    }
    static IPersistentId COSMETIC_EYEBROWS_02_Internal;
    /// <summary>
    /// Index 22, matched on test 23, and the first eyebrow variant. Numbering starts at 02 here
    /// too, so COSMETIC_EYEBROWS_01 is not a key.
    /// </summary>
    public static IPersistentId COSMETIC_EYEBROWS_02
    {
        get
        {
            if (COSMETIC_EYEBROWS_02_Internal == null)
            {
                COSMETIC_EYEBROWS_02_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyebrows_02.tres");
            }
            return COSMETIC_EYEBROWS_02_Internal;
        }
    }
    static IPersistentId COSMETIC_EYEBROWS_03_Internal;
    /// <summary>
    /// Index 23, matched on test 24.
    /// </summary>
    public static IPersistentId COSMETIC_EYEBROWS_03
    {
        get
        {
            if (COSMETIC_EYEBROWS_03_Internal == null)
            {
                COSMETIC_EYEBROWS_03_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyebrows_03.tres");
            }
            return COSMETIC_EYEBROWS_03_Internal;
        }
    }
    static IPersistentId COSMETIC_EYEBROWS_04_Internal;
    /// <summary>
    /// Index 24, matched on test 25. The getter is the only writer of its backing field, so nothing
    /// else in the class can replace this resource.
    /// </summary>
    public static IPersistentId COSMETIC_EYEBROWS_04
    {
        get
        {
            if (COSMETIC_EYEBROWS_04_Internal == null)
            {
                COSMETIC_EYEBROWS_04_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyebrows_04.tres");
            }
            return COSMETIC_EYEBROWS_04_Internal;
        }
    }
    static IPersistentId COSMETIC_EYEBROWS_05_Internal;
    /// <summary>
    /// Index 25, matched on test 26.
    /// </summary>
    public static IPersistentId COSMETIC_EYEBROWS_05
    {
        get
        {
            if (COSMETIC_EYEBROWS_05_Internal == null)
            {
                COSMETIC_EYEBROWS_05_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyebrows_05.tres");
            }
            return COSMETIC_EYEBROWS_05_Internal;
        }
    }
    static IPersistentId COSMETIC_EYEBROWS_06_Internal;
    /// <summary>
    /// Index 26, matched on test 27. If none of these were loaded yet, the full array loads this
    /// entry after index 25 and before index 27.
    /// </summary>
    public static IPersistentId COSMETIC_EYEBROWS_06
    {
        get
        {
            if (COSMETIC_EYEBROWS_06_Internal == null)
            {
                COSMETIC_EYEBROWS_06_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyebrows_06.tres");
            }
            return COSMETIC_EYEBROWS_06_Internal;
        }
    }
    static IPersistentId COSMETIC_EYEBROWS_07_Internal;
    /// <summary>
    /// Index 27, matched on test 28.
    /// </summary>
    public static IPersistentId COSMETIC_EYEBROWS_07
    {
        get
        {
            if (COSMETIC_EYEBROWS_07_Internal == null)
            {
                COSMETIC_EYEBROWS_07_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyebrows_07.tres");
            }
            return COSMETIC_EYEBROWS_07_Internal;
        }
    }
    static IPersistentId COSMETIC_EYEBROWS_08_Internal;
    /// <summary>
    /// Index 28, matched on test 29. The tests are case-sensitive, so a lower-case spelling of this
    /// key misses and returns default(T).
    /// </summary>
    public static IPersistentId COSMETIC_EYEBROWS_08
    {
        get
        {
            if (COSMETIC_EYEBROWS_08_Internal == null)
            {
                COSMETIC_EYEBROWS_08_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyebrows_08.tres");
            }
            return COSMETIC_EYEBROWS_08_Internal;
        }
    }
    static IPersistentId COSMETIC_EYEBROWS_09_Internal;
    /// <summary>
    /// Index 29, matched on test 30.
    /// </summary>
    public static IPersistentId COSMETIC_EYEBROWS_09
    {
        get
        {
            if (COSMETIC_EYEBROWS_09_Internal == null)
            {
                COSMETIC_EYEBROWS_09_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyebrows_09.tres");
            }
            return COSMETIC_EYEBROWS_09_Internal;
        }
    }
    static IPersistentId COSMETIC_EYEBROWS_10_Internal;
    /// <summary>
    /// Index 30, matched on test 31.
    /// </summary>
    public static IPersistentId COSMETIC_EYEBROWS_10
    {
        get
        {
            if (COSMETIC_EYEBROWS_10_Internal == null)
            {
                COSMETIC_EYEBROWS_10_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyebrows_10.tres");
            }
            return COSMETIC_EYEBROWS_10_Internal;
        }
    }
    static IPersistentId COSMETIC_EYEBROWS_11_Internal;
    /// <summary>
    /// Index 31, matched on test 32.
    /// </summary>
    public static IPersistentId COSMETIC_EYEBROWS_11
    {
        get
        {
            if (COSMETIC_EYEBROWS_11_Internal == null)
            {
                COSMETIC_EYEBROWS_11_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyebrows_11.tres");
            }
            return COSMETIC_EYEBROWS_11_Internal;
        }
    }
    static IPersistentId COSMETIC_EYEBROWS_12_Internal;
    /// <summary>
    /// Index 32, matched on test 33.
    /// </summary>
    public static IPersistentId COSMETIC_EYEBROWS_12
    {
        get
        {
            if (COSMETIC_EYEBROWS_12_Internal == null)
            {
                COSMETIC_EYEBROWS_12_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyebrows_12.tres");
            }
            return COSMETIC_EYEBROWS_12_Internal;
        }
    }
    static IPersistentId COSMETIC_EYEBROWS_13_Internal;
    /// <summary>
    /// Index 33, matched on test 34.
    /// </summary>
    public static IPersistentId COSMETIC_EYEBROWS_13
    {
        get
        {
            if (COSMETIC_EYEBROWS_13_Internal == null)
            {
                COSMETIC_EYEBROWS_13_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyebrows_13.tres");
            }
            return COSMETIC_EYEBROWS_13_Internal;
        }
    }
    static IPersistentId COSMETIC_EYEBROWS_14_Internal;
    /// <summary>
    /// Index 34, matched on test 35, and the last eyebrow variant. The eyelid entries follow
    /// directly in all three lists.
    /// </summary>
    public static IPersistentId COSMETIC_EYEBROWS_14
    {
        get
        {
            if (COSMETIC_EYEBROWS_14_Internal == null)
            {
                COSMETIC_EYEBROWS_14_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyebrows_14.tres");
            }
            return COSMETIC_EYEBROWS_14_Internal;
        }
    }
    static IPersistentId COSMETIC_EYELIDS_02_Internal;
    /// <summary>
    /// Index 35, matched on test 36, and the first eyelid variant. The eyelid run goes up to 16,
    /// two numbers further than ears and eyebrows.
    /// </summary>
    public static IPersistentId COSMETIC_EYELIDS_02
    {
        get
        {
            if (COSMETIC_EYELIDS_02_Internal == null)
            {
                COSMETIC_EYELIDS_02_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyelids_02.tres");
            }
            return COSMETIC_EYELIDS_02_Internal;
        }
    }
    static IPersistentId COSMETIC_EYELIDS_03_Internal;
    /// <summary>
    /// Index 36, matched on test 37.
    /// </summary>
    public static IPersistentId COSMETIC_EYELIDS_03
    {
        get
        {
            if (COSMETIC_EYELIDS_03_Internal == null)
            {
                COSMETIC_EYELIDS_03_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyelids_03.tres");
            }
            return COSMETIC_EYELIDS_03_Internal;
        }
    }
    static IPersistentId COSMETIC_EYELIDS_04_Internal;
    /// <summary>
    /// Index 37, matched on test 38.
    /// </summary>
    public static IPersistentId COSMETIC_EYELIDS_04
    {
        get
        {
            if (COSMETIC_EYELIDS_04_Internal == null)
            {
                COSMETIC_EYELIDS_04_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyelids_04.tres");
            }
            return COSMETIC_EYELIDS_04_Internal;
        }
    }
    static IPersistentId COSMETIC_EYELIDS_05_Internal;
    /// <summary>
    /// Index 38, matched on test 39. GetPersistentId returns it cast to the caller's T.
    /// </summary>
    public static IPersistentId COSMETIC_EYELIDS_05
    {
        get
        {
            if (COSMETIC_EYELIDS_05_Internal == null)
            {
                COSMETIC_EYELIDS_05_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyelids_05.tres");
            }
            return COSMETIC_EYELIDS_05_Internal;
        }
    }
    static IPersistentId COSMETIC_EYELIDS_06_Internal;
    /// <summary>
    /// Index 39, matched on test 40.
    /// </summary>
    public static IPersistentId COSMETIC_EYELIDS_06
    {
        get
        {
            if (COSMETIC_EYELIDS_06_Internal == null)
            {
                COSMETIC_EYELIDS_06_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyelids_06.tres");
            }
            return COSMETIC_EYELIDS_06_Internal;
        }
    }
    static IPersistentId COSMETIC_EYELIDS_07_Internal;
    /// <summary>
    /// Index 40, matched on test 41.
    /// </summary>
    public static IPersistentId COSMETIC_EYELIDS_07
    {
        get
        {
            if (COSMETIC_EYELIDS_07_Internal == null)
            {
                COSMETIC_EYELIDS_07_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyelids_07.tres");
            }
            return COSMETIC_EYELIDS_07_Internal;
        }
    }
    static IPersistentId COSMETIC_EYELIDS_08_Internal;
    /// <summary>
    /// Index 41, matched on test 42.
    /// </summary>
    public static IPersistentId COSMETIC_EYELIDS_08
    {
        get
        {
            if (COSMETIC_EYELIDS_08_Internal == null)
            {
                COSMETIC_EYELIDS_08_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyelids_08.tres");
            }
            return COSMETIC_EYELIDS_08_Internal;
        }
    }
    static IPersistentId COSMETIC_EYELIDS_09_Internal;
    /// <summary>
    /// Index 42, matched on test 43. None of the 42 entries rejected before it get loaded by that
    /// lookup.
    /// </summary>
    public static IPersistentId COSMETIC_EYELIDS_09
    {
        get
        {
            if (COSMETIC_EYELIDS_09_Internal == null)
            {
                COSMETIC_EYELIDS_09_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyelids_09.tres");
            }
            return COSMETIC_EYELIDS_09_Internal;
        }
    }
    static IPersistentId COSMETIC_EYELIDS_10_Internal;
    /// <summary>
    /// Index 43, matched on test 44.
    /// </summary>
    public static IPersistentId COSMETIC_EYELIDS_10
    {
        get
        {
            if (COSMETIC_EYELIDS_10_Internal == null)
            {
                COSMETIC_EYELIDS_10_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyelids_10.tres");
            }
            return COSMETIC_EYELIDS_10_Internal;
        }
    }
    static IPersistentId COSMETIC_EYELIDS_11_Internal;
    /// <summary>
    /// Index 44, matched on test 45.
    /// </summary>
    public static IPersistentId COSMETIC_EYELIDS_11
    {
        get
        {
            if (COSMETIC_EYELIDS_11_Internal == null)
            {
                COSMETIC_EYELIDS_11_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyelids_11.tres");
            }
            return COSMETIC_EYELIDS_11_Internal;
        }
    }
    static IPersistentId COSMETIC_EYELIDS_12_Internal;
    /// <summary>
    /// Index 45, matched on test 46.
    /// </summary>
    public static IPersistentId COSMETIC_EYELIDS_12
    {
        get
        {
            if (COSMETIC_EYELIDS_12_Internal == null)
            {
                COSMETIC_EYELIDS_12_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyelids_12.tres");
            }
            return COSMETIC_EYELIDS_12_Internal;
        }
    }
    static IPersistentId COSMETIC_EYELIDS_13_Internal;
    /// <summary>
    /// Index 46, matched on test 47.
    /// </summary>
    public static IPersistentId COSMETIC_EYELIDS_13
    {
        get
        {
            if (COSMETIC_EYELIDS_13_Internal == null)
            {
                COSMETIC_EYELIDS_13_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyelids_13.tres");
            }
            return COSMETIC_EYELIDS_13_Internal;
        }
    }
    static IPersistentId COSMETIC_EYELIDS_14_Internal;
    /// <summary>
    /// Index 47, matched on test 48.
    /// </summary>
    public static IPersistentId COSMETIC_EYELIDS_14
    {
        get
        {
            if (COSMETIC_EYELIDS_14_Internal == null)
            {
                COSMETIC_EYELIDS_14_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyelids_14.tres");
            }
            return COSMETIC_EYELIDS_14_Internal;
        }
    }
    static IPersistentId COSMETIC_EYELIDS_15_Internal;
    /// <summary>
    /// Index 48, matched on test 49. Eyelid numbers 15 and 16 have no counterpart among the ear or
    /// eyebrow keys.
    /// </summary>
    public static IPersistentId COSMETIC_EYELIDS_15
    {
        get
        {
            if (COSMETIC_EYELIDS_15_Internal == null)
            {
                COSMETIC_EYELIDS_15_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyelids_15.tres");
            }
            return COSMETIC_EYELIDS_15_Internal;
        }
    }
    static IPersistentId COSMETIC_EYELIDS_16_Internal;
    /// <summary>
    /// Index 49, matched on test 50, and the last eyelid variant.
    /// </summary>
    public static IPersistentId COSMETIC_EYELIDS_16
    {
        get
        {
            if (COSMETIC_EYELIDS_16_Internal == null)
            {
                COSMETIC_EYELIDS_16_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyelids_16.tres");
            }
            return COSMETIC_EYELIDS_16_Internal;
        }
    }
    static IPersistentId COSMETIC_EYES_02_Internal;
    /// <summary>
    /// Index 50, matched on test 51, and the first eye variant. Running from 02 through 21, the eye
    /// entries are the longest numbered cosmetic run.
    /// </summary>
    public static IPersistentId COSMETIC_EYES_02
    {
        get
        {
            if (COSMETIC_EYES_02_Internal == null)
            {
                COSMETIC_EYES_02_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyes_02.tres");
            }
            return COSMETIC_EYES_02_Internal;
        }
    }
    static IPersistentId COSMETIC_EYES_03_Internal;
    /// <summary>
    /// Index 51, matched on test 52.
    /// </summary>
    public static IPersistentId COSMETIC_EYES_03
    {
        get
        {
            if (COSMETIC_EYES_03_Internal == null)
            {
                COSMETIC_EYES_03_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyes_03.tres");
            }
            return COSMETIC_EYES_03_Internal;
        }
    }
    static IPersistentId COSMETIC_EYES_04_Internal;
    /// <summary>
    /// Index 52, matched on test 53.
    /// </summary>
    public static IPersistentId COSMETIC_EYES_04
    {
        get
        {
            if (COSMETIC_EYES_04_Internal == null)
            {
                COSMETIC_EYES_04_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyes_04.tres");
            }
            return COSMETIC_EYES_04_Internal;
        }
    }
    static IPersistentId COSMETIC_EYES_05_Internal;
    /// <summary>
    /// Index 53, matched on test 54.
    /// </summary>
    public static IPersistentId COSMETIC_EYES_05
    {
        get
        {
            if (COSMETIC_EYES_05_Internal == null)
            {
                COSMETIC_EYES_05_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyes_05.tres");
            }
            return COSMETIC_EYES_05_Internal;
        }
    }
    static IPersistentId COSMETIC_EYES_06_Internal;
    /// <summary>
    /// Index 54, matched on test 55.
    /// </summary>
    public static IPersistentId COSMETIC_EYES_06
    {
        get
        {
            if (COSMETIC_EYES_06_Internal == null)
            {
                COSMETIC_EYES_06_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyes_06.tres");
            }
            return COSMETIC_EYES_06_Internal;
        }
    }
    static IPersistentId COSMETIC_EYES_07_Internal;
    /// <summary>
    /// Index 55, matched on test 56.
    /// </summary>
    public static IPersistentId COSMETIC_EYES_07
    {
        get
        {
            if (COSMETIC_EYES_07_Internal == null)
            {
                COSMETIC_EYES_07_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyes_07.tres");
            }
            return COSMETIC_EYES_07_Internal;
        }
    }
    static IPersistentId COSMETIC_EYES_08_Internal;
    /// <summary>
    /// Index 56, matched on test 57.
    /// </summary>
    public static IPersistentId COSMETIC_EYES_08
    {
        get
        {
            if (COSMETIC_EYES_08_Internal == null)
            {
                COSMETIC_EYES_08_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyes_08.tres");
            }
            return COSMETIC_EYES_08_Internal;
        }
    }
    static IPersistentId COSMETIC_EYES_09_Internal;
    /// <summary>
    /// Index 57, matched on test 58.
    /// </summary>
    public static IPersistentId COSMETIC_EYES_09
    {
        get
        {
            if (COSMETIC_EYES_09_Internal == null)
            {
                COSMETIC_EYES_09_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyes_09.tres");
            }
            return COSMETIC_EYES_09_Internal;
        }
    }
    static IPersistentId COSMETIC_EYES_10_Internal;
    /// <summary>
    /// Index 58, matched on test 59.
    /// </summary>
    public static IPersistentId COSMETIC_EYES_10
    {
        get
        {
            if (COSMETIC_EYES_10_Internal == null)
            {
                COSMETIC_EYES_10_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyes_10.tres");
            }
            return COSMETIC_EYES_10_Internal;
        }
    }
    static IPersistentId COSMETIC_EYES_11_Internal;
    /// <summary>
    /// Index 59, matched on test 60.
    /// </summary>
    public static IPersistentId COSMETIC_EYES_11
    {
        get
        {
            if (COSMETIC_EYES_11_Internal == null)
            {
                COSMETIC_EYES_11_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyes_11.tres");
            }
            return COSMETIC_EYES_11_Internal;
        }
    }
    static IPersistentId COSMETIC_EYES_12_Internal;
    /// <summary>
    /// Index 60, matched on test 61.
    /// </summary>
    public static IPersistentId COSMETIC_EYES_12
    {
        get
        {
            if (COSMETIC_EYES_12_Internal == null)
            {
                COSMETIC_EYES_12_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyes_12.tres");
            }
            return COSMETIC_EYES_12_Internal;
        }
    }
    static IPersistentId COSMETIC_EYES_13_Internal;
    /// <summary>
    /// Index 61, matched on test 62.
    /// </summary>
    public static IPersistentId COSMETIC_EYES_13
    {
        get
        {
            if (COSMETIC_EYES_13_Internal == null)
            {
                COSMETIC_EYES_13_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyes_13.tres");
            }
            return COSMETIC_EYES_13_Internal;
        }
    }
    static IPersistentId COSMETIC_EYES_14_Internal;
    /// <summary>
    /// Index 62, matched on test 63.
    /// </summary>
    public static IPersistentId COSMETIC_EYES_14
    {
        get
        {
            if (COSMETIC_EYES_14_Internal == null)
            {
                COSMETIC_EYES_14_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyes_14.tres");
            }
            return COSMETIC_EYES_14_Internal;
        }
    }
    static IPersistentId COSMETIC_EYES_15_Internal;
    /// <summary>
    /// Index 63, matched on test 64.
    /// </summary>
    public static IPersistentId COSMETIC_EYES_15
    {
        get
        {
            if (COSMETIC_EYES_15_Internal == null)
            {
                COSMETIC_EYES_15_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyes_15.tres");
            }
            return COSMETIC_EYES_15_Internal;
        }
    }
    static IPersistentId COSMETIC_EYES_16_Internal;
    /// <summary>
    /// Index 64, matched on test 65.
    /// </summary>
    public static IPersistentId COSMETIC_EYES_16
    {
        get
        {
            if (COSMETIC_EYES_16_Internal == null)
            {
                COSMETIC_EYES_16_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyes_16.tres");
            }
            return COSMETIC_EYES_16_Internal;
        }
    }
    static IPersistentId COSMETIC_EYES_17_Internal;
    /// <summary>
    /// Index 65, matched on test 66.
    /// </summary>
    public static IPersistentId COSMETIC_EYES_17
    {
        get
        {
            if (COSMETIC_EYES_17_Internal == null)
            {
                COSMETIC_EYES_17_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyes_17.tres");
            }
            return COSMETIC_EYES_17_Internal;
        }
    }
    static IPersistentId COSMETIC_EYES_18_Internal;
    /// <summary>
    /// Index 66, matched on test 67.
    /// </summary>
    public static IPersistentId COSMETIC_EYES_18
    {
        get
        {
            if (COSMETIC_EYES_18_Internal == null)
            {
                COSMETIC_EYES_18_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyes_18.tres");
            }
            return COSMETIC_EYES_18_Internal;
        }
    }
    static IPersistentId COSMETIC_EYES_19_Internal;
    /// <summary>
    /// Index 67, matched on test 68.
    /// </summary>
    public static IPersistentId COSMETIC_EYES_19
    {
        get
        {
            if (COSMETIC_EYES_19_Internal == null)
            {
                COSMETIC_EYES_19_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyes_19.tres");
            }
            return COSMETIC_EYES_19_Internal;
        }
    }
    static IPersistentId COSMETIC_EYES_20_Internal;
    /// <summary>
    /// Index 68, matched on test 69.
    /// </summary>
    public static IPersistentId COSMETIC_EYES_20
    {
        get
        {
            if (COSMETIC_EYES_20_Internal == null)
            {
                COSMETIC_EYES_20_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyes_20.tres");
            }
            return COSMETIC_EYES_20_Internal;
        }
    }
    static IPersistentId COSMETIC_EYES_21_Internal;
    /// <summary>
    /// Index 69, matched on test 70, and the last eye variant. The hat entries follow.
    /// </summary>
    public static IPersistentId COSMETIC_EYES_21
    {
        get
        {
            if (COSMETIC_EYES_21_Internal == null)
            {
                COSMETIC_EYES_21_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_eyes_21.tres");
            }
            return COSMETIC_EYES_21_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_02_Internal;
    /// <summary>
    /// Index 70, matched on test 71, and the first hat variant. The hat keys stay purely numeric
    /// only through 12; after that they mix numbers and words.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_02
    {
        get
        {
            if (COSMETIC_HAT_02_Internal == null)
            {
                COSMETIC_HAT_02_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_02.tres");
            }
            return COSMETIC_HAT_02_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_03_Internal;
    /// <summary>
    /// Index 71, matched on test 72.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_03
    {
        get
        {
            if (COSMETIC_HAT_03_Internal == null)
            {
                COSMETIC_HAT_03_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_03.tres");
            }
            return COSMETIC_HAT_03_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_04_Internal;
    /// <summary>
    /// Index 72, matched on test 73.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_04
    {
        get
        {
            if (COSMETIC_HAT_04_Internal == null)
            {
                COSMETIC_HAT_04_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_04.tres");
            }
            return COSMETIC_HAT_04_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_05_Internal;
    /// <summary>
    /// Index 73, matched on test 74.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_05
    {
        get
        {
            if (COSMETIC_HAT_05_Internal == null)
            {
                COSMETIC_HAT_05_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_05.tres");
            }
            return COSMETIC_HAT_05_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_06_Internal;
    /// <summary>
    /// Index 74, matched on test 75.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_06
    {
        get
        {
            if (COSMETIC_HAT_06_Internal == null)
            {
                COSMETIC_HAT_06_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_06.tres");
            }
            return COSMETIC_HAT_06_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_07_Internal;
    /// <summary>
    /// Index 75, matched on test 76.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_07
    {
        get
        {
            if (COSMETIC_HAT_07_Internal == null)
            {
                COSMETIC_HAT_07_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_07.tres");
            }
            return COSMETIC_HAT_07_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_08_Internal;
    /// <summary>
    /// Index 76, matched on test 77.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_08
    {
        get
        {
            if (COSMETIC_HAT_08_Internal == null)
            {
                COSMETIC_HAT_08_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_08.tres");
            }
            return COSMETIC_HAT_08_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_09_Internal;
    /// <summary>
    /// Index 77, matched on test 78.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_09
    {
        get
        {
            if (COSMETIC_HAT_09_Internal == null)
            {
                COSMETIC_HAT_09_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_09.tres");
            }
            return COSMETIC_HAT_09_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_10_Internal;
    /// <summary>
    /// Index 78, matched on test 79, and the last hat whose file name is just the number.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_10
    {
        get
        {
            if (COSMETIC_HAT_10_Internal == null)
            {
                COSMETIC_HAT_10_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_10.tres");
            }
            return COSMETIC_HAT_10_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_11_Internal;
    /// <summary>
    /// Index 79, matched on test 80.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_11
    {
        get
        {
            if (COSMETIC_HAT_11_Internal == null)
            {
                // The file name adds a word after 11 that the property and key leave out, so
                // searching the code for the file's full name will not find this key.
                COSMETIC_HAT_11_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_11_clown.tres");
            }
            return COSMETIC_HAT_11_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_12_Internal;
    /// <summary>
    /// Index 80, matched on test 81.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_12
    {
        get
        {
            if (COSMETIC_HAT_12_Internal == null)
            {
                // The file name again has a word suffix, while the key stays a bare number.
                COSMETIC_HAT_12_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_12_lumber.tres");
            }
            return COSMETIC_HAT_12_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_PIXEL_Internal;
    /// <summary>
    /// Index 81, matched on test 82. The key uses PIXEL where the numbering would put 13.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_PIXEL
    {
        get
        {
            if (COSMETIC_HAT_PIXEL_Internal == null)
            {
                // File number 13 backs the PIXEL key; no key in the class ends in HAT_13, so a
                // caller that builds that name from the number gets default(T).
                COSMETIC_HAT_PIXEL_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_13_pixel.tres");
            }
            return COSMETIC_HAT_PIXEL_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_14_Internal;
    /// <summary>
    /// Index 82, matched on test 83.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_14
    {
        get
        {
            if (COSMETIC_HAT_14_Internal == null)
            {
                // From 14 on, the number in the file name matches the key again, but the file
                // still ends in a word.
                COSMETIC_HAT_14_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_14_king.tres");
            }
            return COSMETIC_HAT_14_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_15_Internal;
    /// <summary>
    /// Index 83, matched on test 84.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_15
    {
        get
        {
            if (COSMETIC_HAT_15_Internal == null)
            {
                COSMETIC_HAT_15_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_15_skater.tres");
            }
            return COSMETIC_HAT_15_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_16_Internal;
    /// <summary>
    /// Index 84, matched on test 85.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_16
    {
        get
        {
            if (COSMETIC_HAT_16_Internal == null)
            {
                COSMETIC_HAT_16_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_16_magic.tres");
            }
            return COSMETIC_HAT_16_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_17_Internal;
    /// <summary>
    /// Index 85, matched on test 86.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_17
    {
        get
        {
            if (COSMETIC_HAT_17_Internal == null)
            {
                COSMETIC_HAT_17_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_17_pirate.tres");
            }
            return COSMETIC_HAT_17_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_18_Internal;
    /// <summary>
    /// Index 86, matched on test 87, and the last numbered hat key.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_18
    {
        get
        {
            if (COSMETIC_HAT_18_Internal == null)
            {
                COSMETIC_HAT_18_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_18_reaper.tres");
            }
            return COSMETIC_HAT_18_Internal;
        }
    }
    static IPersistentId COSMETIC_HAIR_01_Internal;
    /// <summary>
    /// Index 87, matched on test 88. Despite the HAIR name, it sits in the hat run of the
    /// declarations, the tests and the array.
    /// </summary>
    public static IPersistentId COSMETIC_HAIR_01
    {
        get
        {
            if (COSMETIC_HAIR_01_Internal == null)
            {
                // The HAIR entry loads the hat-series file numbered 19, so in the file names hair
                // continues the hat numbering.
                COSMETIC_HAIR_01_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_19_hair01.tres");
            }
            return COSMETIC_HAIR_01_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_DEMO_Internal;
    /// <summary>
    /// Index 88, matched on test 89. This hat has a word suffix and no number in either key or file
    /// name.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_DEMO
    {
        get
        {
            if (COSMETIC_HAT_DEMO_Internal == null)
            {
                COSMETIC_HAT_DEMO_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_demo.tres");
            }
            return COSMETIC_HAT_DEMO_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_SUPPORTER_Internal;
    /// <summary>
    /// Index 89, matched on test 90.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_SUPPORTER
    {
        get
        {
            if (COSMETIC_HAT_SUPPORTER_Internal == null)
            {
                COSMETIC_HAT_SUPPORTER_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_supporter.tres");
            }
            return COSMETIC_HAT_SUPPORTER_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_TRACKER_CAUGHT_Internal;
    /// <summary>
    /// Index 90, matched on test 91, and the first of three TRACKER hats, which sit together at
    /// indices 90 to 92.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_TRACKER_CAUGHT
    {
        get
        {
            if (COSMETIC_HAT_TRACKER_CAUGHT_Internal == null)
            {
                COSMETIC_HAT_TRACKER_CAUGHT_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_tracker_caught.tres");
            }
            return COSMETIC_HAT_TRACKER_CAUGHT_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_TRACKER_DEATHS_Internal;
    /// <summary>
    /// Index 91, matched on test 92.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_TRACKER_DEATHS
    {
        get
        {
            if (COSMETIC_HAT_TRACKER_DEATHS_Internal == null)
            {
                COSMETIC_HAT_TRACKER_DEATHS_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_tracker_deaths.tres");
            }
            return COSMETIC_HAT_TRACKER_DEATHS_Internal;
        }
    }
    static IPersistentId COSMETIC_HAT_TRACKER_WINS_Internal;
    /// <summary>
    /// Index 92, matched on test 93, and the last hat entry. The nose entries follow.
    /// </summary>
    public static IPersistentId COSMETIC_HAT_TRACKER_WINS
    {
        get
        {
            if (COSMETIC_HAT_TRACKER_WINS_Internal == null)
            {
                COSMETIC_HAT_TRACKER_WINS_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_hat_tracker_wins.tres");
            }
            return COSMETIC_HAT_TRACKER_WINS_Internal;
        }
    }
    static IPersistentId COSMETIC_NOSE_02_Internal;
    /// <summary>
    /// Index 93, matched on test 94, and the first nose variant. The nose keys run from 02 to 19.
    /// </summary>
    public static IPersistentId COSMETIC_NOSE_02
    {
        get
        {
            if (COSMETIC_NOSE_02_Internal == null)
            {
                COSMETIC_NOSE_02_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_nose_02.tres");
            }
            return COSMETIC_NOSE_02_Internal;
        }
    }
    static IPersistentId COSMETIC_NOSE_03_Internal;
    /// <summary>
    /// Index 94, matched on test 95.
    /// </summary>
    public static IPersistentId COSMETIC_NOSE_03
    {
        get
        {
            if (COSMETIC_NOSE_03_Internal == null)
            {
                COSMETIC_NOSE_03_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_nose_03.tres");
            }
            return COSMETIC_NOSE_03_Internal;
        }
    }
    static IPersistentId COSMETIC_NOSE_04_Internal;
    /// <summary>
    /// Index 95, matched on test 96.
    /// </summary>
    public static IPersistentId COSMETIC_NOSE_04
    {
        get
        {
            if (COSMETIC_NOSE_04_Internal == null)
            {
                COSMETIC_NOSE_04_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_nose_04.tres");
            }
            return COSMETIC_NOSE_04_Internal;
        }
    }
    static IPersistentId COSMETIC_NOSE_05_Internal;
    /// <summary>
    /// Index 96, matched on test 97.
    /// </summary>
    public static IPersistentId COSMETIC_NOSE_05
    {
        get
        {
            if (COSMETIC_NOSE_05_Internal == null)
            {
                COSMETIC_NOSE_05_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_nose_05.tres");
            }
            return COSMETIC_NOSE_05_Internal;
        }
    }
    static IPersistentId COSMETIC_NOSE_06_Internal;
    /// <summary>
    /// Index 97, matched on test 98.
    /// </summary>
    public static IPersistentId COSMETIC_NOSE_06
    {
        get
        {
            if (COSMETIC_NOSE_06_Internal == null)
            {
                COSMETIC_NOSE_06_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_nose_06.tres");
            }
            return COSMETIC_NOSE_06_Internal;
        }
    }
    static IPersistentId COSMETIC_NOSE_07_Internal;
    /// <summary>
    /// Index 98, matched on test 99.
    /// </summary>
    public static IPersistentId COSMETIC_NOSE_07
    {
        get
        {
            if (COSMETIC_NOSE_07_Internal == null)
            {
                COSMETIC_NOSE_07_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_nose_07.tres");
            }
            return COSMETIC_NOSE_07_Internal;
        }
    }
    static IPersistentId COSMETIC_NOSE_08_Internal;
    /// <summary>
    /// Index 99, matched on test 100.
    /// </summary>
    public static IPersistentId COSMETIC_NOSE_08
    {
        get
        {
            if (COSMETIC_NOSE_08_Internal == null)
            {
                COSMETIC_NOSE_08_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_nose_08.tres");
            }
            return COSMETIC_NOSE_08_Internal;
        }
    }
    static IPersistentId COSMETIC_NOSE_09_Internal;
    /// <summary>
    /// Index 100, matched on test 101.
    /// </summary>
    public static IPersistentId COSMETIC_NOSE_09
    {
        get
        {
            if (COSMETIC_NOSE_09_Internal == null)
            {
                COSMETIC_NOSE_09_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_nose_09.tres");
            }
            return COSMETIC_NOSE_09_Internal;
        }
    }
    static IPersistentId COSMETIC_NOSE_10_Internal;
    /// <summary>
    /// Index 101, matched on test 102.
    /// </summary>
    public static IPersistentId COSMETIC_NOSE_10
    {
        get
        {
            if (COSMETIC_NOSE_10_Internal == null)
            {
                COSMETIC_NOSE_10_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_nose_10.tres");
            }
            return COSMETIC_NOSE_10_Internal;
        }
    }
    static IPersistentId COSMETIC_NOSE_11_Internal;
    /// <summary>
    /// Index 102, matched on test 103.
    /// </summary>
    public static IPersistentId COSMETIC_NOSE_11
    {
        get
        {
            if (COSMETIC_NOSE_11_Internal == null)
            {
                COSMETIC_NOSE_11_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_nose_11.tres");
            }
            return COSMETIC_NOSE_11_Internal;
        }
    }
    static IPersistentId COSMETIC_NOSE_12_Internal;
    /// <summary>
    /// Index 103, matched on test 104.
    /// </summary>
    public static IPersistentId COSMETIC_NOSE_12
    {
        get
        {
            if (COSMETIC_NOSE_12_Internal == null)
            {
                COSMETIC_NOSE_12_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_nose_12.tres");
            }
            return COSMETIC_NOSE_12_Internal;
        }
    }
    static IPersistentId COSMETIC_NOSE_13_Internal;
    /// <summary>
    /// Index 104, matched on test 105.
    /// </summary>
    public static IPersistentId COSMETIC_NOSE_13
    {
        get
        {
            if (COSMETIC_NOSE_13_Internal == null)
            {
                COSMETIC_NOSE_13_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_nose_13.tres");
            }
            return COSMETIC_NOSE_13_Internal;
        }
    }
    static IPersistentId COSMETIC_NOSE_14_Internal;
    /// <summary>
    /// Index 105, matched on test 106.
    /// </summary>
    public static IPersistentId COSMETIC_NOSE_14
    {
        get
        {
            if (COSMETIC_NOSE_14_Internal == null)
            {
                COSMETIC_NOSE_14_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_nose_14.tres");
            }
            return COSMETIC_NOSE_14_Internal;
        }
    }
    static IPersistentId COSMETIC_NOSE_15_Internal;
    /// <summary>
    /// Index 106, matched on test 107.
    /// </summary>
    public static IPersistentId COSMETIC_NOSE_15
    {
        get
        {
            if (COSMETIC_NOSE_15_Internal == null)
            {
                COSMETIC_NOSE_15_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_nose_15.tres");
            }
            return COSMETIC_NOSE_15_Internal;
        }
    }
    static IPersistentId COSMETIC_NOSE_16_Internal;
    /// <summary>
    /// Index 107, matched on test 108.
    /// </summary>
    public static IPersistentId COSMETIC_NOSE_16
    {
        get
        {
            if (COSMETIC_NOSE_16_Internal == null)
            {
                COSMETIC_NOSE_16_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_nose_16.tres");
            }
            return COSMETIC_NOSE_16_Internal;
        }
    }
    static IPersistentId COSMETIC_NOSE_17_Internal;
    /// <summary>
    /// Index 108, matched on test 109.
    /// </summary>
    public static IPersistentId COSMETIC_NOSE_17
    {
        get
        {
            if (COSMETIC_NOSE_17_Internal == null)
            {
                COSMETIC_NOSE_17_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_nose_17.tres");
            }
            return COSMETIC_NOSE_17_Internal;
        }
    }
    static IPersistentId COSMETIC_NOSE_18_Internal;
    /// <summary>
    /// Index 109, matched on test 110.
    /// </summary>
    public static IPersistentId COSMETIC_NOSE_18
    {
        get
        {
            if (COSMETIC_NOSE_18_Internal == null)
            {
                COSMETIC_NOSE_18_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_nose_18.tres");
            }
            return COSMETIC_NOSE_18_Internal;
        }
    }
    static IPersistentId COSMETIC_NOSE_19_Internal;
    /// <summary>
    /// Index 110, matched on test 111, and the last nose variant.
    /// </summary>
    public static IPersistentId COSMETIC_NOSE_19
    {
        get
        {
            if (COSMETIC_NOSE_19_Internal == null)
            {
                COSMETIC_NOSE_19_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_nose_19.tres");
            }
            return COSMETIC_NOSE_19_Internal;
        }
    }
    static IPersistentId COSMETIC_PICKAXE_BALLOON_Internal;
    /// <summary>
    /// Index 111, matched on test 112. COSMETIC_PICKAXE_02 is not a key, although this entry's file
    /// is numbered 02.
    /// </summary>
    public static IPersistentId COSMETIC_PICKAXE_BALLOON
    {
        get
        {
            if (COSMETIC_PICKAXE_BALLOON_Internal == null)
            {
                // Pickaxe files are numbered from 02 while the keys use words. Finding the entry
                // for a given number therefore means going through the file name, not the key.
                COSMETIC_PICKAXE_BALLOON_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_pickaxe_02_balloon.tres");
            }
            return COSMETIC_PICKAXE_BALLOON_Internal;
        }
    }
    static IPersistentId COSMETIC_PICKAXE_AXE_Internal;
    /// <summary>
    /// Index 112, matched on test 113, with file number 03 behind a word key.
    /// </summary>
    public static IPersistentId COSMETIC_PICKAXE_AXE
    {
        get
        {
            if (COSMETIC_PICKAXE_AXE_Internal == null)
            {
                COSMETIC_PICKAXE_AXE_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_pickaxe_03_axe.tres");
            }
            return COSMETIC_PICKAXE_AXE_Internal;
        }
    }
    static IPersistentId COSMETIC_PICKAXE_PIXEL_Internal;
    /// <summary>
    /// Index 113, matched on test 114, with file number 04.
    /// </summary>
    public static IPersistentId COSMETIC_PICKAXE_PIXEL
    {
        get
        {
            if (COSMETIC_PICKAXE_PIXEL_Internal == null)
            {
                COSMETIC_PICKAXE_PIXEL_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_pickaxe_04_pixel.tres");
            }
            return COSMETIC_PICKAXE_PIXEL_Internal;
        }
    }
    static IPersistentId COSMETIC_PICKAXE_KING_Internal;
    /// <summary>
    /// Index 114, matched on test 115, with file number 05.
    /// </summary>
    public static IPersistentId COSMETIC_PICKAXE_KING
    {
        get
        {
            if (COSMETIC_PICKAXE_KING_Internal == null)
            {
                COSMETIC_PICKAXE_KING_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_pickaxe_05_king.tres");
            }
            return COSMETIC_PICKAXE_KING_Internal;
        }
    }
    static IPersistentId COSMETIC_PICKAXE_SQUEAKYHAMMER_Internal;
    /// <summary>
    /// Index 115, matched on test 116, with file number 06.
    /// </summary>
    public static IPersistentId COSMETIC_PICKAXE_SQUEAKYHAMMER
    {
        get
        {
            if (COSMETIC_PICKAXE_SQUEAKYHAMMER_Internal == null)
            {
                COSMETIC_PICKAXE_SQUEAKYHAMMER_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_pickaxe_06_squeakyhammer.tres");
            }
            return COSMETIC_PICKAXE_SQUEAKYHAMMER_Internal;
        }
    }
    static IPersistentId COSMETIC_PICKAXE_MAGICAL_Internal;
    /// <summary>
    /// Index 116, matched on test 117, with file number 07.
    /// </summary>
    public static IPersistentId COSMETIC_PICKAXE_MAGICAL
    {
        get
        {
            if (COSMETIC_PICKAXE_MAGICAL_Internal == null)
            {
                COSMETIC_PICKAXE_MAGICAL_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_pickaxe_07_magical.tres");
            }
            return COSMETIC_PICKAXE_MAGICAL_Internal;
        }
    }
    static IPersistentId COSMETIC_PICKAXE_ANKER_Internal;
    /// <summary>
    /// Index 117, matched on test 118, with file number 08.
    /// </summary>
    public static IPersistentId COSMETIC_PICKAXE_ANKER
    {
        get
        {
            if (COSMETIC_PICKAXE_ANKER_Internal == null)
            {
                COSMETIC_PICKAXE_ANKER_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_pickaxe_08_anker.tres");
            }
            return COSMETIC_PICKAXE_ANKER_Internal;
        }
    }
    static IPersistentId COSMETIC_PICKAXE_SCYTHE_Internal;
    /// <summary>
    /// Index 118, matched on test 119, with file number 09.
    /// </summary>
    public static IPersistentId COSMETIC_PICKAXE_SCYTHE
    {
        get
        {
            if (COSMETIC_PICKAXE_SCYTHE_Internal == null)
            {
                COSMETIC_PICKAXE_SCYTHE_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_pickaxe_09_scythe.tres");
            }
            return COSMETIC_PICKAXE_SCYTHE_Internal;
        }
    }
    static IPersistentId COSMETIC_PICKAXE_10_Internal;
    /// <summary>
    /// Index 119, matched on test 120. This is the one non-default pickaxe whose key and file carry
    /// the same number.
    /// </summary>
    public static IPersistentId COSMETIC_PICKAXE_10
    {
        get
        {
            if (COSMETIC_PICKAXE_10_Internal == null)
            {
                COSMETIC_PICKAXE_10_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_pickaxe_10.tres");
            }
            return COSMETIC_PICKAXE_10_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_02_Internal;
    /// <summary>
    /// Index 120, matched on test 121, and the first shirt variant. The key number and the file
    /// number agree from here on.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_02
    {
        get
        {
            if (COSMETIC_SHIRT_02_Internal == null)
            {
                COSMETIC_SHIRT_02_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_02.tres");
            }
            return COSMETIC_SHIRT_02_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_03_Internal;
    /// <summary>
    /// Index 121, matched on test 122.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_03
    {
        get
        {
            if (COSMETIC_SHIRT_03_Internal == null)
            {
                COSMETIC_SHIRT_03_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_03.tres");
            }
            return COSMETIC_SHIRT_03_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_04_Internal;
    /// <summary>
    /// Index 122, matched on test 123.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_04
    {
        get
        {
            if (COSMETIC_SHIRT_04_Internal == null)
            {
                COSMETIC_SHIRT_04_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_04.tres");
            }
            return COSMETIC_SHIRT_04_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_05_Internal;
    /// <summary>
    /// Index 123, matched on test 124.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_05
    {
        get
        {
            if (COSMETIC_SHIRT_05_Internal == null)
            {
                COSMETIC_SHIRT_05_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_05.tres");
            }
            return COSMETIC_SHIRT_05_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_06_Internal;
    /// <summary>
    /// Index 124, matched on test 125.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_06
    {
        get
        {
            if (COSMETIC_SHIRT_06_Internal == null)
            {
                COSMETIC_SHIRT_06_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_06.tres");
            }
            return COSMETIC_SHIRT_06_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_07_Internal;
    /// <summary>
    /// Index 125, matched on test 126.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_07
    {
        get
        {
            if (COSMETIC_SHIRT_07_Internal == null)
            {
                COSMETIC_SHIRT_07_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_07.tres");
            }
            return COSMETIC_SHIRT_07_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_08_Internal;
    /// <summary>
    /// Index 126, matched on test 127.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_08
    {
        get
        {
            if (COSMETIC_SHIRT_08_Internal == null)
            {
                COSMETIC_SHIRT_08_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_08.tres");
            }
            return COSMETIC_SHIRT_08_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_09_Internal;
    /// <summary>
    /// Index 127, matched on test 128.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_09
    {
        get
        {
            if (COSMETIC_SHIRT_09_Internal == null)
            {
                COSMETIC_SHIRT_09_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_09.tres");
            }
            return COSMETIC_SHIRT_09_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_10_Internal;
    /// <summary>
    /// Index 128, matched on test 129.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_10
    {
        get
        {
            if (COSMETIC_SHIRT_10_Internal == null)
            {
                COSMETIC_SHIRT_10_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_10.tres");
            }
            return COSMETIC_SHIRT_10_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_11_Internal;
    /// <summary>
    /// Index 129, matched on test 130.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_11
    {
        get
        {
            if (COSMETIC_SHIRT_11_Internal == null)
            {
                COSMETIC_SHIRT_11_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_11.tres");
            }
            return COSMETIC_SHIRT_11_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_12_Internal;
    /// <summary>
    /// Index 130, matched on test 131.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_12
    {
        get
        {
            if (COSMETIC_SHIRT_12_Internal == null)
            {
                COSMETIC_SHIRT_12_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_12.tres");
            }
            return COSMETIC_SHIRT_12_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_13_Internal;
    /// <summary>
    /// Index 131, matched on test 132.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_13
    {
        get
        {
            if (COSMETIC_SHIRT_13_Internal == null)
            {
                COSMETIC_SHIRT_13_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_13.tres");
            }
            return COSMETIC_SHIRT_13_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_14_Internal;
    /// <summary>
    /// Index 132, matched on test 133.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_14
    {
        get
        {
            if (COSMETIC_SHIRT_14_Internal == null)
            {
                COSMETIC_SHIRT_14_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_14.tres");
            }
            return COSMETIC_SHIRT_14_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_15_Internal;
    /// <summary>
    /// Index 133, matched on test 134.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_15
    {
        get
        {
            if (COSMETIC_SHIRT_15_Internal == null)
            {
                // From 15 on, the shirt files gain word suffixes that the numeric keys lack, as
                // the hat files do from 11.
                COSMETIC_SHIRT_15_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_15_clown.tres");
            }
            return COSMETIC_SHIRT_15_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_16_Internal;
    /// <summary>
    /// Index 134, matched on test 135.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_16
    {
        get
        {
            if (COSMETIC_SHIRT_16_Internal == null)
            {
                COSMETIC_SHIRT_16_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_16_lumber.tres");
            }
            return COSMETIC_SHIRT_16_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_PIXEL_Internal;
    /// <summary>
    /// Index 135, matched on test 136. The PIXEL key takes the place of 17, so COSMETIC_SHIRT_17 is
    /// not a key.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_PIXEL
    {
        get
        {
            if (COSMETIC_SHIRT_PIXEL_Internal == null)
            {
                // File number 17 backs the PIXEL shirt key.
                COSMETIC_SHIRT_PIXEL_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_17_pixel.tres");
            }
            return COSMETIC_SHIRT_PIXEL_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_18_Internal;
    /// <summary>
    /// Index 136, matched on test 137.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_18
    {
        get
        {
            if (COSMETIC_SHIRT_18_Internal == null)
            {
                COSMETIC_SHIRT_18_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_18_king.tres");
            }
            return COSMETIC_SHIRT_18_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_19_Internal;
    /// <summary>
    /// Index 137, matched on test 138.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_19
    {
        get
        {
            if (COSMETIC_SHIRT_19_Internal == null)
            {
                COSMETIC_SHIRT_19_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_19_flames.tres");
            }
            return COSMETIC_SHIRT_19_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_20_Internal;
    /// <summary>
    /// Index 138, matched on test 139.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_20
    {
        get
        {
            if (COSMETIC_SHIRT_20_Internal == null)
            {
                COSMETIC_SHIRT_20_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_20_magic.tres");
            }
            return COSMETIC_SHIRT_20_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_21_Internal;
    /// <summary>
    /// Index 139, matched on test 140.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_21
    {
        get
        {
            if (COSMETIC_SHIRT_21_Internal == null)
            {
                COSMETIC_SHIRT_21_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_21_pirate.tres");
            }
            return COSMETIC_SHIRT_21_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_22_Internal;
    /// <summary>
    /// Index 140, matched on test 141.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_22
    {
        get
        {
            if (COSMETIC_SHIRT_22_Internal == null)
            {
                COSMETIC_SHIRT_22_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_22_reaper.tres");
            }
            return COSMETIC_SHIRT_22_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_23_Internal;
    /// <summary>
    /// Index 141, matched on test 142. From 23 on, the shirt files are bare numbers again.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_23
    {
        get
        {
            if (COSMETIC_SHIRT_23_Internal == null)
            {
                COSMETIC_SHIRT_23_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_23.tres");
            }
            return COSMETIC_SHIRT_23_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_24_Internal;
    /// <summary>
    /// Index 142, matched on test 143.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_24
    {
        get
        {
            if (COSMETIC_SHIRT_24_Internal == null)
            {
                COSMETIC_SHIRT_24_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_24.tres");
            }
            return COSMETIC_SHIRT_24_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_25_Internal;
    /// <summary>
    /// Index 143, matched on test 144, and the last numbered shirt key.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_25
    {
        get
        {
            if (COSMETIC_SHIRT_25_Internal == null)
            {
                COSMETIC_SHIRT_25_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_25.tres");
            }
            return COSMETIC_SHIRT_25_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_CREATOR_BADGER_Internal;
    /// <summary>
    /// Index 144, matched on test 145, and the first of four CREATOR shirts at indices 144 to 147.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_CREATOR_BADGER
    {
        get
        {
            if (COSMETIC_SHIRT_CREATOR_BADGER_Internal == null)
            {
                COSMETIC_SHIRT_CREATOR_BADGER_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_creator_badger.tres");
            }
            return COSMETIC_SHIRT_CREATOR_BADGER_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_CREATOR_BE_KINDER_Internal;
    /// <summary>
    /// Index 145, matched on test 146.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_CREATOR_BE_KINDER
    {
        get
        {
            if (COSMETIC_SHIRT_CREATOR_BE_KINDER_Internal == null)
            {
                COSMETIC_SHIRT_CREATOR_BE_KINDER_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_creator_be_kinder.tres");
            }
            return COSMETIC_SHIRT_CREATOR_BE_KINDER_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_CREATOR_ALARIC_Internal;
    /// <summary>
    /// Index 146, matched on test 147.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_CREATOR_ALARIC
    {
        get
        {
            if (COSMETIC_SHIRT_CREATOR_ALARIC_Internal == null)
            {
                // The suffix in this file name differs from the property's suffix, so the file
                // cannot be found by searching for the key.
                COSMETIC_SHIRT_CREATOR_ALARIC_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_creator_moogle.tres");
            }
            return COSMETIC_SHIRT_CREATOR_ALARIC_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_CREATOR_OURDA_Internal;
    /// <summary>
    /// Index 147, matched on test 148, and the last CREATOR shirt.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_CREATOR_OURDA
    {
        get
        {
            if (COSMETIC_SHIRT_CREATOR_OURDA_Internal == null)
            {
                COSMETIC_SHIRT_CREATOR_OURDA_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_creator_ourda.tres");
            }
            return COSMETIC_SHIRT_CREATOR_OURDA_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_DEMO_Internal;
    /// <summary>
    /// Index 148, matched on test 149.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_DEMO
    {
        get
        {
            if (COSMETIC_SHIRT_DEMO_Internal == null)
            {
                COSMETIC_SHIRT_DEMO_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_demo.tres");
            }
            return COSMETIC_SHIRT_DEMO_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_SUPPORTER_Internal;
    /// <summary>
    /// Index 149, matched on test 150.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_SUPPORTER
    {
        get
        {
            if (COSMETIC_SHIRT_SUPPORTER_Internal == null)
            {
                COSMETIC_SHIRT_SUPPORTER_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_supporter.tres");
            }
            return COSMETIC_SHIRT_SUPPORTER_Internal;
        }
    }
    static IPersistentId COSMETIC_SHIRT_SUPPORTER_FINE_Internal;
    /// <summary>
    /// Index 150, matched on test 151, and the last shirt entry.
    /// </summary>
    public static IPersistentId COSMETIC_SHIRT_SUPPORTER_FINE
    {
        get
        {
            if (COSMETIC_SHIRT_SUPPORTER_FINE_Internal == null)
            {
                COSMETIC_SHIRT_SUPPORTER_FINE_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_shirt_supporter_fine.tres");
            }
            return COSMETIC_SHIRT_SUPPORTER_FINE_Internal;
        }
    }
    static IPersistentId COSMETIC_TEETH_02_Internal;
    /// <summary>
    /// Index 151, matched on test 152, and the first teeth variant. The teeth keys run from 02 to
    /// 15.
    /// </summary>
    public static IPersistentId COSMETIC_TEETH_02
    {
        get
        {
            if (COSMETIC_TEETH_02_Internal == null)
            {
                COSMETIC_TEETH_02_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_teeth_02.tres");
            }
            return COSMETIC_TEETH_02_Internal;
        }
    }
    static IPersistentId COSMETIC_TEETH_03_Internal;
    /// <summary>
    /// Index 152, matched on test 153.
    /// </summary>
    public static IPersistentId COSMETIC_TEETH_03
    {
        get
        {
            if (COSMETIC_TEETH_03_Internal == null)
            {
                COSMETIC_TEETH_03_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_teeth_03.tres");
            }
            return COSMETIC_TEETH_03_Internal;
        }
    }
    static IPersistentId COSMETIC_TEETH_04_Internal;
    /// <summary>
    /// Index 153, matched on test 154.
    /// </summary>
    public static IPersistentId COSMETIC_TEETH_04
    {
        get
        {
            if (COSMETIC_TEETH_04_Internal == null)
            {
                COSMETIC_TEETH_04_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_teeth_04.tres");
            }
            return COSMETIC_TEETH_04_Internal;
        }
    }
    static IPersistentId COSMETIC_TEETH_05_Internal;
    /// <summary>
    /// Index 154, matched on test 155.
    /// </summary>
    public static IPersistentId COSMETIC_TEETH_05
    {
        get
        {
            if (COSMETIC_TEETH_05_Internal == null)
            {
                COSMETIC_TEETH_05_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_teeth_05.tres");
            }
            return COSMETIC_TEETH_05_Internal;
        }
    }
    static IPersistentId COSMETIC_TEETH_06_Internal;
    /// <summary>
    /// Index 155, matched on test 156.
    /// </summary>
    public static IPersistentId COSMETIC_TEETH_06
    {
        get
        {
            if (COSMETIC_TEETH_06_Internal == null)
            {
                COSMETIC_TEETH_06_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_teeth_06.tres");
            }
            return COSMETIC_TEETH_06_Internal;
        }
    }
    static IPersistentId COSMETIC_TEETH_07_Internal;
    /// <summary>
    /// Index 156, matched on test 157.
    /// </summary>
    public static IPersistentId COSMETIC_TEETH_07
    {
        get
        {
            if (COSMETIC_TEETH_07_Internal == null)
            {
                COSMETIC_TEETH_07_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_teeth_07.tres");
            }
            return COSMETIC_TEETH_07_Internal;
        }
    }
    static IPersistentId COSMETIC_TEETH_08_Internal;
    /// <summary>
    /// Index 157, matched on test 158.
    /// </summary>
    public static IPersistentId COSMETIC_TEETH_08
    {
        get
        {
            if (COSMETIC_TEETH_08_Internal == null)
            {
                COSMETIC_TEETH_08_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_teeth_08.tres");
            }
            return COSMETIC_TEETH_08_Internal;
        }
    }
    static IPersistentId COSMETIC_TEETH_09_Internal;
    /// <summary>
    /// Index 158, matched on test 159.
    /// </summary>
    public static IPersistentId COSMETIC_TEETH_09
    {
        get
        {
            if (COSMETIC_TEETH_09_Internal == null)
            {
                COSMETIC_TEETH_09_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_teeth_09.tres");
            }
            return COSMETIC_TEETH_09_Internal;
        }
    }
    static IPersistentId COSMETIC_TEETH_10_Internal;
    /// <summary>
    /// Index 159, matched on test 160.
    /// </summary>
    public static IPersistentId COSMETIC_TEETH_10
    {
        get
        {
            if (COSMETIC_TEETH_10_Internal == null)
            {
                COSMETIC_TEETH_10_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_teeth_10.tres");
            }
            return COSMETIC_TEETH_10_Internal;
        }
    }
    static IPersistentId COSMETIC_TEETH_11_Internal;
    /// <summary>
    /// Index 160, matched on test 161.
    /// </summary>
    public static IPersistentId COSMETIC_TEETH_11
    {
        get
        {
            if (COSMETIC_TEETH_11_Internal == null)
            {
                COSMETIC_TEETH_11_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_teeth_11.tres");
            }
            return COSMETIC_TEETH_11_Internal;
        }
    }
    static IPersistentId COSMETIC_TEETH_12_Internal;
    /// <summary>
    /// Index 161, matched on test 162.
    /// </summary>
    public static IPersistentId COSMETIC_TEETH_12
    {
        get
        {
            if (COSMETIC_TEETH_12_Internal == null)
            {
                COSMETIC_TEETH_12_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_teeth_12.tres");
            }
            return COSMETIC_TEETH_12_Internal;
        }
    }
    static IPersistentId COSMETIC_TEETH_13_Internal;
    /// <summary>
    /// Index 162, matched on test 163.
    /// </summary>
    public static IPersistentId COSMETIC_TEETH_13
    {
        get
        {
            if (COSMETIC_TEETH_13_Internal == null)
            {
                COSMETIC_TEETH_13_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_teeth_13.tres");
            }
            return COSMETIC_TEETH_13_Internal;
        }
    }
    static IPersistentId COSMETIC_TEETH_14_Internal;
    /// <summary>
    /// Index 163, matched on test 164.
    /// </summary>
    public static IPersistentId COSMETIC_TEETH_14
    {
        get
        {
            if (COSMETIC_TEETH_14_Internal == null)
            {
                COSMETIC_TEETH_14_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_teeth_14.tres");
            }
            return COSMETIC_TEETH_14_Internal;
        }
    }
    static IPersistentId COSMETIC_TEETH_15_Internal;
    /// <summary>
    /// Index 164, matched on test 165, and the last cosmetic entry. Everything after it loads from
    /// the stats folder.
    /// </summary>
    public static IPersistentId COSMETIC_TEETH_15
    {
        get
        {
            if (COSMETIC_TEETH_15_Internal == null)
            {
                COSMETIC_TEETH_15_Internal = GD.Load<IPersistentId>("res://data/cosmetics/cosmetic_teeth_15.tres");
            }
            return COSMETIC_TEETH_15_Internal;
        }
    }
    static IPersistentId ID_STATS_BALL_FOR_DOG_Internal;
    /// <summary>
    /// Index 165, matched on test 166, and the first stats entry. These properties and keys begin
    /// with ID_STATS_, but caching works exactly as for the cosmetics.
    /// </summary>
    public static IPersistentId ID_STATS_BALL_FOR_DOG
    {
        get
        {
            if (ID_STATS_BALL_FOR_DOG_Internal == null)
            {
                ID_STATS_BALL_FOR_DOG_Internal = GD.Load<IPersistentId>("res://data/stats/stats_ball_for_dog.tres");
            }
            return ID_STATS_BALL_FOR_DOG_Internal;
        }
    }
    static IPersistentId ID_STATS_BAT_HIT_Internal;
    /// <summary>
    /// Index 166, matched on test 167.
    /// </summary>
    public static IPersistentId ID_STATS_BAT_HIT
    {
        get
        {
            if (ID_STATS_BAT_HIT_Internal == null)
            {
                ID_STATS_BAT_HIT_Internal = GD.Load<IPersistentId>("res://data/stats/stats_bat_hit.tres");
            }
            return ID_STATS_BAT_HIT_Internal;
        }
    }
    static IPersistentId ID_STATS_CATCH_PLAYER_Internal;
    /// <summary>
    /// Index 167, matched on test 168.
    /// </summary>
    public static IPersistentId ID_STATS_CATCH_PLAYER
    {
        get
        {
            if (ID_STATS_CATCH_PLAYER_Internal == null)
            {
                ID_STATS_CATCH_PLAYER_Internal = GD.Load<IPersistentId>("res://data/stats/stats_catch_player.tres");
            }
            return ID_STATS_CATCH_PLAYER_Internal;
        }
    }
    static IPersistentId ID_STATS_CHALLENGE_WIN_Internal;
    /// <summary>
    /// Index 168, matched on test 169.
    /// </summary>
    public static IPersistentId ID_STATS_CHALLENGE_WIN
    {
        get
        {
            if (ID_STATS_CHALLENGE_WIN_Internal == null)
            {
                ID_STATS_CHALLENGE_WIN_Internal = GD.Load<IPersistentId>("res://data/stats/stats_challenge_win.tres");
            }
            return ID_STATS_CHALLENGE_WIN_Internal;
        }
    }
    static IPersistentId ID_STATS_CHEESE_STRINGS_Internal;
    /// <summary>
    /// Index 169, matched on test 170.
    /// </summary>
    public static IPersistentId ID_STATS_CHEESE_STRINGS
    {
        get
        {
            if (ID_STATS_CHEESE_STRINGS_Internal == null)
            {
                ID_STATS_CHEESE_STRINGS_Internal = GD.Load<IPersistentId>("res://data/stats/stats_cheese_strings.tres");
            }
            return ID_STATS_CHEESE_STRINGS_Internal;
        }
    }
    static IPersistentId ID_STATS_COLLECT_GOLD_Internal;
    /// <summary>
    /// Index 170, matched on test 171.
    /// </summary>
    public static IPersistentId ID_STATS_COLLECT_GOLD
    {
        get
        {
            if (ID_STATS_COLLECT_GOLD_Internal == null)
            {
                ID_STATS_COLLECT_GOLD_Internal = GD.Load<IPersistentId>("res://data/stats/stats_collect_gold.tres");
            }
            return ID_STATS_COLLECT_GOLD_Internal;
        }
    }
    static IPersistentId ID_STATS_DAMAGE_Internal;
    /// <summary>
    /// Index 171, matched on test 172.
    /// </summary>
    public static IPersistentId ID_STATS_DAMAGE
    {
        get
        {
            if (ID_STATS_DAMAGE_Internal == null)
            {
                ID_STATS_DAMAGE_Internal = GD.Load<IPersistentId>("res://data/stats/stats_damage.tres");
            }
            return ID_STATS_DAMAGE_Internal;
        }
    }
    static IPersistentId ID_STATS_DEATHS_Internal;
    /// <summary>
    /// Index 172, matched on test 173. This is a separate entry and file from ID_STATS_TOTAL_DEATHS
    /// further down.
    /// </summary>
    public static IPersistentId ID_STATS_DEATHS
    {
        get
        {
            if (ID_STATS_DEATHS_Internal == null)
            {
                ID_STATS_DEATHS_Internal = GD.Load<IPersistentId>("res://data/stats/stats_deaths.tres");
            }
            return ID_STATS_DEATHS_Internal;
        }
    }
    static IPersistentId ID_STATS_DEMO_WIN_FAST_Internal;
    /// <summary>
    /// Index 173, matched on test 174.
    /// </summary>
    public static IPersistentId ID_STATS_DEMO_WIN_FAST
    {
        get
        {
            if (ID_STATS_DEMO_WIN_FAST_Internal == null)
            {
                ID_STATS_DEMO_WIN_FAST_Internal = GD.Load<IPersistentId>("res://data/stats/stats_demo_win_fast.tres");
            }
            return ID_STATS_DEMO_WIN_FAST_Internal;
        }
    }
    static IPersistentId ID_STATS_DEMO_WIN_NO_EATING_Internal;
    /// <summary>
    /// Index 174, matched on test 175.
    /// </summary>
    public static IPersistentId ID_STATS_DEMO_WIN_NO_EATING
    {
        get
        {
            if (ID_STATS_DEMO_WIN_NO_EATING_Internal == null)
            {
                ID_STATS_DEMO_WIN_NO_EATING_Internal = GD.Load<IPersistentId>("res://data/stats/stats_demo_win_no_eating.tres");
            }
            return ID_STATS_DEMO_WIN_NO_EATING_Internal;
        }
    }
    static IPersistentId ID_STATS_DESCEND_1_Internal;
    /// <summary>
    /// Index 175, matched on test 176. In the DESCEND file names the digit keeps its underscore,
    /// unlike the FINISH_BIOME files.
    /// </summary>
    public static IPersistentId ID_STATS_DESCEND_1
    {
        get
        {
            if (ID_STATS_DESCEND_1_Internal == null)
            {
                ID_STATS_DESCEND_1_Internal = GD.Load<IPersistentId>("res://data/stats/stats_descend_1.tres");
            }
            return ID_STATS_DESCEND_1_Internal;
        }
    }
    static IPersistentId ID_STATS_DESCEND_2_Internal;
    /// <summary>
    /// Index 176, matched on test 177.
    /// </summary>
    public static IPersistentId ID_STATS_DESCEND_2
    {
        get
        {
            if (ID_STATS_DESCEND_2_Internal == null)
            {
                ID_STATS_DESCEND_2_Internal = GD.Load<IPersistentId>("res://data/stats/stats_descend_2.tres");
            }
            return ID_STATS_DESCEND_2_Internal;
        }
    }
    static IPersistentId ID_STATS_DESCEND_3_Internal;
    /// <summary>
    /// Index 177, matched on test 178.
    /// </summary>
    public static IPersistentId ID_STATS_DESCEND_3
    {
        get
        {
            if (ID_STATS_DESCEND_3_Internal == null)
            {
                ID_STATS_DESCEND_3_Internal = GD.Load<IPersistentId>("res://data/stats/stats_descend_3.tres");
            }
            return ID_STATS_DESCEND_3_Internal;
        }
    }
    static IPersistentId ID_STATS_DIE_BY_EXPLOSION_Internal;
    /// <summary>
    /// Index 178, matched on test 179.
    /// </summary>
    public static IPersistentId ID_STATS_DIE_BY_EXPLOSION
    {
        get
        {
            if (ID_STATS_DIE_BY_EXPLOSION_Internal == null)
            {
                ID_STATS_DIE_BY_EXPLOSION_Internal = GD.Load<IPersistentId>("res://data/stats/stats_die_by_explosion.tres");
            }
            return ID_STATS_DIE_BY_EXPLOSION_Internal;
        }
    }
    static IPersistentId ID_STATS_DURATION_Internal;
    /// <summary>
    /// Index 179, matched on test 180.
    /// </summary>
    public static IPersistentId ID_STATS_DURATION
    {
        get
        {
            if (ID_STATS_DURATION_Internal == null)
            {
                ID_STATS_DURATION_Internal = GD.Load<IPersistentId>("res://data/stats/stats_duration.tres");
            }
            return ID_STATS_DURATION_Internal;
        }
    }
    static IPersistentId ID_STATS_EAT_FREEZE_POP_Internal;
    /// <summary>
    /// Index 180, matched on test 181.
    /// </summary>
    public static IPersistentId ID_STATS_EAT_FREEZE_POP
    {
        get
        {
            if (ID_STATS_EAT_FREEZE_POP_Internal == null)
            {
                ID_STATS_EAT_FREEZE_POP_Internal = GD.Load<IPersistentId>("res://data/stats/stats_eat_freeze_pop.tres");
            }
            return ID_STATS_EAT_FREEZE_POP_Internal;
        }
    }
    static IPersistentId ID_STATS_EAT_GRAPE_JUICE_Internal;
    /// <summary>
    /// Index 181, matched on test 182.
    /// </summary>
    public static IPersistentId ID_STATS_EAT_GRAPE_JUICE
    {
        get
        {
            if (ID_STATS_EAT_GRAPE_JUICE_Internal == null)
            {
                ID_STATS_EAT_GRAPE_JUICE_Internal = GD.Load<IPersistentId>("res://data/stats/stats_eat_grape_juice.tres");
            }
            return ID_STATS_EAT_GRAPE_JUICE_Internal;
        }
    }
    static IPersistentId ID_STATS_FALL_ONTO_FOAM_Internal;
    /// <summary>
    /// Index 182, matched on test 183.
    /// </summary>
    public static IPersistentId ID_STATS_FALL_ONTO_FOAM
    {
        get
        {
            if (ID_STATS_FALL_ONTO_FOAM_Internal == null)
            {
                ID_STATS_FALL_ONTO_FOAM_Internal = GD.Load<IPersistentId>("res://data/stats/stats_fall_onto_foam.tres");
            }
            return ID_STATS_FALL_ONTO_FOAM_Internal;
        }
    }
    static IPersistentId ID_STATS_FINISH_BIOME_1_Internal;
    /// <summary>
    /// Index 183, matched on test 184.
    /// </summary>
    public static IPersistentId ID_STATS_FINISH_BIOME_1
    {
        get
        {
            if (ID_STATS_FINISH_BIOME_1_Internal == null)
            {
                // This file name has no underscore before the digit, although the key has one. The
                // next three FINISH_BIOME entries follow the same pattern.
                ID_STATS_FINISH_BIOME_1_Internal = GD.Load<IPersistentId>("res://data/stats/stats_finish_biome1.tres");
            }
            return ID_STATS_FINISH_BIOME_1_Internal;
        }
    }
    static IPersistentId ID_STATS_FINISH_BIOME_2_Internal;
    /// <summary>
    /// Index 184, matched on test 185.
    /// </summary>
    public static IPersistentId ID_STATS_FINISH_BIOME_2
    {
        get
        {
            if (ID_STATS_FINISH_BIOME_2_Internal == null)
            {
                ID_STATS_FINISH_BIOME_2_Internal = GD.Load<IPersistentId>("res://data/stats/stats_finish_biome2.tres");
            }
            return ID_STATS_FINISH_BIOME_2_Internal;
        }
    }
    static IPersistentId ID_STATS_FINISH_BIOME_3_Internal;
    /// <summary>
    /// Index 185, matched on test 186.
    /// </summary>
    public static IPersistentId ID_STATS_FINISH_BIOME_3
    {
        get
        {
            if (ID_STATS_FINISH_BIOME_3_Internal == null)
            {
                ID_STATS_FINISH_BIOME_3_Internal = GD.Load<IPersistentId>("res://data/stats/stats_finish_biome3.tres");
            }
            return ID_STATS_FINISH_BIOME_3_Internal;
        }
    }
    static IPersistentId ID_STATS_FINISH_BIOME_3_HEALTH_BAD_Internal;
    /// <summary>
    /// Index 186, matched on test 187. Its key starts with the same text as the entry above, but
    /// the tests compare whole strings, so the two never shadow each other.
    /// </summary>
    public static IPersistentId ID_STATS_FINISH_BIOME_3_HEALTH_BAD
    {
        get
        {
            if (ID_STATS_FINISH_BIOME_3_HEALTH_BAD_Internal == null)
            {
                ID_STATS_FINISH_BIOME_3_HEALTH_BAD_Internal = GD.Load<IPersistentId>("res://data/stats/stats_finish_biome3_health_bad.tres");
            }
            return ID_STATS_FINISH_BIOME_3_HEALTH_BAD_Internal;
        }
    }
    static IPersistentId ID_STATS_FINISH_GAME_Internal;
    /// <summary>
    /// Index 187, matched on test 188.
    /// </summary>
    public static IPersistentId ID_STATS_FINISH_GAME
    {
        get
        {
            if (ID_STATS_FINISH_GAME_Internal == null)
            {
                ID_STATS_FINISH_GAME_Internal = GD.Load<IPersistentId>("res://data/stats/stats_finish_game.tres");
            }
            return ID_STATS_FINISH_GAME_Internal;
        }
    }
    static IPersistentId ID_STATS_FINISH_TREASURE_Internal;
    /// <summary>
    /// Index 188, matched on test 189.
    /// </summary>
    public static IPersistentId ID_STATS_FINISH_TREASURE
    {
        get
        {
            if (ID_STATS_FINISH_TREASURE_Internal == null)
            {
                ID_STATS_FINISH_TREASURE_Internal = GD.Load<IPersistentId>("res://data/stats/stats_finish_treasure.tres");
            }
            return ID_STATS_FINISH_TREASURE_Internal;
        }
    }
    static IPersistentId ID_STATS_GET_STICKY_BOMB_STUCK_Internal;
    /// <summary>
    /// Index 189, matched on test 190.
    /// </summary>
    public static IPersistentId ID_STATS_GET_STICKY_BOMB_STUCK
    {
        get
        {
            if (ID_STATS_GET_STICKY_BOMB_STUCK_Internal == null)
            {
                ID_STATS_GET_STICKY_BOMB_STUCK_Internal = GD.Load<IPersistentId>("res://data/stats/stats_get_sticky_bomb_stuck.tres");
            }
            return ID_STATS_GET_STICKY_BOMB_STUCK_Internal;
        }
    }
    static IPersistentId ID_STATS_HEAL_Internal;
    /// <summary>
    /// Index 190, matched on test 191.
    /// </summary>
    public static IPersistentId ID_STATS_HEAL
    {
        get
        {
            if (ID_STATS_HEAL_Internal == null)
            {
                ID_STATS_HEAL_Internal = GD.Load<IPersistentId>("res://data/stats/stats_heal.tres");
            }
            return ID_STATS_HEAL_Internal;
        }
    }
    static IPersistentId ID_STATS_HEAL_END_Internal;
    /// <summary>
    /// Index 191, matched on test 192.
    /// </summary>
    public static IPersistentId ID_STATS_HEAL_END
    {
        get
        {
            if (ID_STATS_HEAL_END_Internal == null)
            {
                ID_STATS_HEAL_END_Internal = GD.Load<IPersistentId>("res://data/stats/stats_heal_end.tres");
            }
            return ID_STATS_HEAL_END_Internal;
        }
    }
    static IPersistentId ID_STATS_OPEN_PACKAGES_Internal;
    /// <summary>
    /// Index 192, matched on test 193. It is paired with the PER_RUN entry that follows, each with
    /// its own file and field.
    /// </summary>
    public static IPersistentId ID_STATS_OPEN_PACKAGES
    {
        get
        {
            if (ID_STATS_OPEN_PACKAGES_Internal == null)
            {
                ID_STATS_OPEN_PACKAGES_Internal = GD.Load<IPersistentId>("res://data/stats/stats_open_packages.tres");
            }
            return ID_STATS_OPEN_PACKAGES_Internal;
        }
    }
    static IPersistentId ID_STATS_OPEN_PACKAGES_PER_RUN_Internal;
    /// <summary>
    /// Index 193, matched on test 194.
    /// </summary>
    public static IPersistentId ID_STATS_OPEN_PACKAGES_PER_RUN
    {
        get
        {
            if (ID_STATS_OPEN_PACKAGES_PER_RUN_Internal == null)
            {
                ID_STATS_OPEN_PACKAGES_PER_RUN_Internal = GD.Load<IPersistentId>("res://data/stats/stats_open_packages_per_run.tres");
            }
            return ID_STATS_OPEN_PACKAGES_PER_RUN_Internal;
        }
    }
    static IPersistentId ID_STATS_PLAYERS_CAUGHT_Internal;
    /// <summary>
    /// Index 194, matched on test 195. It likewise has a PER_RUN partner right after it.
    /// </summary>
    public static IPersistentId ID_STATS_PLAYERS_CAUGHT
    {
        get
        {
            if (ID_STATS_PLAYERS_CAUGHT_Internal == null)
            {
                ID_STATS_PLAYERS_CAUGHT_Internal = GD.Load<IPersistentId>("res://data/stats/stats_players_caught.tres");
            }
            return ID_STATS_PLAYERS_CAUGHT_Internal;
        }
    }
    static IPersistentId ID_STATS_PLAYERS_CAUGHT_PER_RUN_Internal;
    /// <summary>
    /// Index 195, matched on test 196.
    /// </summary>
    public static IPersistentId ID_STATS_PLAYERS_CAUGHT_PER_RUN
    {
        get
        {
            if (ID_STATS_PLAYERS_CAUGHT_PER_RUN_Internal == null)
            {
                ID_STATS_PLAYERS_CAUGHT_PER_RUN_Internal = GD.Load<IPersistentId>("res://data/stats/stats_players_caught_per_run.tres");
            }
            return ID_STATS_PLAYERS_CAUGHT_PER_RUN_Internal;
        }
    }
    static IPersistentId ID_STATS_PROGRESSION_1_Internal;
    /// <summary>
    /// Index 196, matched on test 197, and the first of seven PROGRESSION entries at indices 196 to
    /// 202.
    /// </summary>
    public static IPersistentId ID_STATS_PROGRESSION_1
    {
        get
        {
            if (ID_STATS_PROGRESSION_1_Internal == null)
            {
                ID_STATS_PROGRESSION_1_Internal = GD.Load<IPersistentId>("res://data/stats/stats_progression_1.tres");
            }
            return ID_STATS_PROGRESSION_1_Internal;
        }
    }
    static IPersistentId ID_STATS_PROGRESSION_2_Internal;
    /// <summary>
    /// Index 197, matched on test 198.
    /// </summary>
    public static IPersistentId ID_STATS_PROGRESSION_2
    {
        get
        {
            if (ID_STATS_PROGRESSION_2_Internal == null)
            {
                ID_STATS_PROGRESSION_2_Internal = GD.Load<IPersistentId>("res://data/stats/stats_progression_2.tres");
            }
            return ID_STATS_PROGRESSION_2_Internal;
        }
    }
    static IPersistentId ID_STATS_PROGRESSION_3_Internal;
    /// <summary>
    /// Index 198, matched on test 199.
    /// </summary>
    public static IPersistentId ID_STATS_PROGRESSION_3
    {
        get
        {
            if (ID_STATS_PROGRESSION_3_Internal == null)
            {
                ID_STATS_PROGRESSION_3_Internal = GD.Load<IPersistentId>("res://data/stats/stats_progression_3.tres");
            }
            return ID_STATS_PROGRESSION_3_Internal;
        }
    }
    static IPersistentId ID_STATS_PROGRESSION_4_Internal;
    /// <summary>
    /// Index 199, matched on test 200.
    /// </summary>
    public static IPersistentId ID_STATS_PROGRESSION_4
    {
        get
        {
            if (ID_STATS_PROGRESSION_4_Internal == null)
            {
                ID_STATS_PROGRESSION_4_Internal = GD.Load<IPersistentId>("res://data/stats/stats_progression_4.tres");
            }
            return ID_STATS_PROGRESSION_4_Internal;
        }
    }
    static IPersistentId ID_STATS_PROGRESSION_5_Internal;
    /// <summary>
    /// Index 200, matched on test 201.
    /// </summary>
    public static IPersistentId ID_STATS_PROGRESSION_5
    {
        get
        {
            if (ID_STATS_PROGRESSION_5_Internal == null)
            {
                ID_STATS_PROGRESSION_5_Internal = GD.Load<IPersistentId>("res://data/stats/stats_progression_5.tres");
            }
            return ID_STATS_PROGRESSION_5_Internal;
        }
    }
    static IPersistentId ID_STATS_PROGRESSION_6_Internal;
    /// <summary>
    /// Index 201, matched on test 202.
    /// </summary>
    public static IPersistentId ID_STATS_PROGRESSION_6
    {
        get
        {
            if (ID_STATS_PROGRESSION_6_Internal == null)
            {
                ID_STATS_PROGRESSION_6_Internal = GD.Load<IPersistentId>("res://data/stats/stats_progression_6.tres");
            }
            return ID_STATS_PROGRESSION_6_Internal;
        }
    }
    static IPersistentId ID_STATS_PROGRESSION_7_Internal;
    /// <summary>
    /// Index 202, matched on test 203, and the last PROGRESSION entry. ID_STATS_PROGRESSION_8 is
    /// not a key.
    /// </summary>
    public static IPersistentId ID_STATS_PROGRESSION_7
    {
        get
        {
            if (ID_STATS_PROGRESSION_7_Internal == null)
            {
                ID_STATS_PROGRESSION_7_Internal = GD.Load<IPersistentId>("res://data/stats/stats_progression_7.tres");
            }
            return ID_STATS_PROGRESSION_7_Internal;
        }
    }
    static IPersistentId ID_STATS_REVIVE_PLAYERS_DIRECT_Internal;
    /// <summary>
    /// Index 203, matched on test 204.
    /// </summary>
    public static IPersistentId ID_STATS_REVIVE_PLAYERS_DIRECT
    {
        get
        {
            if (ID_STATS_REVIVE_PLAYERS_DIRECT_Internal == null)
            {
                ID_STATS_REVIVE_PLAYERS_DIRECT_Internal = GD.Load<IPersistentId>("res://data/stats/stats_revive_players_direct.tres");
            }
            return ID_STATS_REVIVE_PLAYERS_DIRECT_Internal;
        }
    }
    static IPersistentId ID_STATS_REVIVE_PLAYERS_DIRECT_PER_RUN_Internal;
    /// <summary>
    /// Index 204, matched on test 205.
    /// </summary>
    public static IPersistentId ID_STATS_REVIVE_PLAYERS_DIRECT_PER_RUN
    {
        get
        {
            if (ID_STATS_REVIVE_PLAYERS_DIRECT_PER_RUN_Internal == null)
            {
                ID_STATS_REVIVE_PLAYERS_DIRECT_PER_RUN_Internal = GD.Load<IPersistentId>("res://data/stats/stats_revive_players_direct_per_run.tres");
            }
            return ID_STATS_REVIVE_PLAYERS_DIRECT_PER_RUN_Internal;
        }
    }
    static IPersistentId ID_STATS_REVIVE_PLAYERS_STATUE_Internal;
    /// <summary>
    /// Index 205, matched on test 206.
    /// </summary>
    public static IPersistentId ID_STATS_REVIVE_PLAYERS_STATUE
    {
        get
        {
            if (ID_STATS_REVIVE_PLAYERS_STATUE_Internal == null)
            {
                ID_STATS_REVIVE_PLAYERS_STATUE_Internal = GD.Load<IPersistentId>("res://data/stats/stats_revive_players_statue.tres");
            }
            return ID_STATS_REVIVE_PLAYERS_STATUE_Internal;
        }
    }
    static IPersistentId ID_STATS_THROW_FLARES_Internal;
    /// <summary>
    /// Index 206, matched on test 207.
    /// </summary>
    public static IPersistentId ID_STATS_THROW_FLARES
    {
        get
        {
            if (ID_STATS_THROW_FLARES_Internal == null)
            {
                ID_STATS_THROW_FLARES_Internal = GD.Load<IPersistentId>("res://data/stats/stats_throw_flares.tres");
            }
            return ID_STATS_THROW_FLARES_Internal;
        }
    }
    static IPersistentId ID_STATS_ANY_PLAYER_ATE_Internal;
    /// <summary>
    /// Index 207, matched on test 208.
    /// </summary>
    public static IPersistentId ID_STATS_ANY_PLAYER_ATE
    {
        get
        {
            if (ID_STATS_ANY_PLAYER_ATE_Internal == null)
            {
                // The file name has an extra segment before any_player_ate that the property and
                // key do not, so searching by the file name will not find this key.
                ID_STATS_ANY_PLAYER_ATE_Internal = GD.Load<IPersistentId>("res://data/stats/stats_tmp_any_player_ate.tres");
            }
            return ID_STATS_ANY_PLAYER_ATE_Internal;
        }
    }
    static IPersistentId ID_STATS_TOTAL_DEATHS_Internal;
    /// <summary>
    /// Index 208, matched on test 209.
    /// </summary>
    public static IPersistentId ID_STATS_TOTAL_DEATHS
    {
        get
        {
            if (ID_STATS_TOTAL_DEATHS_Internal == null)
            {
                ID_STATS_TOTAL_DEATHS_Internal = GD.Load<IPersistentId>("res://data/stats/stats_total_deaths.tres");
            }
            return ID_STATS_TOTAL_DEATHS_Internal;
        }
    }
    static IPersistentId ID_STATS_TOTAL_WINS_Internal;
    /// <summary>
    /// Index 209, matched on test 210.
    /// </summary>
    public static IPersistentId ID_STATS_TOTAL_WINS
    {
        get
        {
            if (ID_STATS_TOTAL_WINS_Internal == null)
            {
                ID_STATS_TOTAL_WINS_Internal = GD.Load<IPersistentId>("res://data/stats/stats_total_wins.tres");
            }
            return ID_STATS_TOTAL_WINS_Internal;
        }
    }
    static IPersistentId ID_STATS_WIN_FAST_Internal;
    /// <summary>
    /// Index 210, matched on test 211. This is a separate entry from ID_STATS_DEMO_WIN_FAST, with
    /// its own file.
    /// </summary>
    public static IPersistentId ID_STATS_WIN_FAST
    {
        get
        {
            if (ID_STATS_WIN_FAST_Internal == null)
            {
                ID_STATS_WIN_FAST_Internal = GD.Load<IPersistentId>("res://data/stats/stats_win_fast.tres");
            }
            return ID_STATS_WIN_FAST_Internal;
        }
    }
    static IPersistentId ID_STATS_WORM_CHASE_AWAY_Internal;
    /// <summary>
    /// Index 211, matched on test 212.
    /// </summary>
    public static IPersistentId ID_STATS_WORM_CHASE_AWAY
    {
        get
        {
            if (ID_STATS_WORM_CHASE_AWAY_Internal == null)
            {
                // The file name joins chase and away into one word, while the key keeps them
                // apart.
                ID_STATS_WORM_CHASE_AWAY_Internal = GD.Load<IPersistentId>("res://data/stats/stats_worm_chaseaway.tres");
            }
            return ID_STATS_WORM_CHASE_AWAY_Internal;
        }
    }
    static IPersistentId ID_STATS_WORM_HIT_Internal;
    /// <summary>
    /// Index 212, matched on test 213, and the last entry. Any key that reaches this far without
    /// matching has used up every test.
    /// </summary>
    public static IPersistentId ID_STATS_WORM_HIT
    {
        get
        {
            if (ID_STATS_WORM_HIT_Internal == null)
            {
                ID_STATS_WORM_HIT_Internal = GD.Load<IPersistentId>("res://data/stats/stats_worm_hit.tres");
            }
            return ID_STATS_WORM_HIT_Internal;
        }
    }
    /// <summary>
    /// Finds an entry by a string equal to its property name, testing the names in declaration
    /// order with ordinal, case-sensitive equality. COSMETIC_DEFAULT_EARS takes one test and
    /// ID_STATS_WORM_HIT takes all 213. Only the matched property is read, so a call loads at most
    /// one resource.
    /// </summary>
    public static T GetPersistentId<T>(string persistentId)
        where T : IPersistentId
    {
        // The cast through object is what lets the IPersistentId value be converted to the type
        // parameter. At run time it throws InvalidCastException if the object does not implement a
        // class or interface T, passes null through for such a T, and throws on null if T is a
        // value type.
        if (persistentId == "COSMETIC_DEFAULT_EARS")
            return (T)(object)COSMETIC_DEFAULT_EARS;
        // Each branch returns at once, so if two branches ever tested the same string, only the
        // first could be reached. A new key has to be unique for that reason.
        if (persistentId == "COSMETIC_DEFAULT_EYEBROWS")
            return (T)(object)COSMETIC_DEFAULT_EYEBROWS;
        if (persistentId == "COSMETIC_DEFAULT_EYELIDS")
            return (T)(object)COSMETIC_DEFAULT_EYELIDS;
        if (persistentId == "COSMETIC_DEFAULT_EYES")
            return (T)(object)COSMETIC_DEFAULT_EYES;
        if (persistentId == "COSMETIC_DEFAULT_HAT")
            return (T)(object)COSMETIC_DEFAULT_HAT;
        if (persistentId == "COSMETIC_DEFAULT_NOSE")
            return (T)(object)COSMETIC_DEFAULT_NOSE;
        if (persistentId == "COSMETIC_DEFAULT_PICKAXE")
            return (T)(object)COSMETIC_DEFAULT_PICKAXE;
        if (persistentId == "COSMETIC_DEFAULT_SHIRT")
            return (T)(object)COSMETIC_DEFAULT_SHIRT;
        if (persistentId == "COSMETIC_DEFAULT_TEETH")
            return (T)(object)COSMETIC_DEFAULT_TEETH;
        // The cosmetic keys fill the first 165 tests and the stats keys the last 48, so a stats
        // lookup always passes every cosmetic test first.
        if (persistentId == "COSMETIC_EARS_02")
            return (T)(object)COSMETIC_EARS_02;
        if (persistentId == "COSMETIC_EARS_03")
            return (T)(object)COSMETIC_EARS_03;
        if (persistentId == "COSMETIC_EARS_04")
            return (T)(object)COSMETIC_EARS_04;
        if (persistentId == "COSMETIC_EARS_05")
            return (T)(object)COSMETIC_EARS_05;
        if (persistentId == "COSMETIC_EARS_06")
            return (T)(object)COSMETIC_EARS_06;
        if (persistentId == "COSMETIC_EARS_07")
            return (T)(object)COSMETIC_EARS_07;
        if (persistentId == "COSMETIC_EARS_08")
            return (T)(object)COSMETIC_EARS_08;
        if (persistentId == "COSMETIC_EARS_09")
            return (T)(object)COSMETIC_EARS_09;
        if (persistentId == "COSMETIC_EARS_10")
            return (T)(object)COSMETIC_EARS_10;
        if (persistentId == "COSMETIC_EARS_11")
            return (T)(object)COSMETIC_EARS_11;
        if (persistentId == "COSMETIC_EARS_12")
            return (T)(object)COSMETIC_EARS_12;
        if (persistentId == "COSMETIC_EARS_13")
            return (T)(object)COSMETIC_EARS_13;
        if (persistentId == "COSMETIC_EARS_14")
            return (T)(object)COSMETIC_EARS_14;
        if (persistentId == "COSMETIC_EYEBROWS_02")
            return (T)(object)COSMETIC_EYEBROWS_02;
        if (persistentId == "COSMETIC_EYEBROWS_03")
            return (T)(object)COSMETIC_EYEBROWS_03;
        if (persistentId == "COSMETIC_EYEBROWS_04")
            return (T)(object)COSMETIC_EYEBROWS_04;
        if (persistentId == "COSMETIC_EYEBROWS_05")
            return (T)(object)COSMETIC_EYEBROWS_05;
        if (persistentId == "COSMETIC_EYEBROWS_06")
            return (T)(object)COSMETIC_EYEBROWS_06;
        if (persistentId == "COSMETIC_EYEBROWS_07")
            return (T)(object)COSMETIC_EYEBROWS_07;
        if (persistentId == "COSMETIC_EYEBROWS_08")
            return (T)(object)COSMETIC_EYEBROWS_08;
        if (persistentId == "COSMETIC_EYEBROWS_09")
            return (T)(object)COSMETIC_EYEBROWS_09;
        if (persistentId == "COSMETIC_EYEBROWS_10")
            return (T)(object)COSMETIC_EYEBROWS_10;
        if (persistentId == "COSMETIC_EYEBROWS_11")
            return (T)(object)COSMETIC_EYEBROWS_11;
        if (persistentId == "COSMETIC_EYEBROWS_12")
            return (T)(object)COSMETIC_EYEBROWS_12;
        if (persistentId == "COSMETIC_EYEBROWS_13")
            return (T)(object)COSMETIC_EYEBROWS_13;
        if (persistentId == "COSMETIC_EYEBROWS_14")
            return (T)(object)COSMETIC_EYEBROWS_14;
        if (persistentId == "COSMETIC_EYELIDS_02")
            return (T)(object)COSMETIC_EYELIDS_02;
        if (persistentId == "COSMETIC_EYELIDS_03")
            return (T)(object)COSMETIC_EYELIDS_03;
        if (persistentId == "COSMETIC_EYELIDS_04")
            return (T)(object)COSMETIC_EYELIDS_04;
        if (persistentId == "COSMETIC_EYELIDS_05")
            return (T)(object)COSMETIC_EYELIDS_05;
        if (persistentId == "COSMETIC_EYELIDS_06")
            return (T)(object)COSMETIC_EYELIDS_06;
        if (persistentId == "COSMETIC_EYELIDS_07")
            return (T)(object)COSMETIC_EYELIDS_07;
        if (persistentId == "COSMETIC_EYELIDS_08")
            return (T)(object)COSMETIC_EYELIDS_08;
        if (persistentId == "COSMETIC_EYELIDS_09")
            return (T)(object)COSMETIC_EYELIDS_09;
        if (persistentId == "COSMETIC_EYELIDS_10")
            return (T)(object)COSMETIC_EYELIDS_10;
        if (persistentId == "COSMETIC_EYELIDS_11")
            return (T)(object)COSMETIC_EYELIDS_11;
        if (persistentId == "COSMETIC_EYELIDS_12")
            return (T)(object)COSMETIC_EYELIDS_12;
        if (persistentId == "COSMETIC_EYELIDS_13")
            return (T)(object)COSMETIC_EYELIDS_13;
        if (persistentId == "COSMETIC_EYELIDS_14")
            return (T)(object)COSMETIC_EYELIDS_14;
        if (persistentId == "COSMETIC_EYELIDS_15")
            return (T)(object)COSMETIC_EYELIDS_15;
        if (persistentId == "COSMETIC_EYELIDS_16")
            return (T)(object)COSMETIC_EYELIDS_16;
        if (persistentId == "COSMETIC_EYES_02")
            return (T)(object)COSMETIC_EYES_02;
        if (persistentId == "COSMETIC_EYES_03")
            return (T)(object)COSMETIC_EYES_03;
        if (persistentId == "COSMETIC_EYES_04")
            return (T)(object)COSMETIC_EYES_04;
        if (persistentId == "COSMETIC_EYES_05")
            return (T)(object)COSMETIC_EYES_05;
        if (persistentId == "COSMETIC_EYES_06")
            return (T)(object)COSMETIC_EYES_06;
        if (persistentId == "COSMETIC_EYES_07")
            return (T)(object)COSMETIC_EYES_07;
        if (persistentId == "COSMETIC_EYES_08")
            return (T)(object)COSMETIC_EYES_08;
        if (persistentId == "COSMETIC_EYES_09")
            return (T)(object)COSMETIC_EYES_09;
        if (persistentId == "COSMETIC_EYES_10")
            return (T)(object)COSMETIC_EYES_10;
        if (persistentId == "COSMETIC_EYES_11")
            return (T)(object)COSMETIC_EYES_11;
        if (persistentId == "COSMETIC_EYES_12")
            return (T)(object)COSMETIC_EYES_12;
        if (persistentId == "COSMETIC_EYES_13")
            return (T)(object)COSMETIC_EYES_13;
        if (persistentId == "COSMETIC_EYES_14")
            return (T)(object)COSMETIC_EYES_14;
        if (persistentId == "COSMETIC_EYES_15")
            return (T)(object)COSMETIC_EYES_15;
        if (persistentId == "COSMETIC_EYES_16")
            return (T)(object)COSMETIC_EYES_16;
        if (persistentId == "COSMETIC_EYES_17")
            return (T)(object)COSMETIC_EYES_17;
        if (persistentId == "COSMETIC_EYES_18")
            return (T)(object)COSMETIC_EYES_18;
        if (persistentId == "COSMETIC_EYES_19")
            return (T)(object)COSMETIC_EYES_19;
        if (persistentId == "COSMETIC_EYES_20")
            return (T)(object)COSMETIC_EYES_20;
        if (persistentId == "COSMETIC_EYES_21")
            return (T)(object)COSMETIC_EYES_21;
        // Hat keys mix numbers and words. The file numbered 13 answers to COSMETIC_HAT_PIXEL, so a
        // caller building COSMETIC_HAT_13 from a number gets default(T).
        if (persistentId == "COSMETIC_HAT_02")
            return (T)(object)COSMETIC_HAT_02;
        if (persistentId == "COSMETIC_HAT_03")
            return (T)(object)COSMETIC_HAT_03;
        if (persistentId == "COSMETIC_HAT_04")
            return (T)(object)COSMETIC_HAT_04;
        if (persistentId == "COSMETIC_HAT_05")
            return (T)(object)COSMETIC_HAT_05;
        if (persistentId == "COSMETIC_HAT_06")
            return (T)(object)COSMETIC_HAT_06;
        if (persistentId == "COSMETIC_HAT_07")
            return (T)(object)COSMETIC_HAT_07;
        if (persistentId == "COSMETIC_HAT_08")
            return (T)(object)COSMETIC_HAT_08;
        if (persistentId == "COSMETIC_HAT_09")
            return (T)(object)COSMETIC_HAT_09;
        if (persistentId == "COSMETIC_HAT_10")
            return (T)(object)COSMETIC_HAT_10;
        if (persistentId == "COSMETIC_HAT_11")
            return (T)(object)COSMETIC_HAT_11;
        if (persistentId == "COSMETIC_HAT_12")
            return (T)(object)COSMETIC_HAT_12;
        if (persistentId == "COSMETIC_HAT_PIXEL")
            return (T)(object)COSMETIC_HAT_PIXEL;
        if (persistentId == "COSMETIC_HAT_14")
            return (T)(object)COSMETIC_HAT_14;
        if (persistentId == "COSMETIC_HAT_15")
            return (T)(object)COSMETIC_HAT_15;
        if (persistentId == "COSMETIC_HAT_16")
            return (T)(object)COSMETIC_HAT_16;
        if (persistentId == "COSMETIC_HAT_17")
            return (T)(object)COSMETIC_HAT_17;
        if (persistentId == "COSMETIC_HAT_18")
            return (T)(object)COSMETIC_HAT_18;
        // The HAIR key sits among the hat tests here, in the same place as in the declarations and
        // the array.
        if (persistentId == "COSMETIC_HAIR_01")
            return (T)(object)COSMETIC_HAIR_01;
        if (persistentId == "COSMETIC_HAT_DEMO")
            return (T)(object)COSMETIC_HAT_DEMO;
        if (persistentId == "COSMETIC_HAT_SUPPORTER")
            return (T)(object)COSMETIC_HAT_SUPPORTER;
        if (persistentId == "COSMETIC_HAT_TRACKER_CAUGHT")
            return (T)(object)COSMETIC_HAT_TRACKER_CAUGHT;
        if (persistentId == "COSMETIC_HAT_TRACKER_DEATHS")
            return (T)(object)COSMETIC_HAT_TRACKER_DEATHS;
        if (persistentId == "COSMETIC_HAT_TRACKER_WINS")
            return (T)(object)COSMETIC_HAT_TRACKER_WINS;
        if (persistentId == "COSMETIC_NOSE_02")
            return (T)(object)COSMETIC_NOSE_02;
        if (persistentId == "COSMETIC_NOSE_03")
            return (T)(object)COSMETIC_NOSE_03;
        if (persistentId == "COSMETIC_NOSE_04")
            return (T)(object)COSMETIC_NOSE_04;
        if (persistentId == "COSMETIC_NOSE_05")
            return (T)(object)COSMETIC_NOSE_05;
        if (persistentId == "COSMETIC_NOSE_06")
            return (T)(object)COSMETIC_NOSE_06;
        if (persistentId == "COSMETIC_NOSE_07")
            return (T)(object)COSMETIC_NOSE_07;
        if (persistentId == "COSMETIC_NOSE_08")
            return (T)(object)COSMETIC_NOSE_08;
        if (persistentId == "COSMETIC_NOSE_09")
            return (T)(object)COSMETIC_NOSE_09;
        if (persistentId == "COSMETIC_NOSE_10")
            return (T)(object)COSMETIC_NOSE_10;
        if (persistentId == "COSMETIC_NOSE_11")
            return (T)(object)COSMETIC_NOSE_11;
        if (persistentId == "COSMETIC_NOSE_12")
            return (T)(object)COSMETIC_NOSE_12;
        if (persistentId == "COSMETIC_NOSE_13")
            return (T)(object)COSMETIC_NOSE_13;
        if (persistentId == "COSMETIC_NOSE_14")
            return (T)(object)COSMETIC_NOSE_14;
        if (persistentId == "COSMETIC_NOSE_15")
            return (T)(object)COSMETIC_NOSE_15;
        if (persistentId == "COSMETIC_NOSE_16")
            return (T)(object)COSMETIC_NOSE_16;
        if (persistentId == "COSMETIC_NOSE_17")
            return (T)(object)COSMETIC_NOSE_17;
        if (persistentId == "COSMETIC_NOSE_18")
            return (T)(object)COSMETIC_NOSE_18;
        if (persistentId == "COSMETIC_NOSE_19")
            return (T)(object)COSMETIC_NOSE_19;
        // The pickaxe keys after the default use words, except COSMETIC_PICKAXE_10, so
        // COSMETIC_PICKAXE_02 returns default(T) even though a file numbered 02 backs this first
        // branch.
        if (persistentId == "COSMETIC_PICKAXE_BALLOON")
            return (T)(object)COSMETIC_PICKAXE_BALLOON;
        if (persistentId == "COSMETIC_PICKAXE_AXE")
            return (T)(object)COSMETIC_PICKAXE_AXE;
        if (persistentId == "COSMETIC_PICKAXE_PIXEL")
            return (T)(object)COSMETIC_PICKAXE_PIXEL;
        if (persistentId == "COSMETIC_PICKAXE_KING")
            return (T)(object)COSMETIC_PICKAXE_KING;
        if (persistentId == "COSMETIC_PICKAXE_SQUEAKYHAMMER")
            return (T)(object)COSMETIC_PICKAXE_SQUEAKYHAMMER;
        if (persistentId == "COSMETIC_PICKAXE_MAGICAL")
            return (T)(object)COSMETIC_PICKAXE_MAGICAL;
        if (persistentId == "COSMETIC_PICKAXE_ANKER")
            return (T)(object)COSMETIC_PICKAXE_ANKER;
        if (persistentId == "COSMETIC_PICKAXE_SCYTHE")
            return (T)(object)COSMETIC_PICKAXE_SCYTHE;
        if (persistentId == "COSMETIC_PICKAXE_10")
            return (T)(object)COSMETIC_PICKAXE_10;
        if (persistentId == "COSMETIC_SHIRT_02")
            return (T)(object)COSMETIC_SHIRT_02;
        if (persistentId == "COSMETIC_SHIRT_03")
            return (T)(object)COSMETIC_SHIRT_03;
        if (persistentId == "COSMETIC_SHIRT_04")
            return (T)(object)COSMETIC_SHIRT_04;
        if (persistentId == "COSMETIC_SHIRT_05")
            return (T)(object)COSMETIC_SHIRT_05;
        if (persistentId == "COSMETIC_SHIRT_06")
            return (T)(object)COSMETIC_SHIRT_06;
        if (persistentId == "COSMETIC_SHIRT_07")
            return (T)(object)COSMETIC_SHIRT_07;
        if (persistentId == "COSMETIC_SHIRT_08")
            return (T)(object)COSMETIC_SHIRT_08;
        if (persistentId == "COSMETIC_SHIRT_09")
            return (T)(object)COSMETIC_SHIRT_09;
        if (persistentId == "COSMETIC_SHIRT_10")
            return (T)(object)COSMETIC_SHIRT_10;
        if (persistentId == "COSMETIC_SHIRT_11")
            return (T)(object)COSMETIC_SHIRT_11;
        if (persistentId == "COSMETIC_SHIRT_12")
            return (T)(object)COSMETIC_SHIRT_12;
        if (persistentId == "COSMETIC_SHIRT_13")
            return (T)(object)COSMETIC_SHIRT_13;
        if (persistentId == "COSMETIC_SHIRT_14")
            return (T)(object)COSMETIC_SHIRT_14;
        if (persistentId == "COSMETIC_SHIRT_15")
            return (T)(object)COSMETIC_SHIRT_15;
        if (persistentId == "COSMETIC_SHIRT_16")
            return (T)(object)COSMETIC_SHIRT_16;
        // Likewise COSMETIC_SHIRT_17 is not a key; the file numbered 17 answers to
        // COSMETIC_SHIRT_PIXEL.
        if (persistentId == "COSMETIC_SHIRT_PIXEL")
            return (T)(object)COSMETIC_SHIRT_PIXEL;
        if (persistentId == "COSMETIC_SHIRT_18")
            return (T)(object)COSMETIC_SHIRT_18;
        if (persistentId == "COSMETIC_SHIRT_19")
            return (T)(object)COSMETIC_SHIRT_19;
        if (persistentId == "COSMETIC_SHIRT_20")
            return (T)(object)COSMETIC_SHIRT_20;
        if (persistentId == "COSMETIC_SHIRT_21")
            return (T)(object)COSMETIC_SHIRT_21;
        if (persistentId == "COSMETIC_SHIRT_22")
            return (T)(object)COSMETIC_SHIRT_22;
        if (persistentId == "COSMETIC_SHIRT_23")
            return (T)(object)COSMETIC_SHIRT_23;
        if (persistentId == "COSMETIC_SHIRT_24")
            return (T)(object)COSMETIC_SHIRT_24;
        if (persistentId == "COSMETIC_SHIRT_25")
            return (T)(object)COSMETIC_SHIRT_25;
        if (persistentId == "COSMETIC_SHIRT_CREATOR_BADGER")
            return (T)(object)COSMETIC_SHIRT_CREATOR_BADGER;
        if (persistentId == "COSMETIC_SHIRT_CREATOR_BE_KINDER")
            return (T)(object)COSMETIC_SHIRT_CREATOR_BE_KINDER;
        if (persistentId == "COSMETIC_SHIRT_CREATOR_ALARIC")
            return (T)(object)COSMETIC_SHIRT_CREATOR_ALARIC;
        if (persistentId == "COSMETIC_SHIRT_CREATOR_OURDA")
            return (T)(object)COSMETIC_SHIRT_CREATOR_OURDA;
        if (persistentId == "COSMETIC_SHIRT_DEMO")
            return (T)(object)COSMETIC_SHIRT_DEMO;
        if (persistentId == "COSMETIC_SHIRT_SUPPORTER")
            return (T)(object)COSMETIC_SHIRT_SUPPORTER;
        if (persistentId == "COSMETIC_SHIRT_SUPPORTER_FINE")
            return (T)(object)COSMETIC_SHIRT_SUPPORTER_FINE;
        if (persistentId == "COSMETIC_TEETH_02")
            return (T)(object)COSMETIC_TEETH_02;
        if (persistentId == "COSMETIC_TEETH_03")
            return (T)(object)COSMETIC_TEETH_03;
        if (persistentId == "COSMETIC_TEETH_04")
            return (T)(object)COSMETIC_TEETH_04;
        if (persistentId == "COSMETIC_TEETH_05")
            return (T)(object)COSMETIC_TEETH_05;
        if (persistentId == "COSMETIC_TEETH_06")
            return (T)(object)COSMETIC_TEETH_06;
        if (persistentId == "COSMETIC_TEETH_07")
            return (T)(object)COSMETIC_TEETH_07;
        if (persistentId == "COSMETIC_TEETH_08")
            return (T)(object)COSMETIC_TEETH_08;
        if (persistentId == "COSMETIC_TEETH_09")
            return (T)(object)COSMETIC_TEETH_09;
        if (persistentId == "COSMETIC_TEETH_10")
            return (T)(object)COSMETIC_TEETH_10;
        if (persistentId == "COSMETIC_TEETH_11")
            return (T)(object)COSMETIC_TEETH_11;
        if (persistentId == "COSMETIC_TEETH_12")
            return (T)(object)COSMETIC_TEETH_12;
        if (persistentId == "COSMETIC_TEETH_13")
            return (T)(object)COSMETIC_TEETH_13;
        if (persistentId == "COSMETIC_TEETH_14")
            return (T)(object)COSMETIC_TEETH_14;
        if (persistentId == "COSMETIC_TEETH_15")
            return (T)(object)COSMETIC_TEETH_15;
        // From here the keys carry the ID_STATS_ prefix of the stats properties. The keys follow
        // the property names, not the file names, so ID_STATS_FINISH_BIOME_1 keeps an underscore
        // that its file name lacks.
        if (persistentId == "ID_STATS_BALL_FOR_DOG")
            return (T)(object)ID_STATS_BALL_FOR_DOG;
        if (persistentId == "ID_STATS_BAT_HIT")
            return (T)(object)ID_STATS_BAT_HIT;
        if (persistentId == "ID_STATS_CATCH_PLAYER")
            return (T)(object)ID_STATS_CATCH_PLAYER;
        if (persistentId == "ID_STATS_CHALLENGE_WIN")
            return (T)(object)ID_STATS_CHALLENGE_WIN;
        if (persistentId == "ID_STATS_CHEESE_STRINGS")
            return (T)(object)ID_STATS_CHEESE_STRINGS;
        if (persistentId == "ID_STATS_COLLECT_GOLD")
            return (T)(object)ID_STATS_COLLECT_GOLD;
        if (persistentId == "ID_STATS_DAMAGE")
            return (T)(object)ID_STATS_DAMAGE;
        if (persistentId == "ID_STATS_DEATHS")
            return (T)(object)ID_STATS_DEATHS;
        if (persistentId == "ID_STATS_DEMO_WIN_FAST")
            return (T)(object)ID_STATS_DEMO_WIN_FAST;
        if (persistentId == "ID_STATS_DEMO_WIN_NO_EATING")
            return (T)(object)ID_STATS_DEMO_WIN_NO_EATING;
        if (persistentId == "ID_STATS_DESCEND_1")
            return (T)(object)ID_STATS_DESCEND_1;
        if (persistentId == "ID_STATS_DESCEND_2")
            return (T)(object)ID_STATS_DESCEND_2;
        if (persistentId == "ID_STATS_DESCEND_3")
            return (T)(object)ID_STATS_DESCEND_3;
        if (persistentId == "ID_STATS_DIE_BY_EXPLOSION")
            return (T)(object)ID_STATS_DIE_BY_EXPLOSION;
        if (persistentId == "ID_STATS_DURATION")
            return (T)(object)ID_STATS_DURATION;
        if (persistentId == "ID_STATS_EAT_FREEZE_POP")
            return (T)(object)ID_STATS_EAT_FREEZE_POP;
        if (persistentId == "ID_STATS_EAT_GRAPE_JUICE")
            return (T)(object)ID_STATS_EAT_GRAPE_JUICE;
        if (persistentId == "ID_STATS_FALL_ONTO_FOAM")
            return (T)(object)ID_STATS_FALL_ONTO_FOAM;
        if (persistentId == "ID_STATS_FINISH_BIOME_1")
            return (T)(object)ID_STATS_FINISH_BIOME_1;
        if (persistentId == "ID_STATS_FINISH_BIOME_2")
            return (T)(object)ID_STATS_FINISH_BIOME_2;
        if (persistentId == "ID_STATS_FINISH_BIOME_3")
            return (T)(object)ID_STATS_FINISH_BIOME_3;
        if (persistentId == "ID_STATS_FINISH_BIOME_3_HEALTH_BAD")
            return (T)(object)ID_STATS_FINISH_BIOME_3_HEALTH_BAD;
        if (persistentId == "ID_STATS_FINISH_GAME")
            return (T)(object)ID_STATS_FINISH_GAME;
        if (persistentId == "ID_STATS_FINISH_TREASURE")
            return (T)(object)ID_STATS_FINISH_TREASURE;
        if (persistentId == "ID_STATS_GET_STICKY_BOMB_STUCK")
            return (T)(object)ID_STATS_GET_STICKY_BOMB_STUCK;
        if (persistentId == "ID_STATS_HEAL")
            return (T)(object)ID_STATS_HEAL;
        if (persistentId == "ID_STATS_HEAL_END")
            return (T)(object)ID_STATS_HEAL_END;
        if (persistentId == "ID_STATS_OPEN_PACKAGES")
            return (T)(object)ID_STATS_OPEN_PACKAGES;
        if (persistentId == "ID_STATS_OPEN_PACKAGES_PER_RUN")
            return (T)(object)ID_STATS_OPEN_PACKAGES_PER_RUN;
        if (persistentId == "ID_STATS_PLAYERS_CAUGHT")
            return (T)(object)ID_STATS_PLAYERS_CAUGHT;
        if (persistentId == "ID_STATS_PLAYERS_CAUGHT_PER_RUN")
            return (T)(object)ID_STATS_PLAYERS_CAUGHT_PER_RUN;
        if (persistentId == "ID_STATS_PROGRESSION_1")
            return (T)(object)ID_STATS_PROGRESSION_1;
        if (persistentId == "ID_STATS_PROGRESSION_2")
            return (T)(object)ID_STATS_PROGRESSION_2;
        if (persistentId == "ID_STATS_PROGRESSION_3")
            return (T)(object)ID_STATS_PROGRESSION_3;
        if (persistentId == "ID_STATS_PROGRESSION_4")
            return (T)(object)ID_STATS_PROGRESSION_4;
        if (persistentId == "ID_STATS_PROGRESSION_5")
            return (T)(object)ID_STATS_PROGRESSION_5;
        if (persistentId == "ID_STATS_PROGRESSION_6")
            return (T)(object)ID_STATS_PROGRESSION_6;
        if (persistentId == "ID_STATS_PROGRESSION_7")
            return (T)(object)ID_STATS_PROGRESSION_7;
        if (persistentId == "ID_STATS_REVIVE_PLAYERS_DIRECT")
            return (T)(object)ID_STATS_REVIVE_PLAYERS_DIRECT;
        if (persistentId == "ID_STATS_REVIVE_PLAYERS_DIRECT_PER_RUN")
            return (T)(object)ID_STATS_REVIVE_PLAYERS_DIRECT_PER_RUN;
        if (persistentId == "ID_STATS_REVIVE_PLAYERS_STATUE")
            return (T)(object)ID_STATS_REVIVE_PLAYERS_STATUE;
        if (persistentId == "ID_STATS_THROW_FLARES")
            return (T)(object)ID_STATS_THROW_FLARES;
        // The key is the property name even though its file name has an extra segment.
        if (persistentId == "ID_STATS_ANY_PLAYER_ATE")
            return (T)(object)ID_STATS_ANY_PLAYER_ATE;
        if (persistentId == "ID_STATS_TOTAL_DEATHS")
            return (T)(object)ID_STATS_TOTAL_DEATHS;
        if (persistentId == "ID_STATS_TOTAL_WINS")
            return (T)(object)ID_STATS_TOTAL_WINS;
        if (persistentId == "ID_STATS_WIN_FAST")
            return (T)(object)ID_STATS_WIN_FAST;
        if (persistentId == "ID_STATS_WORM_CHASE_AWAY")
            return (T)(object)ID_STATS_WORM_CHASE_AWAY;
        if (persistentId == "ID_STATS_WORM_HIT")
            return (T)(object)ID_STATS_WORM_HIT;
        // Reached for any string that matched none of the tests, including null, the empty string
        // or a differently cased name. For a class or interface T the result is null, so callers
        // need to check it before use.
        return default(T);
    }
    /// <summary>
    /// Returns every entry in declaration order, 213 in all: indices 0 to 164 come from
    /// data/cosmetics and 165 to 212 from data/stats. Building the array reads each property, so
    /// the first call loads every resource not yet loaded, in array order; later calls reuse the
    /// cached references.
    /// </summary>
    public static IPersistentId[] GetAllPersistendIds()
    {
        // A new array is built on every call, so a caller may sort or overwrite its copy without
        // touching the cache or other callers' arrays. An entry whose load returned null appears
        // as a null element, and that load is tried again the next time the array is built.
        return new IPersistentId[]
        {
            COSMETIC_DEFAULT_EARS,
            COSMETIC_DEFAULT_EYEBROWS,
            COSMETIC_DEFAULT_EYELIDS,
            COSMETIC_DEFAULT_EYES,
            COSMETIC_DEFAULT_HAT,
            COSMETIC_DEFAULT_NOSE,
            COSMETIC_DEFAULT_PICKAXE,
            COSMETIC_DEFAULT_SHIRT,
            COSMETIC_DEFAULT_TEETH,
            COSMETIC_EARS_02,
            COSMETIC_EARS_03,
            COSMETIC_EARS_04,
            COSMETIC_EARS_05,
            COSMETIC_EARS_06,
            COSMETIC_EARS_07,
            COSMETIC_EARS_08,
            COSMETIC_EARS_09,
            COSMETIC_EARS_10,
            COSMETIC_EARS_11,
            COSMETIC_EARS_12,
            COSMETIC_EARS_13,
            COSMETIC_EARS_14,
            COSMETIC_EYEBROWS_02,
            COSMETIC_EYEBROWS_03,
            COSMETIC_EYEBROWS_04,
            COSMETIC_EYEBROWS_05,
            COSMETIC_EYEBROWS_06,
            COSMETIC_EYEBROWS_07,
            COSMETIC_EYEBROWS_08,
            COSMETIC_EYEBROWS_09,
            COSMETIC_EYEBROWS_10,
            COSMETIC_EYEBROWS_11,
            COSMETIC_EYEBROWS_12,
            COSMETIC_EYEBROWS_13,
            COSMETIC_EYEBROWS_14,
            COSMETIC_EYELIDS_02,
            COSMETIC_EYELIDS_03,
            COSMETIC_EYELIDS_04,
            COSMETIC_EYELIDS_05,
            COSMETIC_EYELIDS_06,
            COSMETIC_EYELIDS_07,
            COSMETIC_EYELIDS_08,
            COSMETIC_EYELIDS_09,
            COSMETIC_EYELIDS_10,
            COSMETIC_EYELIDS_11,
            COSMETIC_EYELIDS_12,
            COSMETIC_EYELIDS_13,
            COSMETIC_EYELIDS_14,
            COSMETIC_EYELIDS_15,
            COSMETIC_EYELIDS_16,
            COSMETIC_EYES_02,
            COSMETIC_EYES_03,
            COSMETIC_EYES_04,
            COSMETIC_EYES_05,
            COSMETIC_EYES_06,
            COSMETIC_EYES_07,
            COSMETIC_EYES_08,
            COSMETIC_EYES_09,
            COSMETIC_EYES_10,
            COSMETIC_EYES_11,
            COSMETIC_EYES_12,
            COSMETIC_EYES_13,
            COSMETIC_EYES_14,
            COSMETIC_EYES_15,
            COSMETIC_EYES_16,
            COSMETIC_EYES_17,
            COSMETIC_EYES_18,
            COSMETIC_EYES_19,
            COSMETIC_EYES_20,
            COSMETIC_EYES_21,
            COSMETIC_HAT_02,
            COSMETIC_HAT_03,
            COSMETIC_HAT_04,
            COSMETIC_HAT_05,
            COSMETIC_HAT_06,
            COSMETIC_HAT_07,
            COSMETIC_HAT_08,
            COSMETIC_HAT_09,
            COSMETIC_HAT_10,
            COSMETIC_HAT_11,
            COSMETIC_HAT_12,
            COSMETIC_HAT_PIXEL,
            COSMETIC_HAT_14,
            COSMETIC_HAT_15,
            COSMETIC_HAT_16,
            COSMETIC_HAT_17,
            COSMETIC_HAT_18,
            COSMETIC_HAIR_01,
            COSMETIC_HAT_DEMO,
            COSMETIC_HAT_SUPPORTER,
            COSMETIC_HAT_TRACKER_CAUGHT,
            COSMETIC_HAT_TRACKER_DEATHS,
            COSMETIC_HAT_TRACKER_WINS,
            COSMETIC_NOSE_02,
            COSMETIC_NOSE_03,
            COSMETIC_NOSE_04,
            COSMETIC_NOSE_05,
            COSMETIC_NOSE_06,
            COSMETIC_NOSE_07,
            COSMETIC_NOSE_08,
            COSMETIC_NOSE_09,
            COSMETIC_NOSE_10,
            COSMETIC_NOSE_11,
            COSMETIC_NOSE_12,
            COSMETIC_NOSE_13,
            COSMETIC_NOSE_14,
            COSMETIC_NOSE_15,
            COSMETIC_NOSE_16,
            COSMETIC_NOSE_17,
            COSMETIC_NOSE_18,
            COSMETIC_NOSE_19,
            COSMETIC_PICKAXE_BALLOON,
            COSMETIC_PICKAXE_AXE,
            COSMETIC_PICKAXE_PIXEL,
            COSMETIC_PICKAXE_KING,
            COSMETIC_PICKAXE_SQUEAKYHAMMER,
            COSMETIC_PICKAXE_MAGICAL,
            COSMETIC_PICKAXE_ANKER,
            COSMETIC_PICKAXE_SCYTHE,
            COSMETIC_PICKAXE_10,
            COSMETIC_SHIRT_02,
            COSMETIC_SHIRT_03,
            COSMETIC_SHIRT_04,
            COSMETIC_SHIRT_05,
            COSMETIC_SHIRT_06,
            COSMETIC_SHIRT_07,
            COSMETIC_SHIRT_08,
            COSMETIC_SHIRT_09,
            COSMETIC_SHIRT_10,
            COSMETIC_SHIRT_11,
            COSMETIC_SHIRT_12,
            COSMETIC_SHIRT_13,
            COSMETIC_SHIRT_14,
            COSMETIC_SHIRT_15,
            COSMETIC_SHIRT_16,
            COSMETIC_SHIRT_PIXEL,
            COSMETIC_SHIRT_18,
            COSMETIC_SHIRT_19,
            COSMETIC_SHIRT_20,
            COSMETIC_SHIRT_21,
            COSMETIC_SHIRT_22,
            COSMETIC_SHIRT_23,
            COSMETIC_SHIRT_24,
            COSMETIC_SHIRT_25,
            COSMETIC_SHIRT_CREATOR_BADGER,
            COSMETIC_SHIRT_CREATOR_BE_KINDER,
            COSMETIC_SHIRT_CREATOR_ALARIC,
            COSMETIC_SHIRT_CREATOR_OURDA,
            COSMETIC_SHIRT_DEMO,
            COSMETIC_SHIRT_SUPPORTER,
            COSMETIC_SHIRT_SUPPORTER_FINE,
            COSMETIC_TEETH_02,
            COSMETIC_TEETH_03,
            COSMETIC_TEETH_04,
            COSMETIC_TEETH_05,
            COSMETIC_TEETH_06,
            COSMETIC_TEETH_07,
            COSMETIC_TEETH_08,
            COSMETIC_TEETH_09,
            COSMETIC_TEETH_10,
            COSMETIC_TEETH_11,
            COSMETIC_TEETH_12,
            COSMETIC_TEETH_13,
            COSMETIC_TEETH_14,
            COSMETIC_TEETH_15,
            ID_STATS_BALL_FOR_DOG,
            ID_STATS_BAT_HIT,
            ID_STATS_CATCH_PLAYER,
            ID_STATS_CHALLENGE_WIN,
            ID_STATS_CHEESE_STRINGS,
            ID_STATS_COLLECT_GOLD,
            ID_STATS_DAMAGE,
            ID_STATS_DEATHS,
            ID_STATS_DEMO_WIN_FAST,
            ID_STATS_DEMO_WIN_NO_EATING,
            ID_STATS_DESCEND_1,
            ID_STATS_DESCEND_2,
            ID_STATS_DESCEND_3,
            ID_STATS_DIE_BY_EXPLOSION,
            ID_STATS_DURATION,
            ID_STATS_EAT_FREEZE_POP,
            ID_STATS_EAT_GRAPE_JUICE,
            ID_STATS_FALL_ONTO_FOAM,
            ID_STATS_FINISH_BIOME_1,
            ID_STATS_FINISH_BIOME_2,
            ID_STATS_FINISH_BIOME_3,
            ID_STATS_FINISH_BIOME_3_HEALTH_BAD,
            ID_STATS_FINISH_GAME,
            ID_STATS_FINISH_TREASURE,
            ID_STATS_GET_STICKY_BOMB_STUCK,
            ID_STATS_HEAL,
            ID_STATS_HEAL_END,
            ID_STATS_OPEN_PACKAGES,
            ID_STATS_OPEN_PACKAGES_PER_RUN,
            ID_STATS_PLAYERS_CAUGHT,
            ID_STATS_PLAYERS_CAUGHT_PER_RUN,
            ID_STATS_PROGRESSION_1,
            ID_STATS_PROGRESSION_2,
            ID_STATS_PROGRESSION_3,
            ID_STATS_PROGRESSION_4,
            ID_STATS_PROGRESSION_5,
            ID_STATS_PROGRESSION_6,
            ID_STATS_PROGRESSION_7,
            ID_STATS_REVIVE_PLAYERS_DIRECT,
            ID_STATS_REVIVE_PLAYERS_DIRECT_PER_RUN,
            ID_STATS_REVIVE_PLAYERS_STATUE,
            ID_STATS_THROW_FLARES,
            ID_STATS_ANY_PLAYER_ATE,
            ID_STATS_TOTAL_DEATHS,
            ID_STATS_TOTAL_WINS,
            ID_STATS_WIN_FAST,
            ID_STATS_WORM_CHASE_AWAY,
            ID_STATS_WORM_HIT
        };
    }
}
