// The scene LEV2, as the scene file would hold it.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    public static void LK()
    {
        GameObject canvas = Stage().gameObject;
        LKControl lk = Obj<LKControl>("LK", canvas);
        // The pregame sits on the canvas, with the LK object as its control.
        lk._Pregame = Pregame(canvas, lk.gameObject);
        GameObject play = lk._PlayUI = Obj("_PlayUI", canvas);
        lk._Complete = Obj("_Complete", canvas);
        lk._Fail = Obj("_Fail", canvas);
        lk.stCounter = Label("Counter", play);

        // Stage 1: rock-paper-scissors.
        LKRPS rps = lk.rpsControl = Obj<LKRPS>("RPS", play);
        rps.lControl = lk;
        rps.gameObject.AddComponent<AudioSource>();
        rps.soundFX = Clips("win", "lose", "draw");
        GameObject ui = rps.myUI = Obj("UI", rps.gameObject, false);
        rps.hHand = Obj<Image>("HostHand", ui);
        rps.uHand = Obj<Image>("UserHand", ui);
        rps.hScore = Label("HostScore", ui);
        rps.uScore = Label("UserScore", ui);
        rps.hostTalk = Label("HostTalk", ui);
        // Sprite and colour indices 0, 1 and 2 match the UserPick arguments from the Rock, Paper
        // and Scissors buttons.
        rps._handShapes = new[] { Spr("rock"), Spr("paper"), Spr("scissors") };
        rps.clForHand = new[] { new Color(1, 0.4f, 0.4f), new Color(0.4f, 1, 0.4f), new Color(0.4f, 0.4f, 1) };
        Btn("Rock", ui, () => rps.UserPick(0));
        Btn("Paper", ui, () => rps.UserPick(1));
        Btn("Scissors", ui, () => rps.UserPick(2));

        // Stage 2: the cards; Card4 and Card5 are the wrong ones.
        LKCard card = lk.cardControl = Obj<LKCard>("Cards", play);
        card.lControl = lk;
        card.gameObject.AddComponent<AudioSource>();
        card.soundFX = Clips("right", "wrong");
        ui = card.myUI = Obj("UI", card.gameObject, false);
        card._STBtn = Btn("Start", ui, card.ClickStart).gameObject;
        card._CardsOBJ = new GameObject[6];
        card._CardBack = new GameObject[6];
        card.posForCards = new Vector2[6];
        for (int i = 0; i < 6; i++)
        {
            // id is a per-iteration copy, so each card passes its own index to UserPick.
            int id = i;
            card._CardsOBJ[i] = Btn("Card" + i, ui, () => card.UserPick(id)).gameObject;
            card._CardBack[i] = Obj<Image>("CardBack", card._CardsOBJ[i]).gameObject;
            // The cards form two rows of three: Card0 at (-300, 120), Card2 at (300, 120), and
            // Card4 at (0, -120).
            card.posForCards[i] = new Vector2(-300 + 300 * (i % 3), i < 3 ? 120 : -120);
        }

        // Stage 3: the orb drop, in the world below the canvas.
        LKDropGame drop = lk.dropControl = Obj<LKDropGame>("Drop", play);
        drop.lControl = lk;
        drop.gameObject.AddComponent<AudioSource>();
        drop.soundFX = Clips("reached", "miss");
        drop.myUI = Obj("UI", drop.gameObject, false);
        // Orbs has no parent, so the drop game's bodies live outside the canvas, and the container
        // starts inactive.
        GameObject objs = drop.myOBJs = Obj("Orbs", null, false);
        drop._ORBs = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            GameObject orb = drop._ORBs[i] = Obj("Orb" + i, objs);
            orb.AddComponent<Rigidbody2D>();
            orb.AddComponent<Collider2D>();
            orb.AddComponent<SpriteRenderer>();
            orb.AddComponent<LKDropBall>();
            orb.AddComponent<AudioSource>().clip = Clip("bounce");
        }
        // The first orb is the picked one until the drop game changes it.
        drop.pickedORB = drop._ORBs[0];
        PL_Trigger hole = Obj<PL_Trigger>("Hole", objs);
        hole.gameObject.AddComponent<Collider2D>().isTrigger = true;
        // The hole accepts any of the ten orbs, and each correct entry calls BallReached.
        hole.correctOnes = drop._ORBs;
        hole._EVEnterCorrect.AddListener(drop.BallReached);
        // The peg is a plain, non-trigger collider for the orbs to bounce on.
        Obj<Collider2D>("Peg", objs);
    }
}
