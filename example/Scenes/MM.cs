// The scene LEV1, as the scene file would hold it.
using UnityEngine;
using static Build;

public static partial class Scenes
{
    public static void MM()
    {
        Stage();
    }
}
