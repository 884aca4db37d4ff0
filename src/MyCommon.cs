/*
 * Static values shared across scenes: the current game, object names and a creation flag.
 */
using UnityEngine;

public class MyCommon {

    public static int playingGame;

    public static string _AdObjectName = "Adnetworks";
    public static string _PromoObjectName = "MyPromotion";

    public static bool _CreatedGlobalOBJ;
}
