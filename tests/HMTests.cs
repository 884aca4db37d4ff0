// LEV4, the three song games: each stage passed and failed, answering from the clip that plays.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HMTests
{
    /// <summary>
    /// Find returns null for a missing or inactive object, so a wrong name throws
    /// NullReferenceException here instead of failing an assertion.
    /// </summary>
    static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    /// The songs of the last n clips printed.
    static string[] Heard(string printed, int n = 1)
    {
        // Each printed "audio s<n>" line is turned into the name SongLib.SongList holds at index
        // n, keeping the last n in order, so heard songs can be matched against answer texts.
        return Regex.Matches(printed, @"audio s(\d+)").Select(m => SongLib.SongList[int.Parse(m.Groups[1].Value)])
            .TakeLast(n).ToArray();
    }

    /// Clicks GAMEi, the answer that reads the song heard last (right) or another one.
    static string Answer(Play p, string game, Text[] texts, string printed, bool right)
    {
        // The first text whose match with the last song heard equals right is chosen, so right
        // picks the correct name and false picks the first wrong one, e.g. "Pitch2".
        return p.Do("click " + game + Array.FindIndex(texts, t => (t.text == Heard(printed)[0]) == right));
    }

    /// One cocktail round: picks `right` of the three songs heard and wrong names for the rest, submits.
    static string Round(Play p, string printed, int right)
    {
        string[] heard = Heard(printed, 3);
        int wrong = 3 - right;
        Text[] names = Get<HMCocktail>("Cocktail")._OName;
        for (int i = 0; i < 6; i++)
            if (heard.Contains(names[i].text) ? right-- > 0 : wrong-- > 0) p.Do("click Option" + i);
        // Waiting 11 s after Submit lets the next round start and play its clips, which Heard
        // reads from the returned text.
        return p.Do("click Submit", "wait 11");
    }

    /// <summary>
    /// The returned Play is disposed by the caller's using, and the saved progress is set before
    /// the level opens so the chosen stage is unlocked.
    /// </summary>
    static Play Stage(int saved, string pick)
    {
        Play p = new Play(progress: 4, www: Play.Mirror);
        MyUtils.UpdateSaveInt("ProgressOfLevel4", saved);
        p.Do("click Level4", "click " + pick);
        return p;
    }

    [Fact]
    public void PlayingTheThreeStagesCompletesTheLevel()
    {
        using Play p = new Play(progress: 4, www: Play.Mirror);
        // With nothing saved, two of the three stage items are locked.
        Assert.Equal(2, Regex.Matches(p.Do("click Level4", "show"), "StageItem.Clone. off").Count);
        string o = p.Do("click 1", "click PitchStart");
        Text[] texts = Get<HMPitch>("Pitch")._ATxt;
        // The wait's output is appended so that the next Answer reads the clip that followed.
        for (int i = 0; i < 10; i++) o = Answer(p, "Pitch", texts, o, true) + p.Do("wait 0.4");
        Assert.Contains("ad interstitial", o);
        Assert.Equal(1, MyUtils.GetProgressOfTheLevel(4));

        o = p.Do("click CocktailStart", "wait 0.6");
        for (int r = 0; r < 3; r++) o = Round(p, o, 3);
        Assert.Equal(2, MyUtils.GetProgressOfTheLevel(4));

        o = p.Do("click ReverseStart");
        texts = Get<HMReverse>("Reverse")._ATxt;
        for (int i = 0; i < 5; i++) o = Answer(p, "Reverse", texts, o, true) + p.Do("wait 2.6");
        Assert.Contains("_Complete", p.Do("show"));
        Assert.Equal(3, MyUtils.GetProgressOfTheLevel(4));
        Assert.Equal(5, MyUtils.GetProgressOfTheGame());
        Assert.Contains("scene Home", p.Do("key Escape", "wait 0.1"));
    }

    [Fact]
    public void PitchMarksAWrongNameAndFailsWhenTimeRunsOut()
    {
        using Play p = Stage(0, "1");
        string o = p.Do("click PitchStart");
        HMPitch pitch = Get<HMPitch>("Pitch");
        // The timer bar starts near 400 wide, is about 40 to 60 after 30 more seconds, and the
        // stage fails within 5 more.
        Assert.InRange(pitch.theTimer.theScale.sizeDelta.x, 399, 400);
        int wrong = Array.FindIndex(pitch._ATxt, t => t.text != Heard(o)[0]);
        p.Do("click Pitch" + wrong);
        Assert.Equal(pitch._Clr[2], pitch._ABacks[wrong].color);
        Answer(p, "Pitch", pitch._ATxt, p.Do("wait 0.4"), true);
        Assert.Equal("correct: 1", pitch.correctTxt.text);
        Assert.DoesNotContain("_Fail", p.Do("wait 30", "show"));
        Assert.InRange(pitch.theTimer.theScale.sizeDelta.x, 40, 60);
        Assert.Contains("_Fail", p.Do("wait 5", "show"));
        Assert.Equal(0, MyUtils.GetProgressOfTheLevel(4));
    }

    [Fact]
    public void CocktailUnpicksAndFailsOnceEightCanNoLongerBeReached()
    {
        using Play p = Stage(1, "2");
        string o = p.Do("click CocktailStart", "wait 0.6");
        HMCocktail c = Get<HMCocktail>("Cocktail");
        Assert.Contains("Submit", p.Do("click Option0", "click Option1", "click Option2", "show"));
        Assert.DoesNotContain("Submit", p.Do("click Option0", "show"));
        p.Do("click Option1", "click Option2");
        // The rounds nest innermost first: 0, 0, then 2 right, leaving 2 correct after three
        // rounds.
        o = Round(p, Round(p, Round(p, o, 0), 0), 2);
        Assert.Contains("ROUND 4", p.Do("show")); // 2 right and 6 to come can still make 8
        // Round 4 with none right leaves 2 plus the 3 still to come, below 8, so the game fails.
        Assert.Contains("_Fail", Round(p, o, 0) + p.Do("show"));
        Assert.Equal("correct: 2", c.scoreText.text);
        Assert.Equal(1, MyUtils.GetProgressOfTheLevel(4));
    }

    [Fact]
    public void ReversePlaysBackwardsThenForwardsAndFailsOnAWrongName()
    {
        using Play p = Stage(2, "3");
        string o = p.Do("click ReverseStart");
        HMReverse r = Get<HMReverse>("Reverse");
        // A scale of -1 on plStatus marks the backward playback, and after a right answer the same
        // song plays again with scale 1.
        Assert.Equal(-1, r.plStatus.localScale.x);
        Assert.Equal(Heard(o), Heard(Answer(p, "Reverse", r._ATxt, o, true)));
        Assert.Equal(1, r.plStatus.localScale.x);
        o = p.Do("wait 2.6");
        Answer(p, "Reverse", r._ATxt, o, false);
        Assert.Contains("_Fail", p.Do("wait 2.1", "show"));
        Assert.Equal(2, MyUtils.GetProgressOfTheLevel(4));
    }
}
