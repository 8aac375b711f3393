/*
 * Builds the list 1..count and then shuffles it in place: going down from the last index, each
 * position swaps with a random one at or below it. A count of zero or less gives an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class UniqueRandomNum
{
    /// <summary>
    /// Each of 1 to count once, in random order.
    /// </summary>
    public static List<int> GetRandomList(int count)
    {
        List<int> list = new List<int>();
        for (int i = 1; i <= count; i++)
        {
            list.Add(i);
        }
        for (int i = count - 1; i > 0; i--)
        {
            // The int Range excludes its max, so i + 1 lets an item stay where it is.
            int j = Random.Range(0, i + 1);
            int tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
        return list;
    }
}
