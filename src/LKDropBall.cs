/*
 * Plays this object's AudioSource on every 2D collision.
 */
using UnityEngine;

public class LKDropBall : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D other)
    {
        GetComponent<AudioSource>().Play();
    }
}
