/*
 * Compares an input field's text with theRes ignoring case, firing _EVComplete on a match and
 * _EVWrong otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PL_Input : MonoBehaviour {

    public UnityEvent _EVComplete,_EVWrong;

    public InputField theIP;
    public string theRes;


    public void ClickSubmit() {

        // Both sides are lowered, so "Abc" matches "aBC"; surrounding spaces still count.
        string inStr = theIP.text.ToLower();

        if (inStr == theRes.ToLower()) {

            if (_EVComplete != null) {

                _EVComplete.Invoke();

            }

        } else {

            if (_EVWrong != null) {

                _EVWrong.Invoke();

            }

        }

    }

}
