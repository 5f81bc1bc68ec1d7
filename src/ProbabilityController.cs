/*
 * Picks an index by weighted chance: ChoiceRandom reorders bonus items and passes their Percent
 * values to GetRandom, whose result indexes the reordered array.
 */
using System;
using UnityEngine;

public class ProbabilityController
{
    public static int ChoiceRandom(BonusItem[] items)
    {
        // Sorts the caller's array in place in reverse CompareTo order, so the returned index
        // refers to the new order.
        Array.Sort(items, delegate (BonusItem x, BonusItem y)
        {
            return -x.CompareTo(y);
        });

        float[] percents = new float[items.Length];
        for(int i=0;i< items.Length; i++)
        {
            percents[i] = items[i].Percent;
        }

        return GetRandom(percents);
    }

    public static int GetRandom(float[] probability)
    {
        float total = 0f;
        for (int i = 0; i < probability.Length; i++)
        {
            total += probability[i];
        }

        // Example: weights {2,1} give total 3; a value of 0.8 gives 2.4, which exceeds 2 and
        // leaves 0.4, so index 1 is picked.
        float randomPoint = UnityEngine.Random.value * total;

        for (int i = 0; i < probability.Length; i++)
        {
            if (randomPoint <= probability[i])
            {
                return i;
            }

            randomPoint = randomPoint - probability[i];
        }

        // Reached only if float rounding leaves a remainder; an empty array returns -1.
        return probability.Length - 1;
    }

}
