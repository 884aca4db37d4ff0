// The scene LEV6, as the scene file would hold it.
using UnityEngine;
using static Build;

public static partial class Scenes
{
    public static void Trick()
    {
        Stage();
    }
}
