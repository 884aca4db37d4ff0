/*
 * While _KeepMoving is set, turns the RectTransform cached in Start by theAng degrees on z each
 * frame.
 */
using UnityEngine;

public class LiteRotateUI : MonoBehaviour
{
    public bool _KeepMoving;

    public float theAng = -10.0f;

    RectTransform myRect;

    void Start()
    {
        myRect = GetComponent<RectTransform>();
    }

    void Update()
    {
        if (_KeepMoving)
        {
            // The x and y rotation are set to 0 on every turn.
            myRect.eulerAngles = new Vector3(0, 0, myRect.eulerAngles.z + theAng);
        }
    }
}
