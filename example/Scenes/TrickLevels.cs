// The 25 level prefabs of LEV6 (Resources Trick/LV0..LV24): a few puzzle designs, each a builder
// wired as the inspector would, used with other values across the levels.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Build;
using Turn = PL_Rotation.CheckingType;

public static class TrickLevels
{
    /// <summary>
    /// The index is the level number. Every entry is a factory, so each call builds a new object
    /// tree.
    /// </summary>
    public static readonly Func<GameObject>[] All =
    {
        () => Choice("Are you ready?", "Tap Yes", 0, "Yes No"),
        () => Choice("Which is heavier: 1 kg of iron or 1 kg of feathers?", "Tap Same: both weigh 1 kg", 2, "Iron Feathers Same"),
        () => Order("Tap the numbers from small to big", "Tap 1, 2, 5, 8", false, "5 2 8 1", "1 2 5 8"),
        () => Drag("Put the cat in the box", "Drag Cat onto Box and let go", "Cat", "Box", "Dog", 0),
        () => Light("Tap Go when the lamp is on", "Hold the Lamp and tap Go", "Lamp"),
        () => Answer("What has keys but can not open locks?", "Type piano, tap Submit", "piano", null),
        () => Count("Tap the drum 10 times, then Done", "The drum miscounts: count yourself, 10 taps, then Done", 10),
        () => Tilt("Empty the glass", "Turn the phone upside down", Turn.UpsideDown),
        () => Shake("Wake up the bear", "Shake the phone", 0),
        () => Wait("Get on the bus", "Wait for the bus to stop, then tap Board", 3),
        () => Pad("What is my name?", "Tap T, O, M, then OK", "A M O T", "TOM", false),
        () => Pair("Open the curtains", "Hold both curtains at once, drag each to its spot, let go", "Left", "Right"),
        () => Drag("Open the door", "Drag Key onto Door", "Key", "Door", "Coin", 1),
        () => Choice("How many months have 28 days?", "Tap All: every month has 28 days", 1, "One All None"),
        () => Drag("Feed the fish", "Drag Food onto the swimming Fish and let go", "Food", "Fish", "Rock", 2),
        () => Tilt("Put the baby to sleep", "Lay the phone face down", Turn.FaceDown),
        () => Answer("Type the secret word", "Tap Hint: the word shows at the top. Type moon", "moon", "MOON"),
        () => Order("Tap the animals from small to big", "Tap Ant, Cat, Horse", true, "Horse Ant Cat", "Ant Cat Horse"),
        () => Shake("Make the soda fizz", "Hold the Bottle and shake the phone", 1),
        () => Drag("Score a goal", "Drag Ball onto the turning Hoop and let go", "Ball", "Hoop", "Shoe", 3),
        () => Pad("Call my name, I only hear you upside down", "Turn the phone upside down, tap B, O, B, then OK", "B L O", "BOB", true),
        () => Tilt("Knock the tower over to the left", "Turn the phone a quarter to the left", Turn.Degree90CCW),
        () => Drag("Fix the machine", "Drag Gear onto the spinning Wheel and let go", "Gear", "Wheel", "Nut", 4),
        () => Light("Tap Go when the light is on", "Hold the Switch and tap Go", "Switch"),
        () => Shake("Get the ketchup out", "Turn the phone upside down and shake it", 2),
    };

    /// The level root: its question and its hidden solution.
    static TrickLevel Lv(string q, string sol)
    {
        TrickLevel lv = Obj<TrickLevel>("LV");
        Label("Question", lv.gameObject, q);
        lv.mySolution = Label("mySolution", lv.gameObject, sol).gameObject;
        // The solution label exists from the start but stays hidden.
        lv.mySolution.SetActive(false);
        return lv;
    }

    /// <summary>
    /// Every way of solving a level finishes through CompleteTheRound with the same 0.5.
    /// </summary>
    static UnityAction Done(TrickLevel lv) { return () => lv.CompleteTheRound(0.5f); }

    static PL_CondiTap Tap(TrickLevel lv, string name)
    {
        Button b = Btn(name, lv.gameObject, null);
        PL_CondiTap c = b.gameObject.AddComponent<PL_CondiTap>();
        // A click goes to TapMe. PL_CondiTap then raises either _SucessTap, which completes the
        // level, or _FailTap, which counts a wrong action.
        b.onClick.AddListener(c.TapMe);
        c._SucessTap.AddListener(Done(lv));
        c._FailTap.AddListener(lv.AWrongAction);
        return c;
    }

