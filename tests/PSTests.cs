// Level 5: spelling the song of a photo from its shuffled letters.
using System.Linq;
using UnityEngine;
using Xunit;

public class PSTests
{
    /// The active items under a container, a line each, "|" between lines: the slots' names or the letters shown.
    static string Items(string container, bool letters = false)
    {
        // Every active Line(Clone) under the container becomes one segment, built from its PSItem
        // children in tree order. Each item contributes either its object name or its shown
        // letter, which gives output such as "CanYou|TurnOff|Your|Phone".
        return string.Join("|", Engine.Tree(GameObject.Find(container)).Where(g => g.activeInHierarchy && g.name == "Line(Clone)")
            .Select(l => string.Concat(Engine.Tree(l).Select(g => g.GetComponent<PSItem>()).Where(i => i != null)
                .Select(i => letters ? i.myCha.text : i.gameObject.name))));
    }

    /// <summary>
    /// Each character becomes its own click, so "MAMA" yields four clicks named by letter.
    /// </summary>
    static string[] Spell(string name) { return name.Select(c => "click " + c).ToArray(); }

    [Fact]
    public void Stage1SpelledRightSavesTheStageAndBuildsStage2()
    {
        using Play p = new Play(progress: 5, www: Play.Mirror);
        p.Do("click Level5", "click 1", "wait 0.2");
        // The slots are named after the answer's letters but show no text until they are filled.
        Assert.Equal("MAMA", Items("_CTNSong"));
        Assert.Equal("", Items("_CTNSong", true));
        // The letter tiles are sorted before comparison because their order on screen is shuffled.
        Assert.Equal("AAMM", string.Concat(Items("_CTNCha", true).OrderBy(c => c)));

        string o = p.Do(Spell("MAMA").Append("wait 0.2").ToArray());
        Assert.Contains("audio right", o);
        Assert.Contains("ad interstitial", o);
        Assert.Equal(1, MyUtils.GetProgressOfTheLevel(5));
        // After stage 1 is saved, stage 2 is built in the same scene with new slots.
        Assert.Equal("Danger", Items("_CTNSong"));
    }

    [Fact]
    public void WrongSpellingIsRefusedAndAcceptedOnceMended()
    {
        using Play p = new Play(progress: 5, www: Play.Mirror);
        p.Do("click Level5", "click 1", "wait 0.2");
        string o = p.Do(Spell("AMMA"));
        Assert.Contains("audio wrong", o);
        Assert.Equal(0, MyUtils.GetProgressOfTheLevel(5));

        // Give back the first two slots' letters: the tiles show again, the slots empty.
        p.Do("click A", "click M 1");
        // Giving back the first two slots of AMMA returns an A and an M, which sort descending to
        // MA. The last two slots still hold M and A.
        Assert.Equal("MA", string.Concat(Items("_CTNCha", true).OrderByDescending(c => c)));
        Assert.Equal("MA", Items("_CTNSong", true));

        // Spelling M then A fills the two empty slots, making MAMA.
        o = p.Do(Spell("MA").Append("wait 0.2").ToArray());
        Assert.Contains("audio right", o);
        Assert.Equal(1, MyUtils.GetProgressOfTheLevel(5));
    }

    [Fact]
    public void Stage10SplitsTheLongNameIntoLinesAndCompletesTheLevel()
    {
        using Play p = new Play(progress: 5, www: Play.Mirror);
        // A saved count of 9 opens stage 10.
        MyUtils.UpdateSaveInt("ProgressOfLevel5", 9);
        p.Do("click Level5", "click 10", "wait 0.2");
        Assert.Equal("CanYou|TurnOff|Your|Phone", Items("_CTNSong"));

        p.Do(Spell("CANYOUTURNOFFYOURPHONE").Append("wait 0.2").ToArray());
        Assert.NotNull(GameObject.Find("_Complete"));
        // Finishing the last stage raises the game's progress from 5 to 6.
        Assert.Equal(6, MyUtils.GetProgressOfTheGame());
        Assert.Contains("scene Home", p.Do("key Escape", "wait 0.1"));
    }

    [Fact]
    public void OfflineThePhotoAlertRetriesOrGoesHome()
    {
        using Play p = new Play(progress: 5);
        string o = p.Do("click Level5", "click 1", "wait 0.2", "alert 0", "wait 0.2");
        // Two alerts are expected, the first from opening the stage and the second from the retry.
        Assert.Equal(2, o.Split("alert Connection Error").Length - 1);
        Assert.Null(GameObject.Find("_PlayUI"));
        Assert.Contains("scene Home", p.Do("alert 1", "wait 0.1"));
    }
}
