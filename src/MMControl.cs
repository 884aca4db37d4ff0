/*
 * Drives a photo-memory level of eight stages. Start sizes the photo area and shows the pregame
 * panel with saved progress. PickAStage sets currentStage and calls PlayAStage, which downloads
 * the stage photo once (cached in qPhoto) and slides two door panels open for a 15-second look.
 * After onTimeUp the doors close and the stage's five questions from mLib are asked in shuffled
 * order. Three correct answers pass the stage and lead to the next one, and any wrong answer shows
 * the fail panel; after either, an interstitial ad is shown if one is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EasyMobile;
using System.Collections;
using System.Collections.Generic;

public class MMControl : MonoBehaviour {

    public MMLib mLib;
    public TimerControl theTimer;

    public GameObject _Pregame;
    public GameObject _PlayUI;
    public GameObject _Complete;
    public GameObject _Fail;

    public GameObject _CTNPhoto;
    public GameObject _CTNCounter;
    public GameObject _CTNQuestion;

    public GameObject _DoorLeft;
    public GameObject _DoorRight;

    public GameObject _LoadingSign;
    public GameObject _LockSign;

    public Image thePhoto;

    /// <summary>
    /// Saved stage progress for level 1, passed to the pregame panel.
    /// </summary>
    int stProgress;

    int currentStage;
    int stTotal = 8;

    public AudioClip[] soundFX;

    public Text stCounter;

    bool canAnswer;

    /// <summary>
    /// One cached sprite per entry in mLib.allLinks, so a replayed stage skips the download.
    /// </summary>
    Sprite[] qPhoto;
    string[] stQuestion;
    string[][] stAnswers;
    int[] stCorrect;
    /// <summary>
    /// Shuffled asking order of the five questions; stArray[qCount] is the question now on screen.
    /// </summary>
    int[] stArray;
    int qCount;

    public Text txtQuestion;
    public Text[] txtAnswers;
    public Image[] bAnswers;
    public Color[] bColor;

    public CanvasScaler _CVScaler;
    /// <summary>
    /// Width of the photo area in canvas reference units, set by ResizeThePlayUI and used as the
    /// doors' travel distance.
    /// </summary>
    float ptWidth;

    void Start() {
        AllContainerHide();
        ResizeThePlayUI();

        qPhoto = new Sprite[mLib.allLinks.Length];

        stProgress = MyUtils.GetProgressOfTheLevel(1);
        _Pregame.SetActive(true);
        _Pregame.GetComponent<LevelPregame>().ShowPregame(stTotal, stProgress);
    }

    public void PickAStage(int sID) {
        currentStage = sID;
        _Pregame.SetActive(false);

        PlayAStage();
    }

    /*
     * Main game loop
     */

    public void PlayAStage() {
        stCounter.text = "stage: " + (currentStage + 1).ToString();

        _PlayUI.SetActive(true);

        _CTNCounter.SetActive(false);
        _CTNQuestion.SetActive(false);

        _LoadingSign.SetActive(false);
        _LockSign.SetActive(false);

        // A cached photo goes straight to the reveal. Otherwise both doors are moved back to the
        // centre to cover the photo while the loading sign shows.
        if (qPhoto[currentStage] != null)
        {
            StartCoroutine(CompleteLoadPhoto());
        }
        else
        {
            _DoorLeft.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            _DoorRight.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

            _LoadingSign.SetActive(true);
            StartCoroutine(LoadThePhoto());
        }
    }

    /// <summary>
    /// The using declaration disposes the request when the coroutine ends. On error, a native alert
    /// offers retry or quit. On success, the texture becomes a centre-pivoted sprite cached for
    /// currentStage.
    /// </summary>
    IEnumerator LoadThePhoto()
    {
        using WWW _SConnection = new WWW(mLib.allLinks[currentStage]);

        // Wait for download to complete
        yield return _SConnection;

        if (_SConnection.error != null)
        {
            var alertPopup = NativeUI.ShowTwoButtonAlert("Connection Error", "Fail to load photo. Please make sure you have internet connection.", "Try again", "Quit");

            // Register a callback to be notified when user has picked a button
            alertPopup.OnComplete += ErrorWhenDownload;
        }
        else
        {
            Rect rect = new Rect(0, 0, _SConnection.texture.width, _SConnection.texture.height);
            qPhoto[currentStage] = Sprite.Create(_SConnection.texture, rect, new Vector2(0.5f, 0.5f));

            StartCoroutine(CompleteLoadPhoto());
        }
    }
    void ErrorWhenDownload(int buttonIndex)
    {
        // Button 0 is "Try again" and 1 is "Quit", in the order given to ShowTwoButtonAlert; a
        // retry starts LoadThePhoto again for the same stage.
        if (buttonIndex == 0)
        {
            //try connect again
            StartCoroutine(LoadThePhoto());
        }
        else if (buttonIndex == 1)
        {
            MyUtils.toHome();
        }
    }

    IEnumerator CompleteLoadPhoto()
    {
        thePhoto.sprite = qPhoto[currentStage];

        _CTNQuestion.SetActive(false);

        // Each door slides outward by half the photo width over one second. At ptWidth 1066.7, the
        // left door ends at x -533.3.
        _DoorLeft.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-ptWidth / 2, 0), 1f);
        _DoorRight.GetComponent<RectTransform>().DOAnchorPos(new Vector2(ptWidth / 2, 0), 1f);

        GetComponent<AudioSource>().clip = soundFX[0];
        GetComponent<AudioSource>().Play();

        _LoadingSign.SetActive(false);

        // Waits out the door animation before starting the 15-second countdown.
        yield return new WaitForSeconds(1f);
        theTimer.StartCountDown(15f);

        _CTNCounter.SetActive(true);
    }

    public void onTimeUp() {
        // Clears the timer's counting flag before the doors close and the questions load.
        theTimer.counting = false;

        StartCoroutine(RunFinishWatching());
    }
    IEnumerator RunFinishWatching(){
        _CTNCounter.SetActive(false);

        _DoorLeft.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0, 0), 1f);
        _DoorRight.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0, 0), 1f);
        yield return new WaitForSeconds(1f);

        _LockSign.SetActive(true);

        stQuestion = new string[5];
        stAnswers = new string[5][];
        stCorrect = new int[5];

        for (int i = 0; i < 5; i++)
        {
            // Stage s owns entries 5s to 5s+4 of every mLib array, so stage 2, question 3 reads
            // index 13.
            stQuestion[i] = mLib.allQuestions[i + (currentStage * 5)];
            stCorrect[i] = mLib.allCorrect[i + (currentStage * 5)];
            stAnswers[i] = new string[]{
                mLib.allA0[i + (currentStage * 5)],
                mLib.allA1[i + (currentStage * 5)],
                mLib.allA2[i + (currentStage * 5)],
                mLib.allA3[i + (currentStage * 5)]
            };
        }

        qCount = 0;

        // Builds an array of five ints and shuffles it, giving the order in which questions are
        // asked.
        stArray = RandomizeGlobal.CreatAnSimpleIntArray(5);
        stArray = RandomizeGlobal.ShuffleInt(stArray);

        ShowAQuestion();
    }

    void ShowAQuestion()
    {
        //show question
        txtQuestion.text = stQuestion[stArray[qCount]];

        for (int i = 0; i < txtAnswers.Length; i++)
        {
            // Answer slot i gets the i-th choice of the current question, and every button is
            // reset to bColor[0] so that marks from the last question are cleared.
            txtAnswers[i].text = stAnswers[stArray[qCount]][i];
            bAnswers[i].color = bColor[0];
        }

        _CTNQuestion.SetActive(true);

        canAnswer = true;

        GetComponent<AudioSource>().clip = soundFX[1];
        GetComponent<AudioSource>().Play();
    }

    public void UserAnswer(int pk) {
        if (canAnswer)
        {
            StartCoroutine(CheckAnswer(pk));
        }
    }

    IEnumerator CheckAnswer(int picked)
    {
        // Set before any wait, so taps during the feedback pauses are ignored until ShowAQuestion
        // enables answers again.
        canAnswer = false;

        if (picked == stCorrect[stArray[qCount]])
        {

            GetComponent<AudioSource>().clip = soundFX[2];
            GetComponent<AudioSource>().Play();

            bAnswers[picked].color = bColor[1];

            // Counted before the pauses. Three correct answers pass the stage, so only three of
            // the five shuffled questions are asked when all are right.
            qCount += 1;
            yield return new WaitForSeconds(0.6f);

            _CTNQuestion.SetActive(false);

            yield return new WaitForSeconds(0.6f);

            if (qCount >= 3)
            {
                // Progress is saved before currentStage advances, so the stage just passed is the
                // one recorded.
                MyUtils.CompleteAStageOfLevel(1, currentStage);

                currentStage += 1;
                // After stage index 7, currentStage becomes 8 and equals stTotal, which shows the
                // complete panel and records the level through MyUtils.CompleteALevel.
                if (currentStage >= stTotal)
                {
                    AllContainerHide();
                    _Complete.SetActive(true);
                    MyUtils.CompleteALevel();
                }
                else
                {
                    PlayAStage();
                }

                if (Advertising.IsInterstitialAdReady()){
                    Advertising.ShowInterstitialAd();
                }
            }
            else
            {
                ShowAQuestion();
            }
        }
        else
        {
            //failed, mark the picked answer
            GetComponent<AudioSource>().clip = soundFX[3];
            GetComponent<AudioSource>().Play();

            // A wrong pick ends the stage at once: the picked button turns bColor[2], the play UI
            // hides, and the fail panel appears.
            bAnswers[picked].color = bColor[2];
            yield return new WaitForSeconds(0.6f);

            _PlayUI.SetActive(false);
            yield return new WaitForSeconds(0.6f);

            _Fail.SetActive(true);

            if (Advertising.IsInterstitialAdReady()){
                Advertising.ShowInterstitialAd();
            }
        }
    }

    /// <summary>
    /// Escape, which is also the Android back button, loads scene 0.
    /// </summary>
    void Update() {
        if (Input.GetKeyDown (KeyCode.Escape)) {
            MyUtils.toHome();
        }
    }

    void AllContainerHide() {
        _Pregame.SetActive(false);
        _PlayUI.SetActive(false);
        _Fail.SetActive(false);
        _Complete.SetActive(false);
    }

    void ResizeThePlayUI() {
        // Converts screen width into reference units by dividing it by the height scale. A
        // 1600x900 screen with reference height 600 gives 1600 / 1.5 ≈ 1066.7, and calHeight 800
        // keeps the photo area at 4:3.
        ptWidth = Screen.width / (Screen.height / _CVScaler.referenceResolution.y);
        float calHeight = ptWidth * 3 / 4;

        _CTNPhoto.GetComponent<RectTransform>().sizeDelta = new Vector2(ptWidth, calHeight);
    }
}