    /// Something a player drags; a kinematic body so that its trigger contacts count.
    static PL_Drag Item(TrickLevel lv, string name, float x)
    {
        PL_Drag d = Obj<Image>(name, lv.gameObject).gameObject.AddComponent<PL_Drag>();
        d.gameObject.AddComponent<Collider2D>();
        // The body is kinematic, so the item is moved by dragging while still producing trigger
        // contacts with the spots.
        d.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
        // Start and return position are the same point, (x, -2), one row below the spots.
        d.transform.anchoredPosition = d.pstToGetBack = new Vector2(x, -2);
        return d;
    }

    static GameObject Spot(TrickLevel lv, string name, float x)
    {
        GameObject g = Obj<Image>(name, lv.gameObject).gameObject;
        g.AddComponent<Collider2D>().isTrigger = true;
        // Spots sit at (x, 2) as trigger colliders, one row above the items.
        g.transform.anchoredPosition = new Vector2(x, 2);
        return g;
    }

    static PL_Touching Hold(TrickLevel lv, string name, UnityAction<bool> to)
    {
        PL_Touching h = Obj<Image>(name, lv.gameObject).gameObject.AddComponent<PL_Touching>();
        // Pressing the object calls to(true), and releasing it calls to(false).
        h._EVMouseDown.AddListener(() => to(true));
        h._EVMouseUp.AddListener(() => to(false));
        return h;
    }

    static void UpsideDown(TrickLevel lv, UnityAction<bool> to)
    {
        // The rotation checker goes on the level root, so the level reacts whenever the phone
        // turns upside down or back.
        PL_Rotation r = lv.gameObject.AddComponent<PL_Rotation>();
        r._TriggerUpsideDown.AddListener(() => to(true));
        r._TriggerNormal.AddListener(() => to(false));
    }

    /// Buttons; only the right one's condition is met at start.
    static GameObject Choice(string q, string sol, int right, string names)
    {
        // The names are split on spaces. For example, "Iron Feathers Same" with right 2 makes Same
        // the only button whose condition is set at level start.
        TrickLevel lv = Lv(q, sol);
        string[] n = names.Split(' ');
        for (int i = 0; i < n.Length; i++)
        {
            PL_CondiTap c = Tap(lv, n[i]);
            // c is declared inside the loop, so each listener changes its own button.
            if (i == right) lv._EVWhenStart.AddListener(() => c.ChangeCondi(true));
        }
        return lv.gameObject;
    }

    /// Go only counts while the lamp is lit, and it is lit while the holder is held.
    static GameObject Light(string q, string sol, string hold)
    {
        TrickLevel lv = Lv(q, sol);
        PL_CondiTap go = Tap(lv, "Go");
        // on and off start as null so the hold lambda can capture them. They are filled in below,
        // before any hold can run.
        LiteColor on = null, off = null;
        PL_Touching h = Hold(lv, hold, b => { go.ChangeCondi(b); (b ? on : off).CallChangeColor(); });
        // When the held object is named Lamp it is the lamp itself; otherwise a separate Lamp
        // image is made.
        Image lamp = hold == "Lamp" ? h.GetComponent<Image>() : Obj<Image>("Lamp", lv.gameObject);
        on = lamp.gameObject.AddComponent<LiteColor>();
        off = lamp.gameObject.AddComponent<LiteColor>();
        // Both LiteColor components drive the same image: on is opaque white and off is white at
        // 0.3 alpha.
        on.theImage = off.theImage = lamp;
        on.tgColor = new Color(1, 1, 1);
        off.tgColor = new Color(1, 1, 1, 0.3f);
        // The lamp dims when the level starts and lights when it completes.
        lv._EVWhenStart.AddListener(off.CallChangeColor);
        lv._EVWhenComplete.AddListener(on.CallChangeColor);
        return lv.gameObject;
    }

    static GameObject Answer(string q, string sol, string res, string hint)
    {
        TrickLevel lv = Lv(q, sol);
        PL_Input ip = lv.gameObject.AddComponent<PL_Input>();
        ip.theRes = res;
        ip.theIP = Obj<InputField>("Answer", lv.gameObject);
        Btn("Submit", lv.gameObject, ip.ClickSubmit);
        ip._EVComplete.AddListener(Done(lv));
        ip._EVWrong.AddListener(lv.AWrongAction);
        // The Hint button appears only when a hint is given, and passes that text to
        // ChangeLVCounter.
        if (hint != null) Btn("Hint", lv.gameObject, () => lv.ChangeLVCounter(hint));
        return lv.gameObject;
    }

