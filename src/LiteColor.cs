/*
 * Assigns tgColor to theImage's color whenever CallChangeColor is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class LiteColor : MonoBehaviour {

    public Image theImage;
    public Color tgColor;

    public void CallChangeColor() {

        theImage.color = tgColor;

    }

}
