/*
 * Builds a temporary mirror of the web for each test, laid out as a folder per host, holding a
 * connection-check page, a JSON promotion list and image files. Each test then runs the home
 * screen against that mirror, or with none, and reads the printed output. Between banner checks
 * each test runs Reload and expects the banner to have moved to the next promotion. The last test
 * exercises the ad object directly with no mirror.
 */
using System.IO;
using System.Linq;
using Xunit;

public class PromotionTests
{
    /// <summary>
    /// Seven Unlock clicks are the fixed sequence the tests run to advance the banner to its next
    /// entry.
    /// </summary>
    static readonly string[] Reload = Enumerable.Repeat("click Unlock", 7).ToArray();

    /// A mirror with the connection check, the promotion list and the named images.
    static string Mirror(string list, params (string name, bool small)[] images)
    {
        string root = Directory.CreateTempSubdirectory("www").FullName;
        Directory.CreateDirectory(Path.Combine(root, "google.com"));
        File.WriteAllText(Path.Combine(root, "google.com", "index.html"), "ok");
        // The promotion list is served as the body of the exec file under the script's host and
        // path.
        string exec = Path.Combine(root, "script.google.com", "macros", "s", "YOUR_SCRIPT_ID");
        Directory.CreateDirectory(exec);
        File.WriteAllText(Path.Combine(exec, "exec"), list);
        Directory.CreateDirectory(Path.Combine(root, "img.test"));
        foreach (var (name, small) in images) File.WriteAllBytes(Path.Combine(root, "img.test", name + ".jpg"), Png(small));
        return root;
    }

    /// <summary>
    /// Each entry points its image at the img.test host, which the mirror serves from its img.test
    /// folder, and its Android link at a store URL that the banner-click assertions look for.
    /// </summary>
    static string Entry(string name) { return "{\"ImageName\":\"" + name + "\",\"ImageLink\":\"https://img.test/" + name + ".jpg\",\"Android\":\"https://store.test/" + name + "\",\"iOS\":\"x\"}"; }

    /// The mirror's placeholder pictures: a 480x160 banner and an 8x6 photo.
    static byte[] Png(bool small)
    {
        // small picks the 8x6 photo, and otherwise the 480x160 banner, both copied byte for byte
        // from the shared mirror.
        return File.ReadAllBytes(small ? Path.Combine(Play.Mirror, "s22.postimg.cc", "whcmph3i9", "mm0.jpg") : Path.Combine(Play.Mirror, "promo.example", "promo0.jpg"));
    }

    [Fact]
    public void BannerCyclesThroughThePromotionsAndOpensTheirLinks()
    {
        // The two images differ in size so the printed banner dimensions show which promotion is
        // current.
        string www = Mirror("[" + Entry("a") + "," + Entry("b") + "]", ("a", false), ("b", true));
        using (Play p = new Play(www: www))
        {
            // No banner appears before the first Reload.
            Assert.DoesNotContain("Banner", p.Do("wait 0.5", "show"));
            Assert.Contains("Banner [480x160]", p.Do(Reload.Append("show").ToArray()));
            Assert.Contains("url https://store.test/a", p.Do("click Banner"));
            Assert.Contains("Banner [8x6]", p.Do(Reload.Append("show").ToArray()));
            Assert.Contains("url https://store.test/b", p.Do("click Banner"));
            // An image that was downloaded is stored under the Ads folder by its ImageName.
            Assert.True(File.Exists(Path.Combine(p.Data, "Ads", "b.jpg")));
        }
    }

    [Fact]
    public void CachedImageIsReadFromAdsAndUnsafeNamesAreSkipped()
    {
        // Only x is served by the mirror, so a's banner can come only from the file written into
        // Ads.
        string www = Mirror("[" + Entry("a") + "," + Entry("../x") + "]", ("x", true));
        using (Play p = new Play(www: www))
        {
            Directory.CreateDirectory(Path.Combine(p.Data, "Ads"));
            File.WriteAllBytes(Path.Combine(p.Data, "Ads", "a.jpg"), Png(true));
            Assert.Contains("Banner [8x6]", p.Do(Reload.Prepend("wait 0.5").Append("show").ToArray()));
            // The parent-directory segment in the second name is expected to write no x.jpg beside
            // Ads.
            Assert.False(File.Exists(Path.Combine(p.Data, "x.jpg")));
            // The next cycle lands on the "../x" entry and is expected to show no banner.
            Assert.DoesNotContain("Banner", p.Do(Reload.Append("show").ToArray()));
        }
    }

    [Fact]
    public void OfflineOrWithNoPromotionsThereIsNoBannerAndNoError()
    {
        // A null root runs offline, and "[]" is an empty promotion list.
        foreach (string www in new[] { null, Mirror("[]") })
            using (Play p = new Play(www: www))
            {
                string output = p.Do(Reload.Prepend("wait 0.5").Append("show").ToArray());
                Assert.DoesNotContain("Banner", output);
                Assert.DoesNotContain("error", output);
            }
    }

    [Fact]
    public void AdsNetworkShowsAnInterstitialAfterItsDelayAndPlaysRewardedVideos()
    {
        using (Play p = new Play())
        {
            // callShowAd with 1 prints nothing at once; the interstitial is expected after 1.5
            // seconds.
            Assert.DoesNotContain("ad", p.Do("send Adnetworks callShowAd 1"));
            Assert.Contains("ad interstitial", p.Do("wait 1.5"));
            Assert.Contains("ad rewarded", p.Do("send Adnetworks PlayRewardVideo"));
            // After a rewarded video, CheckRewardVideo on the ad object reports true.
            Assert.True(UnityEngine.GameObject.Find(MyCommon._AdObjectName).GetComponent<AdsNetwork>().CheckRewardVideo());
        }
    }
}
