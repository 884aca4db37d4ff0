// Level 0: tapping the orb up past the walls to the goal.
using UnityEngine;
using Xunit;

public class CupidTests
{
    [Fact]
    public void Stage1GoalSavesTheStageAndShowsStage2After1_5s()
    {
        using Play p = new Play(www: Play.Mirror);
        // A fresh save unlocks only stage 1, so stage 2's item is expected in the dump marked off,
        // with its number printed below it.
        string s = p.Do("click Level0", "show");
        Assert.Contains("Number \"1\"\n", s);
        Assert.Contains("StageItem(Clone) off\n        Number \"2\"", s);
        // Stage 1 is already saved after 1.4 s while the counter still reads stage 1, and the next
        // 0.1 s brings stage 2 with the orb back at its start.
        s = p.Do("click 1", "tap", "touch Goal ORB", "wait 1.4", "show");
        Assert.Contains("audio goal", s);
        Assert.DoesNotContain("Stage1", s);
        Assert.Contains("Counter \"stage: 1\"", s);
        Assert.Equal(1, MyUtils.GetProgressOfTheLevel(0));
        s = p.Do("wait 0.1", "show");
        Assert.Contains("Counter \"stage: 2\"", s);
        Assert.Contains("ORB at (0, -4)", s);
        Assert.DoesNotContain("ad interstitial", s);
        // The first goal shows no interstitial, and the test expects one after the second goal's
        // 1.5 s.
        Assert.Contains("ad interstitial", p.Do("touch Goal ORB", "wait 1.5"));
    }

    [Fact]
    public void LastStageShowsCompleteAndCompletesTheLevel()
    {
        using Play p = new Play(www: Play.Mirror);
        // With ten stages saved, stage 11 is open and is the last one.
        MyUtils.UpdateSaveInt("ProgressOfLevel0", 10);
        string s = p.Do("click Level0", "click 11", "touch Goal ORB", "wait 1.5", "show");
        Assert.Contains("ad interstitial", s);
        Assert.Contains("  _Complete\n", s);
        Assert.DoesNotContain("_PlayUI", s);
        Assert.Equal(1, MyUtils.GetProgressOfTheGame());
        Assert.Equal(11, MyUtils.GetProgressOfTheLevel(0));
    }

    [Fact]
    public void WallHitIgnoresTapsAndTheGoalUntilTheCatch()
    {
        using Play p = new Play();
        p.Do("click Level0", "click 1", "tap", "wait 0.3");
        string s = p.Do("touch Wall ORB", "touch Wall ORB", "tap", "touch Goal ORB", "wait 1.6", "show");
        // Split by the text gives one piece more than the number of matches, so this counts fail
        // sounds: two wall touches must make exactly one.
        Assert.Equal(1, s.Split("audio fail").Length - 1);
        Assert.DoesNotContain("audio tap", s);
        Assert.DoesNotContain("audio goal", s);
        Assert.Contains("Counter \"stage: 1\"", s);
        // Touching Chibi ends the wall state, which brings the catch sound, the orb back at (0,
        // -4), and taps that work again.
        s = p.Do("touch Chibi ORB", "wait 1", "show");
        Assert.Contains("audio catch", s);
        Assert.Contains("ORB at (0, -4)", s);
        Assert.Contains("audio tap", p.Do("tap"));
    }

    [Fact]
    public void PauseFreezesTheClockAndTheOrbUntilResume()
    {
        using Play p = new Play();
        p.Do("click Level0", "click 1", "tap", "wait 0.2");
        string at = p.Do("click Pause", "show");
        Assert.Contains("_Pause", at);
        // The 20 characters starting at "ORB at" hold the orb's printed position, so the position
        // can be compared after time passes while paused.
        at = at.Substring(at.IndexOf("ORB at"), 20);
        string s = p.Do("wait 1", "tap", "key Escape", "show");
        Assert.Contains(at, s);
        Assert.DoesNotContain("audio tap", s);
        Assert.DoesNotContain(at, p.Do("click Resume", "wait 0.2", "show"));
        // The goal is reached just before the pause, so the stage change must wait for the resume
        // instead of happening during the 2 s pause.
        p.Do("touch Goal ORB", "click Pause");
        Assert.Contains("Counter \"stage: 1\"", p.Do("wait 2", "show"));
        Assert.Contains("Counter \"stage: 2\"", p.Do("click Resume", "wait 1.5", "show"));
    }
}
