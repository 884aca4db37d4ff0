/*
 * Moves the object in local space through movePoints in order, looping from the last point back to
 * the first.
 */
using UnityEngine;

public class LiteMoveMulti : MonoBehaviour
{
    public Vector2[] movePoints;

    int moveCount;

    public float theMoveSpeed = 8.0f;

    void Update()
    {
        // Vector2.MoveTowards lands exactly on the point and sets z to 0, so this check turns
        // false on arrival.
        if (transform.localPosition != (Vector3)movePoints[moveCount])
        {
            transform.localPosition = Vector2.MoveTowards(transform.localPosition, movePoints[moveCount], theMoveSpeed * Time.deltaTime);
        }
        else
        {
            moveCount++;

            if (moveCount >= movePoints.Length)
            {
                moveCount = 0;
            }
        }
    }
}
