/*
 * Runs a timed song-title quiz in which one song plays and the player picks its title from the
 * option buttons. LetInit shuffles the song IDs once, and qCount walks through that order across
 * questions, wrapping at the end. UserAnswer is gated by canPick, so only one answer counts per
 * question. AfterAnswer then either completes the stage at 10 correct answers or asks the next
 * question. onTimeUp stops play and reports failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HMPitch : MonoBehaviour
{
    public HMControl hControl;
    public GameObject myUI;
    public GameObject myPregame, myPlayArea;

    private AudioSource mPlayer;
    
    public Image[] _ABacks;
    public Text[] _ATxt;
    public Color[] _Clr;
    
    /// <summary>
    /// Correct answers in the current attempt. It is reset by CallToPlay but not by LetInit.
    /// </summary>
    private int correctCount;

    /// <summary>
    /// Index into rdID for the current question. It is not reset between attempts, so a retry
    /// continues the same shuffled order.
    /// </summary>
    private int qCount;
    private bool wePlaying;
    private bool imInit;

    private bool canPick;
    /// <summary>
    /// Shuffled permutation of song IDs that gives the question order.
    /// </summary>
    private int[] rdID;
    
    /// <summary>
    /// Title that counts as correct. Answers are checked by comparing strings, not indexes.
    /// </summary>
    private string _CorrectName;
    private List<string> _OptionsText;
    
    public Text correctTxt;
    public TimerControl theTimer;
    






    public void CallToPlay()
    {
        if (!imInit) LetInit();
        correctCount = 0;
        correctTxt.text = "correct: " + correctCount.ToString();
        myPregame.SetActive(true);
        myPlayArea.SetActive(false);
        myUI.SetActive(true);
    }
    
    public void ClickStartGame()
    {
        myPregame.SetActive(false);
        // Starts a 35-unit countdown on theTimer alongside the questions.
        theTimer.StartCountDown(35);
        wePlaying = true;
        myPlayArea.SetActive(true);
        MakeAQuestion();
    }

    /// <summary>
    /// Builds a question only while wePlaying is true, so no new question appears after time runs
    /// out.
    /// </summary>
    private void MakeAQuestion()
    {
        if (wePlaying)
        {
            _CorrectName = SongLib.SongList[rdID[qCount]];

            List<string> _OthersTxt = new List<string>();
            for (int i = 0; i < SongLib.SongList.Length; i++)
                if (SongLib.SongList[i] != _CorrectName) _OthersTxt.Add(SongLib.SongList[i]);

            _OthersTxt = RandomizeGlobal.shuffleListString(_OthersTxt);
            _OptionsText = new List<string>();
            _OptionsText.Add(_CorrectName);
            // Adds distractors until there is one option per button. This needs more distractors
            // than buttons, because reading starts at index 1.
            for (int i = 1; i < _ABacks.Length; i++)
            {
                _OptionsText.Add(_OthersTxt[i]);
            }

            _OptionsText = RandomizeGlobal.shuffleListString(_OptionsText);
            for (int i = 0; i < _OptionsText.Count; i++)
            {
                _ABacks[i].color = _Clr[0];
                _ATxt[i].text = _OptionsText[i];
            }

            // Loads the clip by the same "Songs/s" + ID path that SongLib.ASongFromResource uses.
            mPlayer.clip = (Resources.Load("Songs/s" + rdID[qCount]) as AudioClip);
            mPlayer.Play();

            canPick = true;
        }
    }

    /// <summary>
    /// pik is an option button index. Only the first tap per question counts, because canPick is
    /// cleared at once.
    /// </summary>
    public void UserAnswer(int pik)
    {
        if (canPick)
        {
            canPick = false;
            mPlayer.Stop();

            if (_OptionsText[pik] == _CorrectName)
            {
                _ABacks[pik].color = _Clr[1];
                correctCount++;
                correctTxt.text = "correct: " + correctCount.ToString();
            }
            else
            {
                _ABacks[pik].color = _Clr[2];
            }
            
            StartCoroutine(AfterAnswer());
        }
    }

    private IEnumerator AfterAnswer()
    {
        yield return new WaitForSeconds(0.3f);
        
        // Ten correct answers finish the stage. Wrong answers are not counted, and only the timer
        // can end the stage in failure.
        if (correctCount >= 10)
        {
            myUI.SetActive(false);
            hControl.CompleteAStage();
        }
        else
        {
            qCount++;
            // Wraps to the start of the same shuffled order once every song has been asked.
            if (qCount >= SongLib.SongList.Length) qCount = 0;

            MakeAQuestion();
        }
    }

    /// <summary>
    /// Ends the stage as a failure. It clears wePlaying and canPick so that no later question or
    /// answer can go through.
    /// </summary>
    private void onTimeUp()
    {
        //HAVE TO RESTART THIS LEVEL.
        wePlaying = false;
        canPick = false;
        mPlayer.Stop();
        myUI.SetActive(false);
        hControl.WhenFail();
    }

    private void LetInit()
    {
        // Uses the AudioSource already on this object and does not add one.
        mPlayer = GetComponent<AudioSource>();
        rdID = RandomizeGlobal.CreatAnSimpleIntArray(SongLib.SongList.Length);
        rdID = RandomizeGlobal.ShuffleInt(rdID);
        qCount = 0;
        canPick = false;
        correctTxt.text = "correct: " + correctCount.ToString();
        imInit = true;
    }
}
