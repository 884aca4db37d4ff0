/*
 * Home scene controller. It initialises the ads runtime, creates a persistent promo object once
 * per app run, dims the level icons past the saved game progress, and loads a level scene only
 * when that level is unlocked.
 */
using UnityEngine;

public class HomeControl : MonoBehaviour
{
    public GameObject   _PRFPromo;
    public GameObject[] _LVIcons;
    
    private int         gPro;
    private int         testTap;

    void Start()
    {
        //INIT EASY MOBILE
        if (!EasyMobile.RuntimeManager.IsInitialized()) EasyMobile.RuntimeManager.Init();

        // Restores normal time flow so that timed waits and animations run on the home screen.
        Time.timeScale  = 1;

        //CHECK ON PROMO
        if (!MyCommon._CreatedGlobalOBJ)
        {
            //CREATE ON THE HOME ONLY
            GameObject promoOB = Instantiate(_PRFPromo);
            promoOB.name = MyCommon._PromoObjectName;
            DontDestroyOnLoad(promoOB);
            MyCommon._CreatedGlobalOBJ = true;
        }

        gPro = MyUtils.GetProgressOfTheGame();
        for (int i = 0; i < _LVIcons.Length;i++)
        {
            // Levels with index up to gPro are unlocked. Example: with gPro 2, icons 3 and above
            // get the effect and half alpha.
            if (i > gPro)
            {
                //CHANGE THE APPEARANCE OF A LOCKED LVL
                _LVIcons[i].GetComponent<Coffee.UIExtensions.UIEffect>().enabled = true;
                _LVIcons[i].GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 0.5f);
            }
        }
    }

    public void ClickLevel(int lvID)
    {
        // Locked levels ignore the click. An unlocked one loads the scene named "LEV" plus its
        // index, for example "LEV2".
        if (lvID <= gPro)
        {
            MyCommon.playingGame = lvID;

            //GO TO PLAY A LEVEL.
            MyUtils.toAScene("LEV" + lvID);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Every tap adds to a counter. From the seventh tap on, each tap saves progress as 6 and
    /// reloads the scene, so the icons redraw unlocked.
    /// </summary>
    public void TestUnlockAll()
    {
        //ONLY FOR TEST.
        testTap++;
        if (testTap >= 7)
        {
            MyUtils.UpdateSaveInt(MyUtils._ProgressOfGame, 6);
            MyUtils.replayScene();
        }
    }
}
