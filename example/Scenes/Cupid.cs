// The scene LEV0, as the scene file would hold it.
using UnityEngine;
using static Build;

public static partial class Scenes
{
    public static void Cupid()
    {
        Stage();
    }
}
