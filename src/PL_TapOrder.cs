/*
 * Checks taps against _CorrectOrder: each matching tap advances tapCount, plays the attached
 * AudioSource and may hide the object, and the last match fires _EVComplete; ResetIt restarts the
 * sequence and shows every object again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PL_TapOrder : MonoBehaviour
{
    public UnityEvent _EVComplete;
    public UnityEvent _EVAWrong;
    public GameObject[] _CorrectOrder;

    int tapCount;

    public bool stillShowTheTapped;

    public void ResetIt()
    {
        tapCount = 0;

        foreach (GameObject oo in _CorrectOrder)
        {
            oo.SetActive(true);
        }
    }

    public void anObjectTapped(GameObject thatOne)
    {
        // Once the whole sequence is done, taps are ignored until ResetIt runs.
        if (tapCount >= _CorrectOrder.Length) return;

        if (thatOne == _CorrectOrder[tapCount])
        {
            thatOne.SetActive(stillShowTheTapped);
            GetComponent<AudioSource>().Play();

            tapCount++;

            if (tapCount >= _CorrectOrder.Length)
            {
                if (_EVComplete != null) { _EVComplete.Invoke(); }
            }
        }
        else
        {
            // A wrong tap neither advances nor resets progress.
            if (_EVAWrong != null) { _EVAWrong.Invoke(); }
        }
    }

}
