/*
 * Runs a listening round game in which three songs play at once and the player must pick those
 * three titles from a grid of options. LetInit runs once and adds three AudioSources to this
 * object. Each round, MakeANewRound loads one chosen song into each source and fills the option
 * slots. TapAnOptions keeps up to three picks, and ClickSubmit stops the audio and starts
 * RunCheckin. RunCheckin scores the picks and then starts the next round, reports success to
 * hControl, or reports failure once the goal can no longer be reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HMCocktail : MonoBehaviour
{
    public HMControl hControl;
    public GameObject myUI;
    public GameObject myPregame;
    public GameObject myPlayArea;

    private AudioSource[] mPlayers;
    public AudioClip[] soundFX;

    private bool imInit;
    private bool checkin;

    /// <summary>
    /// Correct picks needed to pass. Each round holds three correct songs, so totalRound rounds
    /// give at most 15.
    /// </summary>
    private int goal = 8;
    private int totalRound = 5;

    /// <summary>
    /// Position in rdArray where the next round takes its three songs. It is reset to 0 to start a
    /// fresh shuffled pass.
    /// </summary>
    private int songCount;

    /// <summary>
    /// Number of options selected right now. TapAnOptions keeps it between 0 and 3.
    /// </summary>
    private int pCount;
    private int theScore;
    private int roundCount;
    
    /// <summary>
    /// Titles indexed by song ID, taken from SongLib.SongList in LetInit.
    /// </summary>
    private string[]    theLib;
    /// <summary>
    /// A shuffled permutation of all song IDs, used in order so that songs don't repeat within one
    /// pass.
    /// </summary>
    private int[]       rdArray;
    /// <summary>
    /// Option slot indexes, not song IDs, that hold this round's correct songs. RunCheckin compares
    /// slot indexes against it.
    /// </summary>
    private int[]       correctPicks;
    
    private bool[]  _Picked;
    public Image[]  _OBack, _OLines;
    public Text[]   _OName;

    /// <summary>
    /// Song ID shown in each option slot: the three correct songs plus three others, in shuffled
    /// order.
    /// </summary>
    private List<int> _OpIDs;
    public GameObject[] _OCorrect;
    public GameObject[] _OWrong;
    public Text scoreText, rTxt;

    public Color[] _CLForBack;
    public GameObject _STRound, _STSubmit, _STCheck;


    



    public void CallToPlay()
    {
        // Sets up the audio sources only on the first call, so repeat plays reuse the same three
        // sources.
        if (!imInit) LetInit();

        myPregame.SetActive(true);
        myPlayArea.SetActive(false);
        myUI.SetActive(true);
    }

    /// <summary>
    /// Resets score and counters, so a new game always starts from round 1 with a reshuffled song
    /// order.
    /// </summary>
    public void ClickStartGame()
    {
        myPregame.SetActive(false);
        roundCount = 0;
        songCount = 0;
        theScore = 0;
        scoreText.text = "correct: " + theScore.ToString();
        StartCoroutine(MakeANewRound());
    }

    private IEnumerator MakeANewRound()
    {
        // A short pause before the new round is built and shown.
        yield return new WaitForSeconds(0.5f);


        // Wraps when fewer than three unused songs would be left. Example with 10 titles:
        // songCount 6 gives 9, which is below 10, so IDs at positions 6–8 are used; next time 9
        // gives 12, which is 10 or more, so the pass restarts.
        if(songCount+3 >= theLib.Length)
        {
            //REACH THE LIST END.
            songCount = 0;
        }
        // Reshuffles only at the start of a pass, so each song is correct at most once per pass.
        if (songCount == 0)
        {
            //Currently the first round.
            //CREATE REANDOM LIST FOR GAME ONCE
            rdArray = RandomizeGlobal.CreatAnSimpleIntArray(theLib.Length);
            rdArray = RandomizeGlobal.ShuffleInt(rdArray);
        }
        int[] crrIDs = new int[3];
        for(int a=0;a<3;a++)
        {
            crrIDs[a] = rdArray[songCount];
            songCount++;
        }

        // Collects every ID that is not correct this round. This needs at least three such IDs for
        // otIDs[c] below.
        List<int> otIDs = new List<int>();
        for (int b=0;b<theLib.Length;b++)
        {
            if (!aCorrectSong(b,crrIDs))
            {
                otIDs.Add(b);
            }
        }
        otIDs = RandomizeGlobal.ShuffleListInt(otIDs);

        _OpIDs = new List<int>();
        // Pairs each correct song with one distractor, and gives each of the three sources one
        // correct clip, so playing all three sources mixes exactly the three answers.
        for(int c=0;c<crrIDs.Length;c++)
        {
            _OpIDs.Add(crrIDs[c]);
            _OpIDs.Add(otIDs[c]);
            
            mPlayers[c].clip = SongLib.ASongFromResource(crrIDs[c]);
        }
        _OpIDs = RandomizeGlobal.ShuffleListInt(_OpIDs);



        // Fills every slot from _OpIDs, so there can be at most six slots. While doing so it
        // resets each slot's look and records which slots hold correct songs.
        correctPicks = new int[crrIDs.Length];
        int correctPickCount = 0;
        for (int g = 0; g < _OBack.Length; g++)
        {
            _OBack[g].color = _CLForBack[0];
            _OLines[g].color = _CLForBack[0];
            _OName[g].text = theLib[_OpIDs[g]];
            _OCorrect[g].SetActive(false);
            _OWrong[g].SetActive(false);
            
            for(int h=0;h<crrIDs.Length;h++)
            {
                if (_OpIDs[g] == crrIDs[h])
                {
                    correctPicks[correctPickCount] = g;
                    correctPickCount++;
                    MyUtils._DebugOnEditor("Correct Pick = " + g.ToString());

                    break;
                }
            }
        }

        // Waits for the frame to finish before play state is reset and the play area is shown.
        yield return new WaitForEndOfFrame();

        pCount = 0;
        ResetMyPicks();
        checkin = false;
        ShowPlayStatus(0);
        CallMusic(true);
        myPlayArea.SetActive(true);
    }
    
    /// <summary>
    /// Toggles the selection of option oID. It is ignored while answers are being checked.
    /// </summary>
    public void TapAnOptions(int oID)
    {
        if (!checkin)
        {
            if(_Picked[oID])
            {
                _OBack[oID].color = _CLForBack[0];
                _OLines[oID].color = _CLForBack[0];

                pCount--;
                ShowPlayStatus(0);
                _Picked[oID] = false;
            }
            else
            {
                // A fourth selection is refused. Reaching exactly three shows the submit state,
                // and deselecting any slot goes back to the plain round state.
                if (pCount < 3)
                {
                    _OBack[oID].color = _CLForBack[1];
                    _OLines[oID].color = _CLForBack[1];

                    pCount++;
                    _Picked[oID] = true;
                    if (pCount == 3)
                    {
                        ShowPlayStatus(1);
                    }
                }
            }

            
        }
    }
    
    public void ClickPlayAllMusic()
    {
        CallMusic(true);
    }

    public void ClickSubmit()
    {
        //SUBMIT YOUR PICKS
        CallMusic(false);
        StartCoroutine(RunCheckin());
    }
    /// <summary>
    /// Reveals each slot in turn. Correct slots get colour 2 and their song plays alone for 2
    /// seconds on source 0. Wrong slots get colour 3, with a failure sound if picked. checkin stays
    /// true until the next round, which blocks further taps.
    /// </summary>
    private IEnumerator RunCheckin()
    {
        ShowPlayStatus(2);

        checkin = true;
        yield return new WaitForSeconds(0.5f);
        for(int i=0;i<_OName.Length;i++)
        {
            // correctPicks holds slot indexes, so i is passed as a slot index here and not as a
            // song ID.
            bool crr = aCorrectSong(i,correctPicks);
            if(crr)
            {
                _OBack[i].color = _CLForBack[2];
                _OLines[i].color = _CLForBack[2];
                
                if (_Picked[i])
                {
                    _OCorrect[i].SetActive(true);
                    theScore++;
                    scoreText.text = "correct: " + theScore.ToString();
                }

                // Overwrites source 0's round clip. This is harmless because MakeANewRound assigns
                // fresh clips before anything plays again.
                mPlayers[0].clip = SongLib.ASongFromResource(_OpIDs[i]);
                mPlayers[0].Play();
                yield return new WaitForSeconds(2);
                mPlayers[0].Stop();
            }
            else
            {
                _OBack[i].color = _CLForBack[3];
                _OLines[i].color = _CLForBack[3];

                if (_Picked[i])
                {
                    _OWrong[i].SetActive(true);
                    mPlayers[0].clip = soundFX[1];
                    mPlayers[0].Play();
                }
                yield return new WaitForSeconds(1);
            }
        }

        if (theScore >= goal)
        {
            //GAME COMPLETE.
            hControl.CompleteAStage();
            myUI.SetActive(false);
        }
        else
        {
            roundCount++;
            // Correct answers still possible in the remaining rounds. Example: after round 3 with
            // score 1, roundCount is 3 and cLeft = (5−3)×3 = 6. Since 1 + 6 = 7 is below 8, the
            // game fails right away instead of playing on.
            int cLeft = (totalRound - roundCount) * 3;
            MyUtils._DebugOnEditor(theScore + " correct. Now is round " + (roundCount + 1).ToString() + "; chanceLeft = " + cLeft);
            if (theScore + cLeft < goal)
            {
                //USER HAS TO RESTART THE GAME.
                hControl.WhenFail();
                myUI.SetActive(false);
            }
            else
            {
                StartCoroutine(MakeANewRound());
            }
        }
    }

    /// <summary>
    /// Linear search that returns true if theID appears in crCheck. Used for both song IDs and slot
    /// indexes.
    /// </summary>
    private bool aCorrectSong(int theID,int[] crCheck)
    {
        bool returnResult = false;
        for(int s=0;s<crCheck.Length;s++)
        {
            if(theID  == crCheck[s])
            {
                returnResult = true;
                break;
            }
        }
        return returnResult;
    }

    /// <summary>
    /// Hides all three status panels and then shows one: 0 for the round label, 1 for submit, 2 for
    /// checking. Any other value leaves all of them hidden.
    /// </summary>
    private void ShowPlayStatus(int pro)
    {
        _STRound.SetActive(false);
        _STCheck.SetActive(false);
        _STSubmit.SetActive(false);

        if(pro==0)
        {
            //PLAY ALL MUSIC & GUESS.
            _STRound.SetActive(true);
            rTxt.text = "ROUND " + (roundCount+1).ToString(); 
        }
        else if(pro==1)
        {
            //FINISH PICK- SUBMIT
            _STSubmit.SetActive(true);
        }
        else if(pro==2)
        {
            //CHECKIN ANSWER
            _STCheck.SetActive(true);
        }
    }


    /// <summary>
    /// Allocates a fresh pick array sized to the slots, so picks never carry over from the previous
    /// round.
    /// </summary>
    private void ResetMyPicks()
    {
        _Picked = new bool[_OBack.Length];
        for (int i = 0; i < _Picked.Length; i++)
        {
            _Picked[i] = false;
        }
    }

    /// <summary>
    /// Starts or stops all three sources together. Playing them at once is what overlaps the three
    /// correct songs.
    /// </summary>
    private void CallMusic(bool toPlay)
    {
        foreach( AudioSource a in mPlayers)
        {
            if (toPlay) a.Play();
            else a.Stop();
        }
    }

    private void LetInit()
    {
        theLib = SongLib.SongList;

        // Three sources, one per correct song in a round, with volume reduced to 0.3 and
        // spatialBlend 0 so playback is 2D.
        mPlayers = new AudioSource[3];
        for(int i=0;i<mPlayers.Length;i++)
        {
            mPlayers[i] = gameObject.AddComponent<AudioSource>();
            mPlayers[i].volume  = 0.3f;
            mPlayers[i].spatialBlend = 0;
            mPlayers[i].playOnAwake = false;
            mPlayers[i].loop = false;
        }

        imInit = true;
    }
}
