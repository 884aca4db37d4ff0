/*
 * Plays a first-to-five hand game against a host that picks at random. CallToPlay zeroes both
 * scores and shows the UI. Each UserPick (index 0 to 2) shows both hands, settles the round
 * through ResultDraw, ResultUserWin or ResultUserLose, and sets the host's line. canPick blocks
 * new picks while a round is settled and stays off once either side reaches five. DelayWhenOver
 * then hides the UI after a second and reports the outcome to lControl.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LKRPS : MonoBehaviour {

    public LKControl lControl;

    public GameObject myUI;

    public Image hHand;
    public Image uHand;
    public Text hScore;
    public Text uScore;
    public Text hostTalk;
    /// <summary>
    /// Hand sprites indexed by pick; clForHand is indexed the same way, so both must cover picks 0
    /// to 2.
    /// </summary>
    public Sprite[] _handShapes;

    int hPoint;
    int uPoint;

    bool canPick;

    public Color[] clForHand;

    public AudioClip[] soundFX;

    public void CallToPlay() {
        hPoint = 0;
        uPoint = 0;
        hScore.text = hPoint.ToString();
        uScore.text = uPoint.ToString();
        hostTalk.text = "let's play Kawi Bawi Bo\nget 5 wins to pass";

        hHand.gameObject.SetActive(false);
        uHand.gameObject.SetActive(false);

        myUI.SetActive(true);
        canPick = true;
    }

    public void UserPick(int uPick) {
        if (canPick){
            // Cleared first so that taps during the result are ignored; each result method sets it
            // back unless the match is over.
            canPick = false;

            //show user hand
            uHand.sprite = _handShapes[uPick];
            uHand.color = clForHand[uPick];
            uHand.gameObject.SetActive(true);

            //random HOST hand
            int hPick = Random.Range(0, _handShapes.Length);
            hHand.sprite = _handShapes[hPick];
            hHand.color = clForHand[hPick];
            hHand.gameObject.SetActive(true);

            // Outcome table: 0 beats 2, 1 beats 0 and 2 beats 1, and equal picks draw. For
            // example, user 0 against host 2 calls ResultUserWin.
            if(uPick == 0) {
                if (hPick == 0)ResultDraw();
                else if (hPick == 1) ResultUserLose();
                else if (hPick == 2) ResultUserWin();
            }

            if(uPick == 1) {
                if (hPick == 0) ResultUserWin();
                else if (hPick == 1) ResultDraw();
                else if (hPick == 2) ResultUserLose();
            }

            if(uPick == 2) {
                if (hPick == 0) ResultUserLose();
                else if (hPick == 1) ResultUserWin();
                else if (hPick == 2) ResultDraw();
            }
        }
    }

    /// <summary>
    /// A draw scores nothing, plays soundFX[2] and lets the user pick again at once.
    /// </summary>
    void ResultDraw() {
        GetComponent<AudioSource>().clip = soundFX[2];
        GetComponent<AudioSource>().Play();

        string[] dialogDraw = {"Wow", 
                               "It's draw", 
                               "Why do we have same thought",
                               "Hey, that's weird"};
        hostTalk.text = dialogDraw[Random.Range(0, dialogDraw.Length)];

        canPick = true;
    }
    void ResultUserWin() {
        GetComponent<AudioSource>().clip = soundFX[0];
        GetComponent<AudioSource>().Play();

        string[] dialogUserWin = {"You're good", 
                                  "I didn't see it coming",
                                  "How can you do that",
                                  "Incredible",
                                  "Hmm, you're better than i thought",
                                  "So, you're a good player?",
                                  "I shouldn't pick this game" };
        hostTalk.text = dialogUserWin[Random.Range(0, dialogUserWin.Length)];

        uPoint += 1;
        uScore.text = uPoint.ToString();
        
        // With 4 wins, a fifth win makes uPoint 5 and starts DelayWhenOver(true) while canPick
        // stays false.
        if (uPoint >= 5)
        {
            StartCoroutine(DelayWhenOver(true));
        }
        else
        {
            canPick = true;
        }
    }
    void ResultUserLose() {
        GetComponent<AudioSource>().clip = soundFX[1];
        GetComponent<AudioSource>().Play();

        string[] dialogUserLose = {"Haha, I win",
                                   "I'm lucky and i know it",
                                   "Do you know that I know what you are thinking",
                                   "Daebak",
                                   "Yeah!",
                                   "Am I badass ^^",
                                   "You'll never beat me in this game" };
        hostTalk.text = dialogUserLose[Random.Range(0, dialogUserLose.Length)];

        hPoint += 1;
        hScore.text = hPoint.ToString();

        // Mirrors the win path: the host's fifth point starts DelayWhenOver(false) and input stays
        // locked.
        if (hPoint >= 5)
        {
            StartCoroutine(DelayWhenOver(false));
        }
        else
        {
            canPick = true;
        }
    }


    /// <summary>
    /// Waits one second so the last hands and the host's line stay visible, then hides the UI. It
    /// calls CompleteAStage on a user win and WhenFail otherwise.
    /// </summary>
    IEnumerator DelayWhenOver(bool uWin)
    {
        yield return new WaitForSeconds(1f);

        myUI.SetActive(false);
        if (uWin)
        {
            lControl.CompleteAStage();
        }
        else
        {
            lControl.WhenFail();
        }
    }
}
