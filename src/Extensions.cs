/*
 * Adds an in-place random shuffle to any list, swapping each slot from the end backward with a
 * randomly chosen earlier or same slot.
 */
using System;
using System.Collections.Generic;

public static class Extensions
{
    public static void Shuffle<T>(this IList<T> p_list)
    {
        System.Random rnd = new System.Random();
        int n = p_list.Count;
        while (n > 1) 
		{                  
            n--;                 
            // k ranges from 0 to n inclusive, so an element may stay put.
            int k = rnd.Next(n + 1); 
            T value = p_list[k];         
            p_list[k] = p_list[n];       
            p_list[n] = value;
        }
    }
}
