/*
 * Builds a code on a text display one key at a time and checks it against theCorrectInput together
 * with a separate flag, firing _EVCorrect or _EVWrong.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class PL_KeyPad : MonoBehaviour {

    public Text iDisplay,chaTalk;
    public UnityEvent _EVCorrect,_EVWrong;

    public bool _OtherCondiMet;

    public string theCorrectInput;

    public void AKeyInput(string theKey) {

        // "_" marks an empty display; it is dropped before the first key so it never becomes part
        // of the code.
        if (iDisplay.text == "_") {

            iDisplay.text = string.Empty;
        }


        iDisplay.text += theKey;

    }

    public void ClickClear() {
        iDisplay.text = "_";
    }

    public void ChangeMyCondition(bool theCondi) {

        _OtherCondiMet = theCondi;

    }

    public void LetsCheck() {

        // The match is exact and case-sensitive, and it fails whenever _OtherCondiMet is false.
        if (_OtherCondiMet && iDisplay.text == theCorrectInput) {

            _EVCorrect.Invoke();
        } else {

            _EVWrong.Invoke();

        }

    }

    public void AWrongInput() {

        chaTalk.text = iDisplay.text + " is not my name :(";

    }

}
