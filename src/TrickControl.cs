using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;

public class TrickControl : MonoBehaviour 
{
     //first need to have all references. no private serialized in inspector to prevent error

    public GameObject _PlayUI;
    public GameObject _Complete;
    public GameObject _Loading;
    public GameObject _PlayArea;

    public GameObject _BTNsHelp;

    int currentStage;// current level progress of this game

    int wrongCount;// count for wornggg clicking

    GameObject _CurrentLevel;// current running scene

    [Header("UI Stuffs")]
    public Text stCounter;

    //array of all sound effects
    [Header("Sound")]
    public AudioClip[] soundFX;

    AudioSource sPlayer;

    [Header("Test")]
    public Dropdown drPickLevel;
    int stTotal = 25;
    int testTapCount;

    //PlayerPrefs for solution
    string lvSolPrefix = "TrickSolution";

    void Start()
    {
        AllContainerHide();

        /// listen to the ad catch if rewarded the player that gonna show solution
        Advertising.RewardedAdCompleted += WatchedVideoRewarded;

        AddTestStage();

        sPlayer = GetComponent<AudioSource>();

        //check if completed this level for challage
        currentStage = MyUtils.GetProgressOfTheLevel(6);

        if (currentStage >= stTotal)
        {
            _Complete.SetActive(true);
            return;
        }

        StartCoroutine(LoadANewLevel());
    }

    void OnDestroy()
    {
        Advertising.RewardedAdCompleted -= WatchedVideoRewarded;
    }

    IEnumerator LoadANewLevel()
    {
        wrongCount = 0;
        _Loading.SetActive(true);

        yield return new WaitForEndOfFrame();

        string lvPath = "Trick/LV" + currentStage.ToString();

        ResourceRequest rRequest = Resources.LoadAsync(lvPath);

        yield return rRequest;

        _CurrentLevel = Instantiate(rRequest.asset as GameObject);

        _CurrentLevel.transform.SetParent(_PlayArea.transform, false);

        //implement the controller so that can use methods from unity inspector
        _CurrentLevel.GetComponent<TrickLevel>().tControl = GetComponent<TrickControl>();
        _CurrentLevel.GetComponent<TrickLevel>().CallMeToStart();

        stCounter.text = "STAGE " + (currentStage + 1).ToString();

        _Loading.SetActive(false);

        if (currentStage == 0 || currentStage == (stTotal - 1))
        {
            _BTNsHelp.SetActive(false);

        }
        else
        {
            _BTNsHelp.SetActive(true);
        }

        _PlayUI.SetActive(true);
    }

    #region when stage ended
    ///When complete a level, called from gameobject in active scene TrickLevel method child called TheLevelCompleted
    public void AWrong()
    {
        sPlayer.clip = soundFX[1];
        sPlayer.Play();

        wrongCount++;

        //show ad after 3x wromg
        if (wrongCount % 3 == 0)
        {
            if (MyUtils.ShoudShowTheAd())
            {
                if (Advertising.IsInterstitialAdReady())
                {
                    Advertising.ShowInterstitialAd();
                }
            }
        }
    }

    public void AStageComeplete()
    {
        sPlayer.clip = soundFX[0];
        sPlayer.Play();

        Destroy(_CurrentLevel);
        _CurrentLevel = null;

        //Complete the stage on the player prefs
        MyUtils.CompleteAStageOfLevel(6, currentStage);

        //continue to the next stage
        currentStage++;

        // check if completed the level
        if (currentStage >= stTotal)
        {
            //complete this whole lot and show complete message
            AllContainerHide();

            _PlayArea.SetActive(false);

            _Complete.SetActive(true);

            MyUtils.CompleteALevel();
        }
        else
        {
            //continue load next one
            StartCoroutine(LoadANewLevel());
        }

        if (MyUtils.ShoudShowTheAd())
        {
            if (Advertising.IsInterstitialAdReady())
            {
                Advertising.ShowInterstitialAd();
            }
        }
    }

    #endregion

    public void ClickSolution()
    {///latter show video ads after passed and rewarder will play solution
       

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            //for test only
            MyUtils.SetBool(lvSolPrefix + currentStage.ToString(), true);

            _CurrentLevel.GetComponent<TrickLevel>().mySolution.SetActive(true);
            return;
        }


        bool clickedSolu = MyUtils.GetBool(lvSolPrefix + currentStage.ToString(), false);

        if(clickedSolu == true)
        {///the player already watch the video and now is watching solution
            _CurrentLevel.GetComponent<TrickLevel>().mySolution.SetActive(true);
        }
        else
        {///did not watch video yet, watch and rewarder play the solution
            if (Advertising.IsRewardedAdReady())
            {
                Advertising.ShowRewardedAd();
            }
            else
            {
                NativeUI.Alert("Can not open solution", "No ads available. Pls try again later");
            }
        }

       
    }

    ///callback method from the video ad
    void WatchedVideoRewarded(RewardedAdNetwork network, AdLocation location)
    {
        MyUtils.SetBool(lvSolPrefix + currentStage.ToString(), true);

        _CurrentLevel.GetComponent<TrickLevel>().mySolution.SetActive(true);
    }


    #region cheat
    private void AddTestStage()
    {
        List<string> strings = new List<string>();

        for (int i = 0; i < stTotal; i++)
        {
            strings.Add("stage " + (i + 1).ToString());
        }

        drPickLevel.AddOptions(strings);
    }

    /// when click 5x on counter to show cheats
    public void ClickShowTest()
    {
        testTapCount++;

        if (testTapCount > 5)
        {
            if (_CurrentLevel != null)
            {
                Destroy(_CurrentLevel);
                _CurrentLevel = null;
            }

            _Complete.SetActive(true);
        }
    }

    /// From the drop down list to start specific stage
    public void PickTestLevel()
    {
        if (_CurrentLevel != null)
        {
            Destroy(_CurrentLevel);
            _CurrentLevel = null;
        }


        currentStage = drPickLevel.value;

        _Complete.SetActive(false);
        _PlayArea.SetActive(true);

        StartCoroutine(LoadANewLevel());

    }
    #endregion

    

    private void Update()
    {
        //escape key to go home
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            MyUtils.toHome();
        }
    }

    private void AllContainerHide()
    {
        _PlayUI.SetActive(false);
        _Loading.SetActive(false);
        _Complete.SetActive(false);
    }

}
