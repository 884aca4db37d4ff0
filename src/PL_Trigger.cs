/*
 * Treats any 2D collider whose GameObject is listed in correctOnes as correct: on entry it marks
 * that object's PL_Drag reachedPlace true, fires _EVEnterCorrect and can deactivate the object,
 * and on exit it clears reachedPlace and fires _EVExitCorrect; other colliders fire the wrong
 * events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PL_Trigger : MonoBehaviour
{
    public GameObject[] correctOnes;

    public bool hideReached;

    public UnityEvent _EVEnterCorrect;
    public UnityEvent _EVEnterWrong;

    public UnityEvent _EVExitCorrect;
    public UnityEvent _EVExitWrong;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (YesItsTheCorrect(other))
        {
            if (other.gameObject.GetComponent<PL_Drag>() != null)
            {
                // This is set before the event, so listeners already see the new value.
                other.gameObject.GetComponent<PL_Drag>().reachedPlace = true;
            }
            
            if (_EVEnterCorrect != null) { _EVEnterCorrect.Invoke(); }

            if (hideReached) { other.gameObject.SetActive(false); }
        }
        else
        {
            if (_EVEnterWrong != null) { _EVEnterWrong.Invoke(); }
        }
        
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (YesItsTheCorrect(other))
        {
            if (other.gameObject.GetComponent<PL_Drag>() != null)
            {
                other.gameObject.GetComponent<PL_Drag>().reachedPlace = false;
            }

            if (_EVExitCorrect != null) { _EVExitCorrect.Invoke(); }
        }
        else
        {
            if (_EVExitWrong != null) { _EVExitWrong.Invoke(); }
        }
        
    }

    private bool YesItsTheCorrect(Collider2D thatCL)
    {
        // Compares GameObject references, not names; an empty correctOnes makes every collider
        // wrong.
        bool reT = false;

        for (int i = 0; i < correctOnes.Length; i++)
        {
            if (thatCL.gameObject == correctOnes[i])
            {
                reT = true;
                break;
            }
        }

        return reT;
    }

}
