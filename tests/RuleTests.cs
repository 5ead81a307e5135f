/*
 * Pins down the rules behind the jobs: the star keys per difficulty, when stored stars change, the
 * last level's exit, which fail offer shows, how often interstitials come, and which hits and
 * clears count. Like JobTests, it drives the scenes through Play and judges by active objects and
 * PlayerPrefs. ConsoliAds keeps its list across tests, so each interstitial test compares against
 * the count taken at its own start.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : Play
{
    [Theory]
    [InlineData(2, "11")]
    [InlineData(3, "19")]
    public void StarKeyHasTheDifficultyOffset(int difficulty, string key)
    {
        Load(3, difficulty);
        Clear();
        Assert.Equal(3, PlayerPrefs.GetInt(key));
        Assert.Equal(0, PlayerPrefs.GetInt((int.Parse(key) + 1).ToString()));
    }

    [Theory]
    [InlineData(3, 3)]
    [InlineData(4, 2)]
    public void FewerStarsReplaceOnlyAStoredFour(int stored, int kept)
    {
        PlayerPrefs.SetInt("1", stored);
        Load(1);
        // After 25 s about 35 s of 60 remain, which is above 20 but not above 40, so the clear
        // earns two stars.
        Run(25);
        Clear();
        Assert.Equal(2, PlayerPrefs.GetInt("Stars"));
        Assert.Equal(kept, PlayerPrefs.GetInt("1"));
    }

    [Fact]
    public void LastLevelGoesToTheMenu()
    {
        Load(8);
        Clear();
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void TimeOutBeatsACrash()
    {
        Load(1);
        Run(0.1f);
        Enter("Drop");
        // A crash and a time-out fall in the same frame. The expected result counts one ad offer
        // and leaves timeScale at 1.
        PlayerPrefs.SetInt("GameOverCondition", 1);
        Run(0.02f);
        Assert.True(Shown("LevelFailed"));
        Assert.Equal(1, PlayerPrefs.GetInt("AdsCount"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EverySecondTimeOutShowsAnInterstitial()
    {
        int before = ConsoliAds.Instance.shown.Count;
        Load(1);
        // The first time-out shows no interstitial, and the second, after a restart, shows one.
        Run(61);
        Assert.Equal(before, ConsoliAds.Instance.shown.Count);
        Send("Level", "Restart");
        Run(61);
        Assert.Equal(before + 1, ConsoliAds.Instance.shown.Count);
    }

    [Fact]
    public void EverySecondPauseShowsAnInterstitial()
    {
        int before = ConsoliAds.Instance.shown.Count;
        Load(1);
        Send("Level", "PauseButton");
        Run(0.1f);
        Send("Level", "Resumed");
        Assert.Equal(before, ConsoliAds.Instance.shown.Count);
        Send("Level", "PauseButton");
        Run(0.1f);
        Assert.Equal(before + 1, ConsoliAds.Instance.shown.Count);
    }

    [Fact]
    public void EveryFourthClearShowsAnInterstitial()
    {
        int before = ConsoliAds.Instance.shown.Count;
        for (int clears = 1; clears <= 4; clears++)
        {
            Assert.Equal(before, ConsoliAds.Instance.shown.Count);
            Load(1);
            Clear();
        }
        Assert.Equal(before + 1, ConsoliAds.Instance.shown.Count);
    }

    [Theory]
    [InlineData(ShowResult.Skipped)]
    [InlineData(ShowResult.Failed)]
    [InlineData(null)]
    public void NoFinishedAdRestartsTheLevel(ShowResult? answer)
    {
        Load(1);
        Run(0.1f);
        Enter("Drop");
        Run(0.02f);
        var level = GameObject.Find("Level");
        Advertisement.answer = answer;
        Send("Level", "Yes_Click");
        Assert.NotSame(level, GameObject.Find("Level"));
        Assert.False(Shown("LevelFailed"));
    }

    [Theory]
    [InlineData(true, 1, 0, "RewindChinese")]
    [InlineData(true, 0, 2, null)]
    [InlineData(false, 1, 2, "TimeBonusChinese")]
    [InlineData(false, 0, 2, null)]
    public void FailOfferByLanguageAndAdsCount(bool crash, int language, int adsCount, string offer)
    {
        Load(1);
        // These are set after the load and before either failure. A crash with AdsCount 2 shows no
        // offer, yet a time-out with AdsCount 2 and language 1 still shows TimeBonusChinese.
        PlayerPrefs.SetInt("Language", language);
        PlayerPrefs.SetInt("AdsCount", adsCount);
        Run(0.1f);
        if (crash) Enter("Drop");
        Run(crash ? 0.02f : 61);
        Assert.True(Shown("LevelFailed"));
        foreach (var name in new[] { "RewindBtn", "TimeBouns", "RewindChinese", "TimeBonusChinese" })
            Assert.Equal(name == offer, Shown(name));
    }

    [Fact]
    public void SoftOrQuickTrafficHitsChangeNothing()
    {
        Load(1);
        var car = Traffic();
        // A hit at speed 1 hides no bar, and a hit only 1.4 s after the one before is not counted.
        Hit(car, 1);
        Assert.True(Shown("Bar1"));
        Hit(car, 5);
        Run(1.4f);
        Hit(car, 5);
        Assert.True(!Shown("Bar1") && Shown("Bar2"));
    }

    [Fact]
    public void NoCompletionWhileThePlayerMoves()
    {
        Load(1);
        var body = GameObject.Find("Player").GetComponent<Rigidbody>();
        // Either 0.3 of linear speed or 0.3 of angular speed keeps the Check stay from completing
        // the level.
        body.velocity = new Vector3(0, 0, 0.3f);
        Clear();
        body.velocity = default;
        body.angularVelocity = new Vector3(0, 0.3f, 0);
        Clear();
        Assert.Equal(0, PlayerPrefs.GetInt("GameComplete"));
        Assert.False(Shown("LevelClear"));
    }
}
