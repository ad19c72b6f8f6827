/*
 * Picks a scene from the exported pool by seeded weighted choice, so the same seed and the same
 * entry weights give the same pick.
 */
using Godot;
using Godot.Collections;

[GlobalClass]
public partial class RandomWeightedDropPool : Resource
{
    [Export()]
    public RandomWeightedScene[] Pool;

    // Get random with seed
    public PackedScene GetRandomScene(ulong seed, DropType type = DropType.Normal)
    {
        int totalWeight = 0;
        foreach (RandomWeightedScene s in Pool)
        {
            totalWeight += s.GetWeight(type);
        }
        Pcg32 masterRandom = new Pcg32(seed);
        int randomNumber = masterRandom.Next(0, totalWeight);

        // Walks the running totals. For example, weights 100 and 50 give totals 100 and 150, so a
        // draw of 120 returns the second scene.
        int n = 0;
        foreach (RandomWeightedScene s in Pool)
        {
            n += s.GetWeight(type);
            if (randomNumber < n)
            {
                return s.Scene;
            }
        }
        return null;
    }
}
