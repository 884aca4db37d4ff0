// LEV2: rock-paper-scissors, the cards and the orb drop, played through the example's host.
using System.Linq;
using UnityEngine;
using Xunit;

public class LKTests
{
    /// LEV2 opened at a game progress of 2 with that many stages saved, and the stage picked.
    static Play Open(int saved, string stage, int seed = 1)
    {
        // The level's own saved count is written after the host has started but before any click,
        // so it is already in place when Level2 and the stage are opened.
        Play p = new Play(progress: 2, seed: seed);
        MyUtils.UpdateSaveInt("ProgressOfLevel2", saved);
        p.Do("click Level2", "click " + stage);
        return p;
    }

    /// <summary>
    /// GameObject.Find returns null when no active object has the name, so a missing object fails
    /// the test with a null reference rather than an assertion.
    /// </summary>
    static T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

    [Fact]
    public void PlaysTheThreeStagesAndCompletesTheLevel()
    {
        using Play p = new Play(progress: 2);
        string s = p.Do("click Level2", "show");
        Assert.Contains("Number \"1\"", s);
        // Splitting on the marker and subtracting one counts its occurrences: the stage list is
        // expected to print two stage items as off.
        Assert.Equal(2, s.Split("StageItem(Clone) off").Length - 1);
        // All three stages run back to back: nine Paper clicks for stage 1, then Start and the
        // three cards with waits between them for stage 2, then a tap that starts stage 3. The run
        // relies on the default seed of 1 to fix the random outcomes.
        s = p.Do(new[] { "click 1" }.Concat(Enumerable.Repeat("click Paper", 9)).Concat(new[] { "wait 1.1",
            "click Start", "wait 1", "click Card0", "wait 1", "click Card1", "wait 1", "click Card2", "wait 2", "tap" }).ToArray());
        Assert.DoesNotContain("error", s);
        // The orb's name is read from the drop component only after the tap, because which orb was
        // picked is known only at run time.
        s += p.Do("touch Hole " + Get<LKDropGame>("Drop").pickedORB.name, "wait 1.1", "show", "key Escape", "wait 0.1");
        Assert.Contains("  _Complete", s);
        // The count of three matches the three stages played in this run.
        Assert.Equal(3, s.Split("ad interstitial").Length - 1);
        Assert.Contains("scene Home", s);
        // Completing the level moves both the level's saved count and the game's progress from 2
        // to 3.
        Assert.Equal(3, MyUtils.GetProgressOfTheLevel(2));
        Assert.Equal(3, MyUtils.GetProgressOfTheGame());
    }

    [Theory]
    [InlineData(2, true)]
    [InlineData(1, false)]
    public void RockPaperScissorsScoresByTheRulesUntilFiveWinsOrLosses(int seed, bool pass)
    {
        using Play p = Open(0, "1", seed);
        LKRPS rps = Get<LKRPS>("RPS");
        string[] hands = { "Rock", "Paper", "Scissors" }, sounds = { "draw", "win", "lose" };
        // u and h follow uScore and hScore round by round; draws counts the tied rounds.
        int u = 0, h = 0, draws = 0;
        for (int i = 0; u < 5 && h < 5; i++)
        {
            string s = p.Do("click " + hands[i % 3]);
            // The hands are indexed Rock 0, Paper 1, Scissors 2, so (mine − theirs + 3) % 3 is 1
            // for a win, 2 for a loss and 0 for a draw. For example, Paper against Rock gives
            // (1−0+3)%3 = 1, and Rock against Paper gives 2. The same d also indexes the expected
            // sound.
            int d = (i % 3 - System.Array.FindIndex(hands, x => x.ToLower() == rps.hHand.sprite.name) + 3) % 3;
            if (d == 1) u++; else if (d == 2) h++; else draws++;
            Assert.Contains("audio " + sounds[d], s);
            Assert.Equal(u + " " + h, rps.uScore.text + " " + rps.hScore.text);
        }
        // Cycling through the hands is expected to produce at least one tie before either side
        // reaches five.
        Assert.True(draws > 0);
        // With these seeds, seed 2 ends with the player at five and seed 1 ends with the other
        // side at five.
        Assert.Equal(pass, u == 5);
        Assert.Contains(pass ? "stage: 2" : "  _Fail", p.Do("wait 1.1", "show"));
        Assert.Equal(pass ? 1 : 0, MyUtils.GetProgressOfTheLevel(2));
    }

    [Theory]
    [InlineData("Card0 Card3 Card1", "stage: 3", 2)]
    [InlineData("Card2 Card4", "  _Fail", 1)]
    public void CardsPassWithThreeGoodPicksAndFailOnCardFour(string picks, string end, int saved)
    {
        using Play p = Open(1, "2");
        p.Do("click Card4", "click Start", "wait 1"); // a pick before the shuffle is ignored
        // Each pick is followed by a one-second wait, so its result settles before the next click.
        foreach (string c in picks.Split(' ')) p.Do("click " + c, "wait 1");
        Assert.Contains(end, p.Do("wait 1.1", "show"));
        // A failed round leaves the saved count at the 1 it was opened with.
        Assert.Equal(saved, MyUtils.GetProgressOfTheLevel(2));
    }

    [Fact]
    public void OrbBouncesResetsAfterAMissAndPassesThroughTheHole()
    {
        using Play p = Open(2, "3");
        LKDropGame drop = Get<LKDropGame>("Drop");
        p.Do("tap");
        // A tap brings exactly one orb into play.
        Assert.Single(drop._ORBs, o => o.activeSelf);
        Assert.Contains("audio bounce", p.Do("touch Peg " + drop.pickedORB.name));
        Assert.Contains("audio miss", p.Do("wait 2", "wait 1"));
        // After a miss, every orb is expected back and active at exactly y = 4.3, compared as a
        // float without tolerance.
        Assert.All(drop._ORBs, o => Assert.True(o.activeSelf && o.transform.position.y == 4.3f));
        p.Do("tap", "wait 0.5");
        string s = p.Do("touch Hole " + drop.pickedORB.name, "wait 1.1", "show");
        Assert.Contains("audio reached", s);
        Assert.Contains("  _Complete", s);
        Assert.Equal(3, MyUtils.GetProgressOfTheLevel(2));
    }
}
