// LEV6, the 25 trick puzzles: the job played from the home screen, each puzzle design solved, the
// solution behind a rewarded ad, and the test picker.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrickTests
{
    /// Opens LEV6 from the home screen at the saved stage.
    static Play At(int stage)
    {
        // The game progress and saved stage are both set before Level6 is clicked, so the level
        // opens at that stage.
        Play p = new Play(progress: 6, www: Play.Mirror);
        MyUtils.UpdateSaveInt("ProgressOfLevel6", stage);
        p.Do("click Level6", "wait 0.2");
        return p;
    }

    /// Runs ';'-separated commands; "X*N" runs X N times.
    static string Run(Play p, string commands)
    {
        // Commands are split on ';', and any "X*N" is expanded into N copies of X, so "click No*8"
        // becomes eight "click No".
        return p.Do(commands.Split(';').SelectMany(c => c.Contains('*')
            ? Enumerable.Repeat(c.Split('*')[0], int.Parse(c.Split('*')[1])) : new[] { c }).ToArray());
    }

    /// Asserts that the pieces appear in this order.
    static void InOrder(string output, string pieces)
    {
        // Each search starts at the previous piece's match, so a piece that appears only before it
        // fails the assertion, with the whole output in the message.
        int at = 0;
        foreach (string piece in pieces.Split('|'))
        {
            at = output.IndexOf(piece, at);
            Assert.True(at >= 0, "missing " + piece + " in\n" + output);
        }
    }

    [Fact]
    public void PlaysTheStagesToTheEnd()
    {
        using Play p = new Play(progress: 6, www: Play.Mirror);
        string o = p.Do("click Level6", "wait 0.2", "show");
        Assert.Contains("Counter \"STAGE 1\"", o);
        // Stage 1 shows no Solution button.
        Assert.DoesNotContain("Solution", o);
        // Eight No clicks print no ad, and the ninth prints an interstitial.
        Assert.DoesNotContain("ad", Run(p, "click No*8"));
        Assert.Contains("ad interstitial", p.Do("click No"));
        o = p.Do("click Yes", "wait 1", "show");
        InOrder(o, "audio right|Counter \"STAGE 2\"|Solution|LV1(Clone)");
        Assert.Equal(1, MyUtils.GetProgressOfTheLevel(6));

        // A saved count of 24 opens the last stage, shown as STAGE 25.
        MyUtils.UpdateSaveInt("ProgressOfLevel6", 24);
        // The tilts are expected to give one wrong result and then a right one before the level
        // shows _Complete.
        o = p.Do("key Escape", "wait 0.1", "click Level6", "wait 0.2", "show", "tilt 3 0 -1", "tilt 0 0 -1", "wait 1.1",
            "tilt 0 1 0", "wait 0.5", "tilt 3 1 0", "wait 1", "show");
        InOrder(o, "STAGE 25|LV24(Clone)|audio wrong|audio right|_Complete");
        Assert.DoesNotContain("Solution", o);
        // Completing LEV6 raises the game's progress from 6 to 7.
        Assert.Equal(7, MyUtils.GetProgressOfTheGame());
        // After completion, the picker reopens stage 1 at index 0.
        InOrder(p.Do("pick PickLevel 0", "wait 0.2", "show"), "STAGE 1|LV0(Clone)");
        o = p.Do("key Escape", "wait 0.1", "click Level6", "wait 0.2", "show");
        Assert.Contains("_Complete", o);
        // Reopening a completed level shows _Complete and no stage objects.
        Assert.DoesNotContain("(Clone)", o);
    }

    [Theory]
    [InlineData(0, "click No;click Yes", "audio wrong|audio right")]
    [InlineData(2, "click 2;click 1;click 2;click 5;click 8", "audio wrong|audio tap|audio tap|audio tap|audio tap|audio right")]
    [InlineData(17, "click Ant;click Ant;click Ant;click Cat;click Horse", "audio tap|audio wrong|audio tap|audio tap|audio tap|audio right")]
    [InlineData(3, "down Dog;touch Dog Box;up Dog;down Cat;move Cat 1100 300;show;up Cat;show;down Cat;touch Cat Box;up Cat",
        "audio wrong|Cat at (6.39, -0.83)|audio wrong|Cat at (-4, -2)|audio right")]
    [InlineData(12, "down Coin;touch Coin Door;up Coin;down Key;touch Key Door", "audio right")]
    [InlineData(11, "down Left;move Left 100 360;show;down Right;up Right;down Right;move Left 100 360;move Right 1180 360;show;"
        + "touch Left LeftSpot;touch Right RightSpot;up Left;up Right", "Left at (-1, -2)|audio wrong|Left at (-7.5, 0)|audio right")]
    [InlineData(4, "down Lamp;up Lamp;show;click Go;down Lamp;click Go", "Lamp alpha 0.3|audio wrong|audio right")]
    [InlineData(5, "type Answer violin;click Submit;type Answer Piano;click Submit", "audio wrong|audio right")]
    [InlineData(16, "click Hint;show;type Answer moon;click Submit", "Counter \"MOON\"|audio right")]
    [InlineData(6, "click Drum;click Done;click Drum*10;show;click Done", "audio wrong|Talk \"11\"|audio right")]
    [InlineData(7, "tilt 0 0 1;show;tilt 0 1 0", "Empty the glass|audio right")]
    [InlineData(18, "tilt 3 0 -1;tilt 0 0 -1;wait 1.1;down Bottle;tilt 3 0 -1;tilt 0 0 -1", "audio wrong|audio right")]
    [InlineData(9, "click Board;wait 3;click Board", "audio wrong|audio right")]
    [InlineData(10, "click T;click O;click OK;show;click T;click O;click M;click OK", "audio wrong|Talk \"TO is not my name :(\"|audio right")]
    [InlineData(20, "click B;click O;click B;click OK;tilt 0 1 0;click B;click O;click B;click OK", "audio wrong|audio right")]
    public void SolvesEachPuzzleDesign(int stage, string commands, string expected)
    {
        using Play p = At(stage);
        // A one-second wait and a show are appended so that the next stage's counter is captured.
        // Stages are zero-based and the counter is one-based, so solving stage 3 moves from STAGE
        // 4 to STAGE 5, which is stage + 2, and the saved count becomes stage + 1.
        string o = Run(p, commands + ";wait 1;show");
        InOrder(o, expected + "|Counter \"STAGE " + (stage + 2) + "\"");
        Assert.DoesNotContain("error", o);
        Assert.Equal(stage + 1, MyUtils.GetProgressOfTheLevel(6));
    }

    [Fact]
    public void QuarterTurnLeftPassesAndTurningBackUprightClearsIt()
    {
        using Play p = At(21);
        PL_Rotation turn = GameObject.Find("LV21(Clone)").GetComponent<PL_Rotation>();
        p.Do("tilt -1 0 0", "wait 0.1");
        // Tilting to the left sets im90ccw, and tilting upright clears it, yet the stage still
        // passes after a one-second wait.
        Assert.True(turn.im90ccw);
        p.Do("tilt 0 -1 0", "wait 0.1");
        Assert.False(turn.im90ccw);
        Assert.Contains("audio right", p.Do("wait 1"));
    }

    [Fact]
    public void SolutionCostsOneRewardedAd()
    {
        using (Play p = At(1))
        {
            // The first Solution click plays a rewarded ad before the solution text shows, and the
            // purchase is saved as TrickSolution1.
            InOrder(p.Do("click Solution", "show"), "ad rewarded|mySolution \"Tap Same");
            Assert.True(MyUtils.GetBool("TrickSolution1"));
            string o = p.Do("key Escape", "wait 0.1", "click Level6", "wait 0.2", "click Solution", "show");
            InOrder(o, "LV1(Clone)|mySolution");
            // Reopening the stage keeps the saved purchase, so no second ad plays.
            Assert.DoesNotContain("ad rewarded", o);
        }
        using (Play p = At(1))
        {
            // The program's own entry point reads the scripted commands from standard input until
            // quit, using this Play's data folder. Engine.Reset follows, and the saved flag is
            // then checked.
            Console.SetIn(new StringReader("click Level6\nwait 0.2\nclick Solution\nquit"));
            Program.Main();
            Engine.Reset();
            Assert.True(MyUtils.GetBool("TrickSolution1"));
        }
        // This run starts directly in LEV6 with no mirror, so opening the solution is expected to
        // raise an alert and save nothing.
        using (Play p = new Play(scene: "LEV6"))
        {
            string o = Run(p, "wait 0.2;click Counter*6;pick PickLevel 1;wait 0.2;click Solution;show");
            Assert.Contains("alert Can not open solution", o);
            Assert.DoesNotContain("mySolution", o);
            Assert.False(MyUtils.GetBool("TrickSolution1"));
        }
    }

    [Fact]
    public void CounterAndPickerJumpStages()
    {
        using Play p = At(0);
        // Five counter clicks neither complete the level nor show the picker, while the sixth
        // shows both.
        string o = Run(p, "click Counter*5;show");
        Assert.DoesNotContain("_Complete", o);
        Assert.DoesNotContain("PickLevel", o);
        o = p.Do("click Counter", "show");
        InOrder(o, "_Complete|PickLevel");
        Assert.DoesNotContain("(Clone)", o);
        // Picking index 4 opens STAGE 5 and hides _Complete.
        o = p.Do("pick PickLevel 4", "wait 0.2", "show");
        InOrder(o, "STAGE 5|LV4(Clone)");
        Assert.DoesNotContain("_Complete", o);
    }
}
