/*
 * Shuffles int arrays, int lists and string lists in place with a Fisher–Yates pass over Unity's
 * Random.Range, each returning the same object it was given; a helper builds the array 0..total-1.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomizeGlobal {

    public static int[] CreatAnSimpleIntArray(int total) {
        int[] theArray = new int[total];
        for (int i = 0; i < total; i++) {
            theArray[i] = i;
        }
        return theArray;
    }

    public static int[] ShuffleInt(int[] theArray) {
        Shuffle(theArray);
        return theArray;
    }

    public static List<int> ShuffleListInt(List<int> theList) {
        Shuffle(theList);
        return theList;
    }

    public static List<string> shuffleListString(List<string> theList) {
        Shuffle(theList);
        return theList;
    }

    static void Shuffle<T>(IList<T> items) {
        for (int i = items.Count - 1; i > 0; i--) {
            // The int overload of Range excludes its max, so r runs 0..i inclusive; for example,
            // i=3 picks from 0 to 3.
            int r = Random.Range(0, i + 1);
            T tmp = items[i];
            items[i] = items[r];
            items[r] = tmp;
        }
    }
}
