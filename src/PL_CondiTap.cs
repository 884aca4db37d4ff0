/*
 * Fires _SucessTap or _FailTap on each tap, depending on a flag set earlier through ChangeCondi;
 * the flag starts false, so taps fail until it is set.
 */
using UnityEngine;
using UnityEngine.Events;

public class PL_CondiTap : MonoBehaviour {

    bool myConditionMet;

    public UnityEvent _SucessTap, _FailTap;

    public void ChangeCondi(bool cdt) {

        myConditionMet = cdt;

    }

    public void TapMe() {

        if (myConditionMet) {

            if (_SucessTap != null) {

                _SucessTap.Invoke();

            }

        } else {

            if (_FailTap != null) {

                _FailTap.Invoke();

            }

        }

    }

}
