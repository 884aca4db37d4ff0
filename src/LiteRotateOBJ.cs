/*
 * While _KeepMoving is set, adds theAng degrees to the z Euler angle each frame, a step not scaled
 * by frame time.
 */
using UnityEngine;

public class LiteRotateOBJ : MonoBehaviour
{
    public bool _KeepMoving;

    public float theAng = -10.0f;

    void Update()
    {
        if (_KeepMoving)
        {
            float newZ = transform.eulerAngles.z + theAng;

            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, newZ);
        }
    }
}
