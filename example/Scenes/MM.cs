// The scene LEV1, as the scene file would hold it.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    public static void MM()
    {
        CanvasScaler scaler = Stage();
        GameObject canvas = scaler.gameObject;
        MMControl mm = Obj<MMControl>("MM", canvas);
        // MMControl keeps the scaler as well as using its object as the canvas.
        mm._CVScaler = scaler;
        mm.gameObject.AddComponent<AudioSource>();
        mm.soundFX = Clips("mmOpen", "mmQuestion", "mmRight", "mmWrong");
        mm.mLib = mm.gameObject.AddComponent<MMLib>();
        // The answer colours are indexed 0 white, 1 green, 2 red.
        mm.bColor = new[] { new Color(1, 1, 1), new Color(0, 1, 0), new Color(1, 0, 0) };
        mm._Pregame = Pregame(canvas, mm.gameObject);

        GameObject play = mm._PlayUI = Obj("_PlayUI", canvas);
        mm.stCounter = Label("Stage", play);
        GameObject photo = mm._CTNPhoto = Obj("_CTNPhoto", play);
        mm.thePhoto = Obj<Image>("Photo", photo);
        mm._DoorLeft = Obj("DoorLeft", photo);
        mm._DoorRight = Obj("DoorRight", photo);
        mm._LoadingSign = Obj("_LoadingSign", photo);
        mm._LockSign = Obj("_LockSign", photo);

        GameObject counter = mm._CTNCounter = Obj("_CTNCounter", play);
        // The timer object sits on the canvas, but its bar and count sit under _CTNCounter. Hiding
        // that container hides them while the timer object stays active.
        TimerControl timer = mm.theTimer = Obj<TimerControl>("Timer", canvas);
        timer.theControl = mm.gameObject;
        timer.theScale = Obj<Image>("Bar", counter).GetComponent<RectTransform>();
        timer.theScale.sizeDelta = new Vector2(600, 20);
        timer.txtCount = Label("Count", counter);

        GameObject question = mm._CTNQuestion = Obj("_CTNQuestion", play);
        mm.txtQuestion = Label("Question", question);
        mm.bAnswers = new Image[4];
        mm.txtAnswers = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            // k is a per-iteration copy, so Answer0 to Answer3 pass 0 to 3 to UserAnswer.
            int k = i;
            Button b = Btn("Answer" + i, question, () => mm.UserAnswer(k));
            mm.bAnswers[i] = b.GetComponent<Image>();
            mm.txtAnswers[i] = Label("Text", b.gameObject);
        }

        mm._Complete = Obj("_Complete", canvas);
        mm._Fail = Obj("_Fail", canvas);
    }
}
