/*
 * Controls a three-stage level stored as level 4 in saved progress. Start shows the pregame stage
 * list for the saved progress. PlayAStage then hands control to the pitch, cocktail or
 * reversed-music stage by index. Each stage calls back CompleteAStage or WhenFail. Completing a
 * stage saves it and moves on to the next, or finishes the level after the last one.
 */
using UnityEngine;

public class HMControl : MonoBehaviour
{
    public HMPitch      pControl;
    public HMCocktail   cControl;
    public HMReverse    rControl;

    

    public GameObject   _Pregame;
    public GameObject   _PlayUI;
    public GameObject   _Complete;
    public GameObject   _Fail;

    private int         stProgress;
    private int         currentStage;
    
    private int         stTotal = 3;

    void Start()
    {
        AllContainerHide();
        // Saved stage progress for level 4. LevelPregame uses it to decide which stage buttons can
        // be clicked.
        stProgress = MyUtils.GetProgressOfTheLevel(4);
        _Pregame.SetActive(true);
        // Gives the pregame this object so it can pass it to each stage item.
        _Pregame.GetComponent<LevelPregame>().lvControl = gameObject;
        _Pregame.GetComponent<LevelPregame>().ShowPregame(stTotal, stProgress);
    }

    /// <summary>
    /// Sets the stage index and starts it, hiding the stage list.
    /// </summary>
    private void PickAStage(int sID)
    {
        currentStage = sID;
        _Pregame.SetActive(false);
        PlayAStage();
    }

    public void PlayAStage()
    {
        _PlayUI.SetActive(true);
        if (currentStage == 0)
        {
            //PICK THE RIGHT PITCH
            pControl.CallToPlay();
        }
        else if(currentStage == 1)
        {
            //MUSIC COCKTAIL
            cControl.CallToPlay();
        }
        else if (currentStage == 2)
        {
            //REVERSED MUSIC
            rControl.CallToPlay();
        }
    }

    /// <summary>
    /// Saves the stage, then advances. For example, finishing stage 2 makes currentStage 3, which
    /// equals stTotal, so the complete screen shows and the level is marked done. Earlier stages
    /// start the next stage straight away.
    /// </summary>
    public void CompleteAStage()
    {
        MyUtils.CompleteAStageOfLevel(4, currentStage);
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
    /// Hides all four top-level panels, so that exactly one can then be shown.
    /// </summary>
    private void AllContainerHide()
    {
        _Pregame.SetActive(false);
        _PlayUI.SetActive(false);
        _Fail.SetActive(false);
        _Complete.SetActive(false);
    }
}
