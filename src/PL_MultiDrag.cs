/*
 * Keeps a group of PL_Drag items frozen unless every one of them is held at the same time,
 * re-checking each frame while onlyMoveWhenAllTouch is set.
 */
using UnityEngine;

public class PL_MultiDrag : MonoBehaviour {

    public PL_Drag[] myItems;
    public bool onlyMoveWhenAllTouch;

    public void ResetIt() {

        if (onlyMoveWhenAllTouch) {

            foreach (PL_Drag pd in myItems) {

                pd.ChangeDragable(false);

            }



        }

    }


    // Update is called once per frame
    void Update () {

        if (!onlyMoveWhenAllTouch) return;

        // Dragging is enabled only on frames where all items report imTouching, so releasing any
        // one freezes the rest.
        if (AllItemIsTouching()) {

            foreach (PL_Drag pd in myItems) {

                pd.ChangeDragable(true);

            }


        } else {

            foreach (PL_Drag pd in myItems) {

                pd.ChangeDragable(false);

            }



        }
        

	}

    bool AllItemIsTouching() {

        // An empty myItems array counts as all touching.
        bool eachTouch = true;

        for(int i = 0; i < myItems.Length; i++) {

            if (!myItems[i].imTouching) {

                eachTouch = false;
                break;

            }

        }

        return eachTouch;

    }

}
