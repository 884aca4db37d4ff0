/*
 * Covers the Home screen's locks and the Unlock button, the rules by which saved game and stage
 * progress may rise, the ad cadence and the shuffle helpers. Each test runs inside a Play that is
 * disposed when the test ends. A second Play built from the first Play's Data reloads the saved
 * progress.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HomeTests
{
    const string Unlock = "click Unlock";

    /// <summary>
    /// Seven Unlock clicks in a row are what opens every level.
    /// </summary>
    static string[] UnlockAll() { return Enumerable.Repeat(Unlock, 7).ToArray(); }

    [Fact]
    public void LockedLevelsOpenAfterTheUnlockAndStaySaved()
    {
        using (Play p = new Play())
        {
            string screen = p.Do("show");
            Assert.Contains("    Level0\n", screen);
            // Levels 1 to 6 start locked and are drawn at half alpha, so clicking one loads no
            // scene.
            for (int i = 1; i < 7; i++) Assert.Contains("Level" + i + " alpha 0.5 effect", screen);
            Assert.DoesNotContain("scene", p.Do("click Level3"));
            Assert.Contains("scene LEV0", p.Do("click Level0"));
        }
        using (Play p = new Play())
        {
            // Six clicks do nothing visible; the seventh reloads Home with progress 6 saved.
            Assert.DoesNotContain("scene Home", p.Do(UnlockAll().Take(6).ToArray()));
            Assert.Contains("scene Home", p.Do(Unlock));
            Assert.Equal(6, MyUtils.GetProgressOfTheGame());
            Assert.DoesNotContain("alpha", p.Do("show"));
            // After the reload, exactly one object with the promo name must exist.
            Assert.Single(Engine.All(), g => g.name == MyCommon._PromoObjectName);
            // A new Play over the same data still shows no locked level, so the unlock was saved.
            using (Play again = new Play(data: p.Data)) Assert.DoesNotContain("alpha", again.Do("show"));
        }
    }

    [Fact]
    public void EscapeOnTheHomeScreenQuits()
    {
        using (Play p = new Play())
        {
            Assert.Contains("quit", p.Do("key Escape"));
            Assert.True(Engine.quit);
        }
    }

    [Fact]
    public void ProgressRisesOnlyFromTheNewestOpenLevelOrStage()
    {
        using (new Play())
        {
            MyCommon.playingGame = 0;
            // Progress rises only when the level being completed is the newest open one, so
            // completing level 0 twice gives 1, not 2.
            MyUtils.CompleteALevel();
            MyUtils.CompleteALevel();
            Assert.Equal(1, MyUtils.GetProgressOfTheGame());
            MyCommon.playingGame = 1;
            MyUtils.CompleteALevel();
            Assert.Equal(2, MyUtils.GetProgressOfTheGame());

            // Stage 0 of level 3 counts once, then stage 1 raises it to 2, and level 4 is
            // untouched.
            MyUtils.CompleteAStageOfLevel(3, 0);
            MyUtils.CompleteAStageOfLevel(3, 0);
            MyUtils.CompleteAStageOfLevel(3, 1);
            Assert.Equal(2, MyUtils.GetProgressOfTheLevel(3));
            Assert.Equal(0, MyUtils.GetProgressOfTheLevel(4));
        }
    }

    [Fact]
    public void AdChanceComesEveryThirdCall()
    {
        using (new Play())
            Assert.Equal(new[] { false, false, true, false, false, true }, Enumerable.Range(0, 6).Select(_ => MyUtils.ShoudShowTheAd()));
    }

    [Fact]
    public void ShufflesArePermutations()
    {
        // The fixed seed makes the shuffle repeat, so it can be checked to differ from the sorted
        // order.
        using (new Play(seed: 7))
        {
            int[] simple = RandomizeGlobal.CreatAnSimpleIntArray(20);
            Assert.Equal(Enumerable.Range(0, 20), simple);
            int[] shuffled = RandomizeGlobal.ShuffleInt(RandomizeGlobal.CreatAnSimpleIntArray(20));
            Assert.NotEqual(simple, shuffled);
            Assert.Equal(simple, shuffled.OrderBy(i => i));
            Assert.Equal(simple, RandomizeGlobal.ShuffleListInt(simple.ToList()).OrderBy(i => i));
            List<string> names = new List<string> { "a", "b", "c", "d", "e", "f" };
            Assert.Equal(names, RandomizeGlobal.shuffleListString(new List<string>(names)).OrderBy(s => s));
        }
    }
}
