// The scene LEV3 and its rounds DF/Round0..DF/Round7, as the scene and prefab files would hold them.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    public static void DF()
    {
        // The CanvasScaler itself is kept as well as its object, because DFControl holds the
        // scaler in _TheCanvas.
        CanvasScaler canvas = Stage();
        GameObject c = canvas.gameObject;
        DFControl df = Obj<DFControl>("DF", c);
        df.gameObject.AddComponent<AudioSource>();
        df.soundFX = Clips("df_found", "df_wrong");
        df._TheCanvas = canvas;
        df._Pregame = Pregame(c, df.gameObject);
        df._PlayUI = Obj("_PlayUI", c);
        df._CTNRound = Obj("_CTNRound", df._PlayUI);

        // The timer reports to the DF object; its bar starts 400 by 20 under the timer.
        TimerControl timer = Obj<TimerControl>("_Timer", df._PlayUI);
        timer.theControl = df.gameObject;
        timer.theScale = Obj<Image>("Bar", timer.gameObject).transform;
        timer.theScale.sizeDelta = new Vector2(400, 20);
        timer.txtCount = Label("Count", timer.gameObject);
        df._Timer = timer;

        df._Complete = Obj("_Complete", c);
        df._Fail = Obj("_Fail", c);

        // Eight round factories are registered as DF/Round0 to DF/Round7. Because name is declared
        // inside the loop body, each lambda keeps its own name.
        for (int i = 0; i < 8; i++)
        {
            string name = "Round" + i;
            Resources.Add("DF/" + name, () => DFRoundPrefab(name));
        }
    }

    static GameObject DFRoundPrefab(string name)
    {
        // A round holds two photos, A at _Pic[0] and B at _Pic[1]. Each photo has its Image, a
        // Loading child and three spots named SpotA0 to SpotA2 or SpotB0 to SpotB2.
        DFRound round = Obj<DFRound>(name);
        round._Pic = new GameObject[2];
        for (int p = 0; p < 2; p++)
        {
            string side = p == 0 ? "A" : "B";
            DFPhoto photo = Obj<DFPhoto>("Photo" + side, round.gameObject);
            photo.rControl = round;
            photo.myPhoto = photo.gameObject.AddComponent<Image>();
            photo.myLoading = Obj("Loading", photo.gameObject);
            photo.mySpots = new GameObject[3];
            for (int j = 0; j < 3; j++)
            {
                DFSpot spot = Obj<DFSpot>("Spot" + side + j, photo.gameObject);
                spot.gameObject.AddComponent<Image>();
                // Spots and photos both point back to the round rather than to their photo.
                spot.rControl = round;
                photo.mySpots[j] = spot.gameObject;
            }
            round._Pic[p] = photo.gameObject;
        }
        return round.gameObject;
    }
}
