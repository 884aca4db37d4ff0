// The photo memory quiz (LEV1) played through the example's host.
using System;
using UnityEngine;
using Xunit;

public class MMTests
{
    /// <summary>
    /// The lookup runs on every access, so it always returns the object in the scene that is
    /// currently loaded.
    /// </summary>
    static MMControl MM { get { return GameObject.Find("MM").GetComponent<MMControl>(); } }

    /// The right answer to the question on screen in that stage, read from MMLib.
    static int Right(int stage)
    {
        MMLib lib = MM.mLib;
        // Each stage's questions occupy a block of five in allQuestions, so the search starts at
        // stage × 5 (stage 7 starts at 35). allCorrect is indexed in parallel and gives the
        // position of the right answer button. If the text is not found from that start, IndexOf
        // returns −1 and the indexing throws.
        return lib.allCorrect[Array.IndexOf(lib.allQuestions, MM.txtQuestion.text, stage * 5)];
    }

    /// Picks a stage, watches the photo until the doors close and the first question shows.
    static string Watch(Play p, string stage)
    {
        // Sixteen seconds cover the photo and another 1.5 cover the doors closing, before the
        // first question is read.
        return p.Do("click Level1", "click " + stage, "wait 16", "wait 1.5");
    }

    static string AnswerRight(Play p, int stage)
    {
        string o = "";
        // Three questions are answered per stage by clicking the button whose text is the right
        // answer. After each click, a 1.3-second wait lets the next question load.
        for (int i = 0; i < 3; i++) o += p.Do("click " + MM.txtAnswers[Right(stage)].text, "wait 1.3");
        return o;
    }

    [Fact]
    public void StageOneAnsweredRightSavesItAndPlaysStageTwo()
    {
        using Play p = new Play(progress: 1, www: Play.Mirror);
        Assert.Contains("audio mmQuestion", Watch(p, "1"));
        // A stage 1 question comes from the first block, indices 0 to 4.
        Assert.InRange(Array.IndexOf(MM.mLib.allQuestions, MM.txtQuestion.text), 0, 4);
        string o = AnswerRight(p, 0);
        Assert.Equal(1, MyUtils.GetProgressOfTheLevel(1));
        Assert.Contains("ad interstitial", o);
        Assert.Contains("audio mmOpen", o);
        Assert.Contains("Stage \"stage: 2\"", p.Do("show"));
    }

    [Fact]
    public void LastStagePassedCompletesTheLevel()
    {
        using Play p = new Play(progress: 1, www: Play.Mirror);
        // A saved count of 7 opens stage 8, the last one played here.
        MyUtils.UpdateSaveInt("ProgressOfLevel1", 7);
        Watch(p, "8");
        AnswerRight(p, 7);
        Assert.True(MM._Complete.activeSelf);
        Assert.Equal(8, MyUtils.GetProgressOfTheLevel(1));
        p.Do("key Escape", "wait 0.1");
        // Line ends are normalised to \n so that the indented Level2 line matches on any platform.
        Assert.Contains("  Level2\n", p.Do("show").Replace("\r", ""));
    }

    [Fact]
    public void WrongAnswerIsMarkedAndShowsTheFailPanel()
    {
        using Play p = new Play(progress: 1, www: Play.Mirror);
        Watch(p, "1");
        // (right + 1) % 4 picks a different one of the four buttons; for example, if the right
        // answer is 3, the wrong one is 0.
        int wrong = (Right(0) + 1) % 4;
        string o = p.Do("click Answer" + wrong, "wait 1.3");
        MMControl mm = MM;
        // bColor[2] is the colour used to mark a wrong answer.
        Assert.Equal(mm.bColor[2], mm.bAnswers[wrong].color);
        Assert.True(mm._Fail.activeSelf);
        Assert.False(mm._PlayUI.activeSelf);
        Assert.Contains("ad interstitial", o);
        Assert.Equal(0, MyUtils.GetProgressOfTheLevel(1));
    }

    [Fact]
    public void OfflineTheAlertRetriesOrGoesHome()
    {
        using Play p = new Play(progress: 1);
        Assert.Contains("alert Connection Error", p.Do("click Level1", "click 1"));
        // Choosing alert option 0 retries the connection and raises the same alert again, while
        // option 1 returns to the home scene.
        Assert.Contains("alert Connection Error", p.Do("alert 0", "wait 0.1"));
        Assert.Contains("scene Home", p.Do("alert 1", "wait 0.1"));
    }
}
