/*
 * Static helpers for saved progress, ad pacing, scene navigation and PlayerPrefs access. Progress
 * is stored as counters, one for the whole game and one per level under the key prefix plus the
 * level number. CompleteALevel and CompleteAStageOfLevel only raise a counter when the finished
 * item is at or past it, so replaying earlier content leaves progress unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MyUtils {

    public static string _ProgressOfGame = "GameProgress";
    public static string _LevelProgressPrefix = "ProgressOfLevel";

    public static int _AdShowSteps = 3;
    public static int _ChanceToShowAd;


    public static int GetProgressOfTheGame() {
        return GetSaveInt(_ProgressOfGame);
    }
    public static void CompleteALevel() {
        int curStage = GetProgressOfTheGame();

        // With stored progress 2, finishing game 2 saves 3, while finishing game 1 saves nothing.
        if (MyCommon.playingGame >= curStage) {
            curStage += 1;
            UpdateSaveInt(_ProgressOfGame, curStage);
        }
    }

    public static int GetProgressOfTheLevel(int theLevel) {
        // Level 1 uses the key "ProgressOfLevel1".
        string stageKey = _LevelProgressPrefix + theLevel.ToString();
        return GetSaveInt(stageKey);
    }
    public static void CompleteAStageOfLevel(int theLevel, int theStage) {
        string stageKey = _LevelProgressPrefix + theLevel.ToString();

        int curStage = GetProgressOfTheLevel(theLevel);
        if (theStage >= curStage)
        {
            curStage += 1;
            UpdateSaveInt(stageKey, curStage);
        }
    }

    public static bool ShoudShowTheAd() {
        _ChanceToShowAd += 1;

        // Calls 1 and 2 return false and call 3 returns true, so every third call allows an ad.
        if (_ChanceToShowAd % _AdShowSteps == 0)
        {
            return true;
        }

        return false;
    }

    //navigate
    public static void toAScene(string scn) {
        SceneManager.LoadScene(scn);
    }
    public static void toFacebook() {
        Application.OpenURL("https://www.facebook.com/ExampleStudioPage");
    }
    public static void replayScene(){
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public static void toHome(){
        // Loads the scene at build index 0.
        SceneManager.LoadScene(0);
    }
    public static void toURL(string theURL) {
        Application.OpenURL(theURL);
    }


    //On editor for debug
    public static void _DebugOnEditor(string notes) {
    
        RuntimePlatform cur = Application.platform;

        // Logs only when running in the Windows editor.
        if (cur == RuntimePlatform.WindowsEditor) {
            Debug.Log( notes );
        }
    }

    #region SaveandLoad Settings
    /// <summary>
    /// Returns defValue when the key has never been saved.
    /// </summary>
    public static int GetSaveInt(string theKey, int defValue = 0) {
        if(PlayerPrefs.HasKey(theKey)) {
            return PlayerPrefs.GetInt(theKey);
        }

        return defValue;
    }
    public static void UpdateSaveInt(string theKey, int theVal) {
        PlayerPrefs.SetInt(theKey, theVal);
        // Writes to disk at once instead of waiting for the application to quit.
        PlayerPrefs.Save ();
    }

    public static string GetSaveString(string theKey, string defValue) {
        if(PlayerPrefs.HasKey(theKey)) {
            return PlayerPrefs.GetString(theKey);
        }

        return defValue;
    }
    public static void UpdateSaveString(string theKey, string theVal) {
        PlayerPrefs.SetString(theKey, theVal);
        PlayerPrefs.Save ();
    }

    public static bool GetBool(string name) {
        // A missing key reads as 0 and therefore as false.
        return (PlayerPrefs.GetInt(name) == 1);
    }
    public static bool GetBool(string name, bool defaultValue) {
        return (1 == PlayerPrefs.GetInt(name, defaultValue ? 1 : 0));
    }
    public static bool SetBool(string name, bool value) {
        try {
            PlayerPrefs.SetInt(name, value ? 1 : 0); 
        } catch {
            return false;
        }
        return true;
    }
    #endregion
}
