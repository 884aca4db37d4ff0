/*
 * Shows one promotion banner each time it is enabled, moving through MyPromotion's entries with a
 * saved counter, and opens the platform's store link when tapped. haveAd stays false, and taps do
 * nothing, when the promotion object is missing or the photo for this turn has not loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyAd : MonoBehaviour {
    public Image theBanner;

    string currentGame;
    int showGame;

    string theKey = "MyAdShow";

    bool haveAd;

    void OnEnable(){
        haveAd = false;
        theBanner.gameObject.SetActive(false);

        GameObject promoOJ = GameObject.Find(MyCommon._PromoObjectName);

        if(promoOJ != null){
            MyPromotion mp = promoOJ.GetComponent<MyPromotion>();

            //get current banner show count
            showGame = MyUtils.GetSaveInt(theKey);
            // Wraps the counter: with three entries, a saved 3 resets to 0, entry 0 shows and 1 is
            // saved.
            if (showGame >= mp._IMGName.Length) showGame = 0;

            if (showGame < mp._Photos.Length && mp._Photos[showGame] != null)
            {
                theBanner.sprite = mp._Photos[showGame];
                theBanner.gameObject.SetActive(true);

                currentGame = mp._lAndroid[showGame];
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    currentGame = mp._lIOS[showGame];
                }

                haveAd = true;
            }

            // Advances even when no banner was shown, so an unloaded entry is passed over next
            // time.
            showGame += 1;
            MyUtils.UpdateSaveInt(theKey, showGame);
        }
    }

    public void pickMe()
    {
        if (haveAd)
        {
            Application.OpenURL(currentGame);
        }
    }
}
