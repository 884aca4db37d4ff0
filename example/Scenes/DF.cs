// The scene LEV3, as the scene file would hold it.
using UnityEngine;
using static Build;

public static partial class Scenes
{
    public static void DF()
    {
        Stage();
    }
}