    static GameObject Count(string q, string sol, int n)
    {
        TrickLevel lv = Lv(q, sol);
        PL_TapCount tc = lv.gameObject.AddComponent<PL_TapCount>();
        lv.gameObject.AddComponent<AudioSource>().clip = Clip("drum");
        tc._TargetAmount = n;
        tc.theTalk = Label("Talk", lv.gameObject);
        Btn("Drum", lv.gameObject, tc.ATap);
        Btn("Done", lv.gameObject, tc.ClickDone);
        tc._EVComplete.AddListener(Done(lv));
        tc._EVWrong.AddListener(lv.AWrongAction);
        // The tap count is reset on each start of the level.
        lv._EVWhenStart.AddListener(tc.ResetAtStart);
        return lv.gameObject;
    }

    static GameObject Order(string q, string sol, bool still, string shown, string order)
    {
        TrickLevel lv = Lv(q, sol);
        PL_TapOrder to = lv.gameObject.AddComponent<PL_TapOrder>();
        lv.gameObject.AddComponent<AudioSource>().clip = Clip("tap");
        to.stillShowTheTapped = still;
        string[] n = shown.Split(' ');
        // The buttons are created in shown order; b in the foreach is a fresh variable each time,
        // so each click reports its own button.
        GameObject[] bs = Array.ConvertAll(n, s => Btn(s, lv.gameObject, null).gameObject);
        foreach (GameObject b in bs) b.GetComponent<Button>().onClick.AddListener(() => to.anObjectTapped(b));
        // The correct order maps each name to its shown button. For example, shown "5 2 8 1" and
        // order "1 2 5 8" give buttons at positions 3, 1, 0 and 2. Every ordered name must also
        // appear in shown.
        to._CorrectOrder = Array.ConvertAll(order.Split(' '), s => bs[Array.IndexOf(n, s)]);
        to._EVComplete.AddListener(Done(lv));
        to._EVAWrong.AddListener(lv.AWrongAction);
        // A wrong tap counts as a wrong action first, then restarts the sequence.
        to._EVAWrong.AddListener(to.ResetIt);
        lv._EVWhenStart.AddListener(to.ResetIt);
        return lv.gameObject;
    }

    /// Drag the item onto the target (kind 1: a LiteTrigger; 2-4: the target moves or turns).
    static GameObject Drag(string q, string sol, string item, string target, string decoy, int kind)
    {
        TrickLevel lv = Lv(q, sol);
        // The item starts at x -4, the decoy at -2 and the target at 4.
        PL_Drag it = Item(lv, item, -4);
        Item(lv, decoy, -2);
        GameObject t = Spot(lv, target, 4);
        it._EventReach.AddListener(Done(lv));
        it._EventNotReach.AddListener(lv.AWrongAction);
        // Kind 1 completes through the target's LiteTrigger, matched by the item's name, as well
        // as through _EventReach.
        if (kind == 1)
        {
            LiteTrigger lt = t.AddComponent<LiteTrigger>();
            lt.correctName = item;
            lt._EVEnterCorrect.AddListener(Done(lv));
        }
        else
        {
            PL_Trigger tr = t.AddComponent<PL_Trigger>();
            tr.correctOnes = new[] { it.gameObject };
            // Any other kind uses a PL_Trigger that accepts only the item, so dropping the decoy
            // on the target counts as wrong.
            tr._EVEnterWrong.AddListener(lv.AWrongAction);
        }
        // Kind 2 moves the target between (4, 2) and (4, -2). Kinds 3 and 4 keep it turning, as an
        // object or as UI.
        if (kind == 2) t.AddComponent<LiteMoveMulti>().movePoints = new[] { new Vector2(4, 2), new Vector2(4, -2) };
        if (kind == 3) t.AddComponent<LiteRotateOBJ>()._KeepMoving = true;
        if (kind == 4) t.AddComponent<LiteRotateUI>()._KeepMoving = true;
        return lv.gameObject;
    }

    /// Two items that move only while both are held, each to its own spot.
    static GameObject Pair(string q, string sol, string a, string b)
    {
        TrickLevel lv = Lv(q, sol);
        PL_MultiDrag md = lv.gameObject.AddComponent<PL_MultiDrag>();
        PL_MultiCondi mc = lv.gameObject.AddComponent<PL_MultiCondi>();
        // The chained assignment sets both flags to true.
        md.onlyMoveWhenAllTouch = mc.scImmediately = true;
        mc._AmountOfCondi = 2;
        // The items start at x -1 and 1, so their spots, at six times that x, are at -6 and 6.
        md.myItems = new[] { Item(lv, a, -1), Item(lv, b, 1) };
        foreach (PL_Drag d in md.myItems)
        {
            // Each spot is named after its item, for example LeftSpot, and accepts only that item.
            Spot(lv, d.gameObject.name + "Spot", d.pstToGetBack.x * 6).AddComponent<PL_Trigger>().correctOnes = new[] { d.gameObject };
            // Each item reaching its spot adds one condition; with two required, the level
            // completes after both have arrived.
            d._EventReach.AddListener(mc.MoreCondiMet);
            d._EventNotReach.AddListener(lv.AWrongAction);
        }
        mc._EVSucces.AddListener(Done(lv));
        lv._EVWhenStart.AddListener(md.ResetIt);
        lv._EVWhenStart.AddListener(mc.ResetCount);
        return lv.gameObject;
    }

