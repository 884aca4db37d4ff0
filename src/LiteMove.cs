/*
 * Tweens this object's RectTransform anchored position to theDestination over the given time, then
 * fires _EVAtEndMove once that time has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class LiteMove : MonoBehaviour {

    public Vector2 theDestination;
    public UnityEvent _EVAtEndMove;

    public void CallToMove(float theDura) {

        StartCoroutine(MakeTheMove(theDura));

    }

    IEnumerator MakeTheMove(float dura) {
        RectTransform myRect = GetComponent<RectTransform>();

        myRect.DOAnchorPos(theDestination, dura);

        // Waiting the same duration as the tween makes the event fire about when the move
        // finishes.
        yield return new WaitForSeconds(dura);

        if (_EVAtEndMove != null) {
            _EVAtEndMove.Invoke();
        }


    }

}
