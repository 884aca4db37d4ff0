// The scene LEV4 (three song games), as the scene file would hold it, and its song clips.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    public static void HM()
    {
        // One clip resource is registered per entry of SongLib.SongList, as Songs/s0, Songs/s1 and
        // so on. Each clip is named like its key, for example s0.
        for (int i = 0; i < SongLib.SongList.Length; i++)
        {
            string song = "s" + i;
            Resources.Add("Songs/" + song, () => Clip(song));
        }
        Color white = new Color(1, 1, 1), grey = new Color(0.5f, 0.5f, 0.5f), blue = new Color(0.3f, 0.6f, 1),
            green = new Color(0.2f, 0.8f, 0.2f), red = new Color(0.9f, 0.2f, 0.2f);

        HMControl hm = Obj<HMControl>("HM", Stage().gameObject);
        GameObject h = hm.gameObject;
        // The pregame sits under the HM object itself, and that object is also its control.
        hm._Pregame = Pregame(h, h);
        GameObject play = hm._PlayUI = Obj("_PlayUI", h);
        hm._Complete = Obj("_Complete", h);
        hm._Fail = Obj("_Fail", h);

        // Stage 1: name the song that plays, against the clock.
        HMPitch p = hm.pControl = Obj<HMPitch>("Pitch", play, false);
        p.gameObject.AddComponent<AudioSource>();
        p.hControl = hm;
        p.myUI = p.gameObject;
        p.myPregame = Obj("PitchPregame", p.myUI);
        Btn("PitchStart", p.myPregame, p.ClickStartGame);
        p.myPlayArea = Obj("PitchPlay", p.myUI);
        HMAnswers("Pitch", p.myPlayArea, p.UserAnswer, out p._ABacks, out p._ATxt);
        // The three colours are indexed 0 white, 1 green, 2 red.
        p._Clr = new[] { white, green, red };
        p.correctTxt = Label("PitchCorrect", p.myPlayArea);
        TimerControl t = p.theTimer = Obj<TimerControl>("PitchTimer", p.myPlayArea);
        t.theControl = p.gameObject;
        t.txtCount = t.gameObject.AddComponent<Text>();
        t.theScale = Obj<Image>("TimeBar", t.gameObject).transform;
        t.theScale.sizeDelta = new Vector2(400, 20);
        // fullScale is 400, the same as the bar width just set.
        t.fullScale = 400;

        // Stage 2: three songs at once, pick their three names of six.
        HMCocktail c = hm.cControl = Obj<HMCocktail>("Cocktail", play, false);
        c.hControl = hm;
        c.myUI = c.gameObject;
        c.myPregame = Obj("CocktailPregame", c.myUI);
        Btn("CocktailStart", c.myPregame, c.ClickStartGame);
        c.myPlayArea = Obj("CocktailPlay", c.myUI);
        c.soundFX = Clips("sfxRight", "sfxWrong");
        c._OBack = new Image[6];
        c._OLines = new Image[6];
        c._OName = new Text[6];
        c._OCorrect = new GameObject[6];
        c._OWrong = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // n is a per-iteration copy, so each option button passes its own index 0 to 5 to
            // TapAnOptions.
            int n = i;
            GameObject o = Btn("Option" + i, c.myPlayArea, () => c.TapAnOptions(n)).gameObject;
            c._OBack[i] = o.GetComponent<Image>();
            c._OLines[i] = Obj<Image>("Line", o);
            c._OName[i] = Label("Name", o);
            // The Correct and Wrong markers under each option start hidden.
            c._OCorrect[i] = Obj("Correct", o, false);
            c._OWrong[i] = Obj("Wrong", o, false);
        }
        c.scoreText = Label("CocktailScore", c.myPlayArea);
        // The four background colours are indexed 0 white, 1 blue, 2 green, 3 red.
        c._CLForBack = new[] { white, blue, green, red };
        c._STRound = Obj("_STRound", c.myPlayArea);
        c.rTxt = Label("Round", c._STRound);
        Btn("PlayAll", c._STRound, c.ClickPlayAllMusic);
        c._STSubmit = Obj("_STSubmit", c.myPlayArea);
        Btn("Submit", c._STSubmit, c.ClickSubmit);
        c._STCheck = Obj("_STCheck", c.myPlayArea);

        // Stage 3: name the song played backwards.
        HMReverse r = hm.rControl = Obj<HMReverse>("Reverse", play, false);
        r.gameObject.AddComponent<AudioSource>();
        r.hControl = hm;
        r.myUI = r.gameObject;
        r.myPregame = Obj("ReversePregame", r.myUI);
        Btn("ReverseStart", r.myPregame, r.ClickStartGame);
        r.myPlayArea = Obj("ReversePlay", r.myUI);
        r.plStatus = Obj<Image>("PlayStatus", r.myPlayArea).transform;
        HMAnswers("Reverse", r.myPlayArea, r.UserAnswer, out r._ABacks, out r._ATxt);
        // Reverse's four colours add grey at index 1, ahead of green and red.
        r._Clr = new[] { white, grey, green, red };
        r.correctTxt = Label("ReverseCorrect", r.myPlayArea);
    }

    /// Four answer buttons NAME0..NAME3: Image, child Text, Button to pick(i).
    static void HMAnswers(string name, GameObject parent, UnityAction<int> pick, out Image[] backs, out Text[] texts)
    {
        // The buttons are named from the prefix, for example Pitch0 to Pitch3. Each has a child
        // Text named "Text", so a command can click a button by its shown answer.
        backs = new Image[4];
        texts = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            int n = i;
            Button b = Btn(name + i, parent, () => pick(n));
            backs[i] = b.GetComponent<Image>();
            texts[i] = Label("Text", b.gameObject);
        }
    }
}
