/*
 * Makes a UI object follow the pointer while dragged, optionally locked to one axis. On release it
 * reports success or failure through reachedPlace, which is set from outside, and may tween to a
 * new place and lock, or tween back. imTouching lets PL_MultiDrag see whether the item is held.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.Events;

public class PL_Drag : MonoBehaviour, IBeginDragHandler,IDragHandler,IEndDragHandler {

    public Vector2 pstToGetBack;
    public bool reachedPlace,hMoveOnly,vMoveOnly;
    public bool backToLast = true;

    public UnityEvent _EventNotReach, _EventReach;

    bool dragAble = true;

    public bool toANewPosi;
    public bool imTouching;
    public Vector3 theNewPosi;

    public void ChangeDragable(bool abl) {

        dragAble = abl;

    }

    public void OnBeginDrag(PointerEventData eventData) {

        // Set even when dragging is disabled, so a held item still counts as touching for
        // PL_MultiDrag.
        imTouching = true;

    }

    public void OnDrag(PointerEventData eventData) {

        if (dragAble) {
            // Depth 10 puts the point ten units in front of the main camera.
            Vector3 newPosi = Camera.main.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y, 10f));

            if (hMoveOnly) {
                // With both hMoveOnly and vMoveOnly set, both axes are kept and the object does
                // not move.
                newPosi.y = transform.position.y;
            }

            if (vMoveOnly) {
                newPosi.x = transform.position.x;
            }

            transform.position = newPosi;

        }

    }

    public void OnEndDrag(PointerEventData eventData) {

        imTouching = false;

        if (reachedPlace) {

            if (_EventReach != null) {

                _EventReach.Invoke();

            }

            if (toANewPosi) {

                // The Vector3 is used as an anchored position, so its z is dropped; disabling drag
                // keeps the item where it lands.
                GetComponent<RectTransform>().DOAnchorPos(theNewPosi, 0.5f);

                dragAble = false;

            }

        } else {

            if (_EventNotReach != null) {

                _EventNotReach.Invoke();

            }

            if (backToLast) {

                // pstToGetBack is an anchored position, not the world position that OnDrag writes.
                GetComponent<RectTransform>().DOAnchorPos(pstToGetBack, 0.2f);

            }

           
        }
    }

}
