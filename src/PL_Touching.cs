/*
 * Tracks whether the pointer is held on this UI object through imBeHolding, and fires _EVMouseDown
 * on press and _EVMouseUp on release; Unity only sends these calls when an EventSystem is in the
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using UnityEngine.EventSystems;

public class PL_Touching : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool imBeHolding;

    public UnityEvent _EVMouseDown;
    public UnityEvent _EVMouseUp;

    public void OnPointerDown(PointerEventData eventData)
    {
        imBeHolding = true;

        if (_EVMouseDown != null) { _EVMouseDown.Invoke(); }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        imBeHolding = false;

        if (_EVMouseUp != null) { _EVMouseUp.Invoke(); }
    }

}
