/*
 * Sends PickAStage with stID to lvControl through SendMessage, so the receiving method need not be
 * public.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageItem : MonoBehaviour {

    public int stID;
    public Text myNumber;
    public GameObject lvControl;

    const string _MSGPick = "PickAStage";
    public void PickMe() {

        lvControl.SendMessage(_MSGPick, stID);

    }
}
