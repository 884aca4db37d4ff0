/*
 * Tap-counting puzzle whose displayed count jumps one ahead of the real count at a randomly chosen
 * tap, while ClickDone checks the real count against _TargetAmount.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PL_TapCount : MonoBehaviour {

    public UnityEvent _EVComplete,_EVWrong;

    public int _TargetAmount, _CurrentTap,_WrongIndex,_WrongCount;

    public Text theTalk;

    public void ResetAtStart() {

        // Integer Random.Range excludes its max, so a target of 20 picks a tap from 4 to 15.
        _WrongIndex = Random.Range(4, _TargetAmount - 4);

        _CurrentTap = 0;
        _WrongCount = 0;
        theTalk.text = string.Empty;
    }

    public void ATap() {


        GetComponent<AudioSource>().Play();

        _CurrentTap++;

        _WrongCount++;

        if (_CurrentTap == _WrongIndex) {

            // The extra step makes the display skip one here: with an index of 7, seven taps show
            // 8.
            _WrongCount++;


        }

        theTalk.text = _WrongCount.ToString();
    }

    public void ClickDone() {

        if (_CurrentTap == _TargetAmount) {

            if (_EVComplete != null) {

                _EVComplete.Invoke();
            }

        } else {
            theTalk.text = "wrong";

            if (_EVWrong != null) {

                _EVWrong.Invoke();
            }

            ResetAtStart();
        }

    }

}