    /// Name keys; OK counts only with the right name (and, when asked, upside down).
    static GameObject Pad(string q, string sol, string keys, string code, bool upside)
    {
        TrickLevel lv = Lv(q, sol);
        PL_KeyPad kp = lv.gameObject.AddComponent<PL_KeyPad>();
        kp.iDisplay = Label("Display", lv.gameObject, "_");
        kp.chaTalk = Label("Talk", lv.gameObject);
        kp.theCorrectInput = code;
        // k is the loop's own variable each time, so every key sends its own letter.
        foreach (string k in keys.Split(' ')) Btn(k, lv.gameObject, () => kp.AKeyInput(k));
        Btn("Clear", lv.gameObject, kp.ClickClear);
        Btn("OK", lv.gameObject, kp.LetsCheck);
        kp._EVCorrect.AddListener(Done(lv));
        // A wrong code runs three listeners in order: AWrongInput, then the level's wrong action,
        // then clearing the display.
        kp._EVWrong.AddListener(kp.AWrongInput);
        kp._EVWrong.AddListener(lv.AWrongAction);
        kp._EVWrong.AddListener(kp.ClickClear);
        lv._EVWhenStart.AddListener(kp.ClickClear);
        // With upside set, the pad's extra condition follows the phone's rotation; otherwise it is
        // met from the start.
        if (upside) UpsideDown(lv, kp.ChangeMyCondition);
        else kp._OtherCondiMet = true;
        return lv.gameObject;
    }

    static GameObject Tilt(string q, string sol, Turn how)
    {
        TrickLevel lv = Lv(q, sol);
        PL_Rotation r = lv.gameObject.AddComponent<PL_Rotation>();
        r.INeedToCheck = how;
        // The event is picked by the enum's numeric value. The array order must therefore match
        // CheckingType, with UpsideDown, Degree90CCW and FaceDown as 0, 1 and 2.
        new[] { r._TriggerUpsideDown, r._Trigger90CCW, r._TriggerFaceDown }[(int)how].AddListener(Done(lv));
        return lv.gameObject;
    }

    /// A shake counts when its condition holds (how 0: always, 1: holding the Bottle, 2: upside down).
    static GameObject Shake(string q, string sol, int how)
    {
        TrickLevel lv = Lv(q, sol);
        PL_Shake s = lv.gameObject.AddComponent<PL_Shake>();
        // A detected shake only reaches CheckShakeWithCondi, which raises the success or the
        // failure event depending on conditionMeet.
        s.delayToReEnable = 1;
        // For how 0 the condition is met from the start; for 1 and 2 it starts unmet and is
        // switched by holding or turning.
        s.conditionMeet = how == 0;
        s._EVShakeDetect.AddListener(s.CheckShakeWithCondi);
        s._EVCondiShakeSuccess.AddListener(Done(lv));
        s._EVCondiShakeFalse.AddListener(lv.AWrongAction);
        if (how == 1) Hold(lv, "Bottle", s.ChangeMeetCondition);
        if (how == 2) UpsideDown(lv, s.ChangeMeetCondition);
        return lv.gameObject;
    }

    /// Board only counts once the bus has arrived.
    static GameObject Wait(string q, string sol, float secs)
    {
        TrickLevel lv = Lv(q, sol);
        LiteMove bus = Obj<Image>("Bus", lv.gameObject).gameObject.AddComponent<LiteMove>();
        // The bus starts off to the left at (-9, 0) and drives to the origin.
        bus.transform.anchoredPosition = new Vector2(-9, 0);
        bus.theDestination = Vector2.zero;
        PL_CondiTap board = Tap(lv, "Board");
        // Each level start sends the bus off with the given duration.
        lv._EVWhenStart.AddListener(() => bus.CallToMove(secs));
        // Board's condition is set only when the move ends; any earlier tap is handled by
        // PL_CondiTap with its condition unmet.
        bus._EVAtEndMove.AddListener(() => board.ChangeCondi(true));
        return lv.gameObject;
    }
}
