// Level 3, spot the difference: stages won by three pairs, the time and its penalties, photo downloads.
using System.IO;
using UnityEngine;
using Xunit;

public class DFTests
{
    /// <summary>
    /// This is the number of stages saved for level 3.
    /// </summary>
    static int Stage() { return MyUtils.GetProgressOfTheLevel(3); }

    /// <summary>
    /// GameObject.Find skips inactive objects, so this is true only when an active object has the
    /// name.
    /// </summary>
    static bool On(string name) { return GameObject.Find(name) != null; }

    /// A web mirror holding only the given photos.
    static string Web(params string[] photos)
    {
        // The mirror is a new temporary folder holding copies of the named photos from
        // Play.Mirror, so any other photo fails to download.
        string www = Directory.CreateTempSubdirectory("www").FullName;
        Directory.CreateDirectory(Path.Combine(www, "photos.example"));
        foreach (string f in photos) File.Copy(Path.Combine(Play.Mirror, "photos.example", f), Path.Combine(www, "photos.example", f));
        return www;
    }

    [Fact]
    public void Stage1WonByThreePairsSavesTheStageAndStartsRound1()
    {
        using Play p = new Play(progress: 3, www: Play.Mirror);
        // SpotA0, SpotB1 and SpotA2 are from pairs 0, 1 and 2, so each click finds a new pair and
        // the third wins the stage.
        string s = p.Do("click Level3", "show", "click 1", "wait 0.2", "click SpotA0", "click SpotB1", "click SpotA2", "wait 0.5");
        Assert.Contains("StageItem(Clone) off\n        Number \"2\"", s);
        Assert.Equal(3, s.Split("audio df_found").Length - 1);
        Assert.Contains("ad interstitial", s);
        Assert.Equal(1, Stage());
        Assert.True(On("Round1(Clone)"));
        Assert.False(On("Round0(Clone)"));
        Assert.Contains("Count \"300\"", p.Do("show"));
    }

    [Fact]
    public void TheTwinOfAFoundSpotIsRevealedAndCannotCountAgain()
    {
        using Play p = new Play(progress: 3, www: Play.Mirror);
        // SpotB1 is the twin of the found SpotA1, and SpotA0 the twin of the found SpotB0, so both
        // are expected gone as buttons, leaving two pairs and no saved stage.
        string s = p.Do("click Level3", "click 1", "wait 0.2", "click SpotA1", "click SpotB1", "click SpotB0", "click SpotA0", "wait 0.5", "show");
        Assert.Contains("no button SpotB1", s);
        Assert.Contains("no button SpotA0", s);
        Assert.Contains("SpotB1 off\n", s);
        Assert.Equal(0, Stage());
        p.Do("click SpotA2", "wait 0.5");
        Assert.Equal(1, Stage());
    }

    [Fact]
    public void WrongClicksCutTheTimeAndTheLastOneOrTheTimeUpFails()
    {
        using Play p = new Play(progress: 3, www: Play.Mirror);
        // PhotoA and PhotoB are clicks on no spot: one early, one after 285 of the 300 seconds,
        // and the second is expected to fail the stage.
        string s = p.Do("click Level3", "click 1", "wait 0.2", "click PhotoA", "wait 285", "click PhotoB", "wait 0.5");
        Assert.Equal(2, s.Split("audio df_wrong").Length - 1);
        Assert.True(On("_Fail"));
        Assert.Contains("ad interstitial", s);

        // With no wrong click, the stage is still running at 299 s and fails by 301 s.
        p.Do("key Escape", "wait 0.1", "click Level3", "click 1", "wait 299");
        Assert.False(On("_Fail"));
        Assert.Contains("ad interstitial", p.Do("wait 2"));
        Assert.True(On("_Fail"));
        Assert.False(On("_PlayUI"));
        Assert.Equal(0, Stage());
    }

    [Fact]
    public void Stage8WonShowsCompleteAndCompletesTheLevel()
    {
        // Only stage 8's photos are served, so the missing "alert" shows both downloads came from
        // this mirror.
        string www = Web("df7a.jpg", "df7b.jpg");
        using Play p = new Play(progress: 3, www: www);
        MyUtils.UpdateSaveInt("ProgressOfLevel3", 7);
        Assert.DoesNotContain("alert", p.Do("click Level3", "click 8", "wait 0.2", "click SpotA0", "click SpotA1", "click SpotA2", "wait 0.5"));
        Assert.True(On("_Complete"));
        Assert.False(On("_PlayUI"));
        Assert.Equal(8, Stage());
        Assert.Equal(4, MyUtils.GetProgressOfTheGame());
        Directory.Delete(www, true);
    }

    [Fact]
    public void ADownloadErrorRetriesOnlyTheMissingPhotoOrGoesHome()
    {
        string www = Web("df0a.jpg"), photos = Path.Combine(www, "photos.example");
        using Play p = new Play(progress: 3, www: www);
        // Only photo A is served, so loading stage 1 raises the connection alert.
        Assert.Contains("alert Connection Error", p.Do("click Level3", "click 1", "wait 0.2"));
        Assert.Contains("PhotoB off", p.Do("alert 0", "wait 0.2", "show"));

        // Photo A disappears and photo B appears, so a retry with no alert shows that only the
        // missing B was fetched again.
        File.Move(Path.Combine(photos, "df0a.jpg"), Path.Combine(photos, "df0b.jpg"));
        string s = p.Do("alert 0", "wait 0.2", "show");
        Assert.DoesNotContain("alert", s);
        Assert.Contains("Count \"300\"", s);
        Assert.True(On("PhotoA"));

        // Answering the alert with its second button leaves the game for the Home scene.
        p.Do("key Escape", "wait 0.1", "click Level3", "click 1", "wait 0.2", "alert 1", "wait 0.1");
        Assert.Equal("Home", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Directory.Delete(www, true);
    }
}
