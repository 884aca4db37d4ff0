/*
 * Runs a quiz in which each song plays backward and the player names it. A wrong answer fails the
 * stage at once, and goal correct answers complete it. MakeAQuestion picks the next title from a
 * shuffled ID order, fills the buttons and starts reversed playback. UserAnswer colours the
 * buttons and starts ShowTheResult, which replays the song forward for 2 seconds before the next
 * step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HMReverse : MonoBehaviour
{
    public HMControl hControl;
    public GameObject myUI;
    public GameObject myPregame, myPlayArea;

    private AudioSource mPlayer;
    /// <summary>
    /// Playback status graphic. It is mirrored horizontally while audio plays reversed and restored
    /// afterward.
    /// </summary>
    public RectTransform plStatus;

    public Image[] _ABacks;
    public Text[] _ATxt;
    public Color[] _Clr;

    private int correctCount;
    /// <summary>
    /// Correct answers needed to complete the stage. One wrong answer ends it.
    /// </summary>
    private int goal = 5;

    /// <summary>
    /// Position in the shuffled order. It persists across attempts, because only LetInit sets it to
    /// 0.
    /// </summary>
    private int qCount;
    private bool imInit;

    private bool canPick;
    private int[] rdID;

    private string _CorrectName;
    private List<string> _OptionsText;

    public Text correctTxt;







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
        myPlayArea.SetActive(true);
        MakeAQuestion();

    }

    private void MakeAQuestion()
    {
        // Wraps at the start, since ShowTheResult increments qCount without bounds.
        if (qCount >= SongLib.SongList.Length) qCount = 0;
        _CorrectName = SongLib.SongList[rdID[qCount]];
        MyUtils._DebugOnEditor("_CorrectName = " + _CorrectName);
        
        List<string> _OthersTxt = new List<string>();
        for (int i = 0; i < SongLib.SongList.Length; i++)
            if (SongLib.SongList[i] != _CorrectName)
                _OthersTxt.Add(SongLib.SongList[i]);

        _OthersTxt = RandomizeGlobal.shuffleListString(_OthersTxt);
        _OptionsText = new List<string>();
        _OptionsText.Add(_CorrectName);
        // One option per button. This reads distractors from index 1, so it needs more distractors
        // than buttons.
        for (int i = 1; i < _ABacks.Length; i++)
        {
            _OptionsText.Add(_OthersTxt[i]);
        }

        _OptionsText = RandomizeGlobal.shuffleListString(_OptionsText);
        for (int i = 0; i < _OptionsText.Count; i++)
        {
            _ABacks[i].color = _Clr[0];
            // Shows the buttons again, because ShowTheResult hides them between questions.
            _ABacks[i].gameObject.SetActive(true);
            _ATxt[i].text = _OptionsText[i];
        }
        
        
        mPlayer.clip    = (Resources.Load("Songs/s" + rdID[qCount]) as AudioClip);
        // Starts 9 seconds into the clip with pitch −1, which makes Unity play backward from there
        // toward the start.
        mPlayer.time    = 9;
        mPlayer.pitch   = -1;
        mPlayer.Play();
        plStatus.localScale = new Vector3(-1, 1, 1);

        canPick = true;

    }

    /// <summary>
    /// Colours the picked button with colour 3, or colour 2 if it is correct, and every other
    /// button with colour 1. The correct option is not separately highlighted when the pick is
    /// wrong.
    /// </summary>
    public void UserAnswer(int pik)
    {
        if (canPick)
        {
            canPick = false;
            mPlayer.Stop();
            
            
            bool crr = false;
            _ABacks[pik].color = _Clr[3];
            if (_OptionsText[pik] == _CorrectName)
            {
                crr = true;
                _ABacks[pik].color = _Clr[2];
            }
            
            for(int i=0;i< _ABacks.Length;i++)
            {
                if(i!=pik) _ABacks[i].color = _Clr[1];
            }

            StartCoroutine(ShowTheResult(crr));
        }
    }

    /// <summary>
    /// Resets time and pitch so the same clip plays forward from the start for 2 seconds, revealing
    /// the answer.
    /// </summary>
    private IEnumerator ShowTheResult(bool crr)
    {
        mPlayer.time = 0;
        mPlayer.pitch = 1;
        mPlayer.Play();
        plStatus.localScale = new Vector3(1, 1, 1);

        yield return new WaitForSeconds(2);
        mPlayer.Stop();
        // Advances even after a wrong answer, so a retry moves on to a new song.
        qCount++;

        if(crr)
        {
            correctCount++;
            correctTxt.text = "correct: " + correctCount.ToString();
            if (correctCount >= goal)
            {
                hControl.CompleteAStage();
            }
            else
            {
                // Hides the buttons during the 0.5 second gap, and MakeAQuestion shows them again.
                for (int i = 0; i < _ABacks.Length; i++)  _ABacks[i].gameObject.SetActive(false);
                yield return new WaitForSeconds(0.5f);
                MakeAQuestion();
            }
        }
        else
        {
            hControl.WhenFail();
        }
    }

    private void LetInit()
    {
        mPlayer = GetComponent<AudioSource>();
        rdID = RandomizeGlobal.CreatAnSimpleIntArray(SongLib.SongList.Length);
        rdID = RandomizeGlobal.ShuffleInt(rdID);
        qCount = 0;
        canPick = false;
        correctTxt.text = "correct: " + correctCount.ToString();
        imInit = true;
    }
}
