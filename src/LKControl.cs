/*
 * Controls a three-stage level stored as level 2 in saved progress, with the same flow as the
 * other level controllers. Start shows the stage list, PickAStage starts a chosen stage, and
 * PlayAStage hands off to the rock-paper-scissors, card or drop stage by index. The stages call
 * back CompleteAStage or WhenFail.
 */
using UnityEngine;
using UnityEngine.UI;

public class LKControl : MonoBehaviour
{
    public LKRPS        rpsControl;
    public LKCard       cardControl;
    public LKDropGame   dropControl;

    public GameObject _Pregame;
    public GameObject _PlayUI;
    public GameObject _Complete;
    public GameObject _Fail;

    /// <summary>
    /// Shows the stage number counting from 1, for example "stage: 1" for index 0.
    /// </summary>
    public Text stCounter;

    private int stProgress;
    private int currentStage;

    private int stTotal = 3;

    void Start()
    {
        AllContainerHide();
        // Saved progress for level 2, which decides which stage buttons are enabled.
        stProgress = MyUtils.GetProgressOfTheLevel(2);
        _Pregame.SetActive(true);
        _Pregame.GetComponent<LevelPregame>().ShowPregame(stTotal, stProgress);
    }

    /// <summary>
    /// Starts stage sID and hides the stage list.
    /// </summary>
    public void PickAStage(int sID)
    {
        currentStage = sID;
        _Pregame.SetActive(false);
        PlayAStage();
    }

    public void PlayAStage()
    {
        stCounter.text = "stage: " + (currentStage + 1);
        _PlayUI.SetActive(true);
        if (currentStage == 0)
        {
            //PLAY ROCK PAPER SISSOR.
            rpsControl.CallToPlay();
        }
        else if (currentStage == 1)
        {
            //PICK THE RIGHT CARDS.
            cardControl.CallToPlay();
        }
        else if (currentStage == 2)
        {
            //BIRD FLAP WINGS.
            dropControl.CallToPlay();
        }
    }

    /// <summary>
    /// Saves the finished stage and advances. After the last index it shows the complete screen and
    /// marks the level done; otherwise it starts the next stage.
    /// </summary>
    public void CompleteAStage()
    {
        MyUtils.CompleteAStageOfLevel(2, currentStage);
        currentStage++;
        if (currentStage >= stTotal)
        {
            //COMPLETED THE ENTIRE LVL.
            AllContainerHide();
            _Complete.SetActive(true);

            MyUtils.CompleteALevel();
        }
        else
        {
            PlayAStage();
        }

        //GAME COMPLETE. SHOW ADS.
        if (EasyMobile.Advertising.IsInterstitialAdReady())
        {
            EasyMobile.Advertising.ShowInterstitialAd();
        }
    }

    public void WhenFail()
    {
        _PlayUI.SetActive(false);
        _Fail.SetActive(true);

        //GAME OVER. SHOW ADS.
        if (EasyMobile.Advertising.IsInterstitialAdReady())
        {
            EasyMobile.Advertising.ShowInterstitialAd();
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            MyUtils.toHome();
        }
    }

    /// <summary>
    /// Hides all four panels so that exactly one can be shown next.
    /// </summary>
    private void AllContainerHide()
    {
        _Pregame.SetActive(false);
        _PlayUI.SetActive(false);
        _Fail.SetActive(false);
        _Complete.SetActive(false);
    }
}
