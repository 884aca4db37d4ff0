/*
 * On a 2D trigger entry, fires _EVEnterCorrect when the entering object's name equals correctName,
 * and _EVEnterWrong for any other name.
 */
using UnityEngine;
using UnityEngine.Events;

public class LiteTrigger : MonoBehaviour
{
    public string correctName;

    public UnityEvent _EVEnterCorrect;
    public UnityEvent _EVEnterWrong;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == correctName)
        {
            if (_EVEnterCorrect != null) { _EVEnterCorrect.Invoke(); }
        }
        else
        {
            if (_EVEnterWrong != null) { _EVEnterWrong.Invoke(); }
        }

    }

}
