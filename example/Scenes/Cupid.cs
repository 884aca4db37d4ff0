// The scene LEV0, as the scene file would hold it.
using UnityEngine;
using UnityEngine.Events;
using static Build;

public static partial class Scenes
{
    public static void Cupid()
    {
        // Stage creates the camera and the canvas; every UI part of this scene hangs under that
        // canvas.
        GameObject canvas = Stage().gameObject;
        CupidControl cupid = Obj<CupidControl>("Cupid", canvas);
        cupid.gameObject.AddComponent<AudioSource>();
        cupid.soundFX = Clips("tap", "fail", "catch", "goal");
        cupid._Pregame = Pregame(canvas, cupid.gameObject);

        cupid._PlayUI = Obj("_PlayUI", canvas);
        cupid.stCounter = Label("Counter", cupid._PlayUI);
        Btn("Pause", cupid._PlayUI, cupid.ClickPause);
        cupid._intructTxt = Label("Instruction", cupid._PlayUI, "Tap to lift the orb").gameObject;
        cupid._Pause = Obj("_Pause", canvas);
        Btn("Resume", cupid._Pause, cupid.ClickResume);
        cupid._Complete = Obj("_Complete", canvas);

        // _Playlayout has no parent, so the orb, the chibi and the stages live outside the canvas.
        GameObject play = cupid._Playlayout = Obj("_Playlayout");
        cupid.theORB = Obj("ORB", play);
        cupid.theORB.AddComponent<Rigidbody2D>();
        cupid.theORB.AddComponent<Collider2D>();

        cupid.theChibi = Obj("Chibi", play);
        cupid.theChibi.AddComponent<SpriteRenderer>();
        Trigger(cupid.theChibi);
        // The LiteTrigger matches by the name "ORB", which is the name given to theORB above.
        // Renaming either one stops the chibi catch and the goals from firing.
        Lite(cupid.theChibi, cupid.CaughtTheOrb);
        cupid.sprChibi = new[] { Spr("chibi0"), Spr("chibi1"), Spr("chibi2") };
        cupid.reachFX = Engine.Asset(() => Obj("ReachFX"));

        GameObject stages = Obj("_Stages", play);
        // The eleven stages are created inactive and stored in order, Stage1 at index 0.
        cupid._Stages = new GameObject[11];
        for (int i = 0; i < 11; i++)
        {
            CupidStage st = Obj<CupidStage>("Stage" + (i + 1), stages, false);
            st.cControl = cupid;
            PL_Trigger wall = Obj<PL_Trigger>("Wall", st.gameObject);
            Trigger(wall.gameObject);
            // Each wall accepts only the orb as a correct object, and that hit goes to its own
            // stage's BallHit.
            wall.correctOnes = new[] { cupid.theORB };
            wall._EVEnterCorrect.AddListener(st.BallHit);
            GameObject goal = Obj("Goal", st.gameObject);
            Trigger(goal);
            Lite(goal, cupid.ReachGoal);
            cupid._Stages[i] = st.gameObject;
        }

        // These local helpers are static, so they capture nothing from the enclosing builder.
        static void Trigger(GameObject g) { g.AddComponent<Collider2D>().isTrigger = true; }

        static void Lite(GameObject g, UnityAction onCorrect)
        {
            LiteTrigger t = g.AddComponent<LiteTrigger>();
            t.correctName = "ORB";
            t._EVEnterCorrect.AddListener(onCorrect);
        }
    }
}
