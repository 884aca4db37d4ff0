/*
 * Counts condition hits toward _AmountOfCondi. Once the count is reached, condiMet stays true
 * until ResetCount, and CheckTheCondi reports it through _EVSucces or _EVFail.
 */
using UnityEngine;
using UnityEngine.Events;

public class PL_MultiCondi : MonoBehaviour {

    int condiCount;

    public int _AmountOfCondi;

    public bool condiMet;

    public bool scImmediately;

    public UnityEvent _EVSucces, _EVFail;

    public void ResetCount() {

        condiCount = 0;
        condiMet = false;

    }

    public void MoreCondiMet() {

        condiCount++;

        if (condiCount >= _AmountOfCondi) {

            condiMet = true;

            // With scImmediately set, every call from the target count onward fires success: with
            // an amount of 3, the third and fourth calls both fire.
            if (scImmediately) {
                if (_EVSucces != null) {

                    _EVSucces.Invoke();

                }

            }
        }

    }

    public void CheckTheCondi() {

        if (condiMet) {

            if (_EVSucces != null) {

                _EVSucces.Invoke();

            }


        } else {

            if (_EVFail != null) {

                _EVFail.Invoke();

            }

        }

    }

}
