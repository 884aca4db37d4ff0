/*
 * Handles one tappable tile. A tile showing a letter passes it to PSControl and clears itself;
 * tiles flagged imSongCharacter use ClickOnNameItem, while the others use ClickOnLetterItem and
 * also hide themselves.
 */
using UnityEngine;
using UnityEngine.UI;

public class PSItem : MonoBehaviour {

    public PSControl pControl;
    public Text myCha;
    public bool imSongCharacter;

    public void TapMe() {

        if (myCha.text != string.Empty) {
            if (imSongCharacter) {

                pControl.ClickOnNameItem(myCha.text);
                myCha.text = string.Empty;

            } else {

                pControl.ClickOnLetterItem(myCha.text);
                myCha.text = string.Empty;

                gameObject.SetActive(false);

            }
        }
    }
}
