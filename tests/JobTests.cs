/*
 * Drives the menu and the built levels through the Play helpers, one test per job, and checks what
 * each job leaves behind. The checks cover which objects are active, the PlayerPrefs values,
 * Time.timeScale, AudioListener.volume and the ads and notifications that the stubs record. Time
 * passes only through Run, in frames of 0.02 s, so every timing here is a count of frames. A
 * message sent with Send or Enter is handled at once, and any scene load it asks for is done
 * before the next line.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, in its order.</summary>
public class JobTests : Play
{
    [Theory]
    [InlineData(1, "boxes", "MediumLevel HardLevel barrel Cylenders")]
    [InlineData(2, "barrel MediumLevel", "HardLevel Cylenders boxes")]
    [InlineData(3, "Cylenders MediumLevel HardLevel", "barrel boxes")]
    public void LevelStartsByDifficulty(int difficulty, string shown, string hidden)
    {
        // Sound 0 is stored before the load, and the level is expected to mute the listener from
        // it.
        Load(1, difficulty, sound: 0);
        Assert.All(shown.Split(' '), name => Assert.True(Shown(name), name));
        Assert.All((hidden + " LevelClear LevelFailed LevelPaused AddPermission").Split(' '), name => Assert.False(Shown(name), name));
        Assert.True(Shown("TimeGui"));
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void TimeOutShowsTheTimeBonusOffer()
    {
        Load(1);
        // These 2950 frames leave about 1 s on the 60 s clock, and 1.2 s more passes zero with
        // frames to spare.
        Run(59);
        Assert.False(Shown("LevelFailed"));
        Run(1.2f);
        Assert.True(Shown("LevelFailed") && Shown("TimeBouns") && !Shown("RewindBtn") && !Shown("TimeGui"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("AdsCount"));
    }

    [Fact]
    public void FinishedAdGivesExtraTime()
    {
        Load(1);
        // Past the time-out, CallAwake with a finished ad ready is expected to add CounterTime's
        // 30 s. The fail screen therefore stays off for 29 s and comes back 1.2 s later.
        Run(61);
        Advertisement.answer = ShowResult.Finished;
        Send("Level", "CallAwake");
        Assert.False(Shown("LevelFailed"));
        Run(29);
        Assert.False(Shown("LevelFailed"));
        Assert.Equal(1, Time.timeScale);
        Run(1.2f);
        Assert.True(Shown("LevelFailed"));
    }

    [Fact]
    public void CrashShowsTheRewindOffer()
    {
        Load(1);
        Run(1);
        Enter("Drop");
        // One frame lets the level react to the crash that the Drop trigger reported.
        Run(0.02f);
        Assert.True(Shown("LevelFailed") && Shown("RewindBtn") && !Shown("TimeBouns"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void ThirdTrafficHitIsACrash()
    {
        Load(1);
        var car = Traffic();
        // Hits at speed 5, each 1.6 s after the one before, hide one bar apiece, and the third
        // sets GameOver.
        for (int i = 1; i <= 3; i++)
        {
            Assert.Equal(0, PlayerPrefs.GetInt("GameOver"));
            Hit(car, 5);
            Assert.False(Shown("Bar" + i));
            Run(1.6f);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
    }

    [Fact]
    public void RewindWalksThePlayerBack()
    {
        Load(1);
        var car = Traffic();
        Hit(car, 5);
        Run(1.6f);
        Hit(car, 5);
        GameObject.Find("Barrel1").transform.position = new Vector3(0, 0, 0);
        var player = GameObject.Find("Player").transform;
        // The player spends 0.5 s at each of z = 1 to 6, one recorded frame per Update.
        // RewindManager skips frames whose deltaTime is 0, so the paused fail screen adds none,
        // and 2.1 s of rewinding should land between z = 2 and 4.
        for (int z = 1; z <= 6; z++)
        {
            player.position = new Vector3(0, 0, z);
            Run(0.5f);
        }
        Enter("Drop");
        Run(0.1f);
        Send("Level", "Adpermisions");
        Advertisement.answer = ShowResult.Finished;
        Send("Level", "Yes_Click");
        Run(2.1f);
        Assert.InRange(player.position.z, 2, 4);
        Assert.False(RewindManager.RewindStarted);
        Assert.True(Shown("Bar1") && Shown("Bar2"));
        // BarrelsCounter puts the moved barrel back where Start found it.
        Assert.Equal(new Vector3(5, 0, 20), GameObject.Find("Barrel1").transform.position);
        Assert.False(Shown("LevelFailed") || Shown("AddPermission"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        // After 2.5 s at z = 9, every recent frame holds z = 9, so the short second rewind leaves
        // the player there.
        player.position = new Vector3(0, 0, 9);
        Run(2.5f);
        Enter("Drop");
        Run(0.02f);
        Advertisement.answer = ShowResult.Finished;
        Send("Level", "Yes_Click");
        Run(0.1f);
        Assert.Equal(9, player.position.z);
    }

    [Theory]
    [InlineData(4, 0)]
    [InlineData(2, 2)]
    public void LevelCompleteKeepsTheStars(int next, int kept)
    {
        // Key "1" gets the three stars of a quick clear. A stored 4 under key "2" becomes 0, while
        // a stored 2 stays.
        PlayerPrefs.SetInt("2", next);
        Load(1);
        Clear();
        Assert.True(Shown("LevelClear") && !Shown("TimeGui"));
        Assert.Equal(3, PlayerPrefs.GetInt("1"));
        Assert.Equal(kept, PlayerPrefs.GetInt("2"));
        Run(1.5f);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PauseAndResume()
    {
        Load(1);
        Run(0.1f);
        Send("Level", "PauseButton");
        Assert.True(Shown("LevelPaused") && !Shown("TimeGui"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Send("Level", "Resumed");
        Assert.True(!Shown("LevelPaused") && Shown("TimeGui"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void RestartAndSceneChange()
    {
        Load(1);
        var level = GameObject.Find("Level");
        // Send ends the frame, so each requested load is already done when the next line checks
        // it.
        Send("Level", "Restart");
        Assert.NotSame(level, GameObject.Find("Level"));
        Send("Level", "LoadScene", 4);
        Assert.Equal(4, Application.loadedLevel);
        Send("Level", "Adpermision", "BackToMain");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void InterstitialForTheScene()
    {
        PlayerPrefs.SetInt("UnityAd", 1);
        Load(3);
        Run(0.02f);
        Assert.Equal(3, ConsoliAds.Instance.shown[^1]);
        Assert.Equal(0, PlayerPrefs.GetInt("UnityAd"));
    }

    [Fact]
    public void ReturnReminder()
    {
        // A notification pending before the menu loads is expected to be gone after one frame.
        // Escape held for one frame then schedules id 1 to repeat every 172800 s, which is two
        // days, and a pause sets the same first delay.
        LocalNotification.SendRepeatingNotification(1, 1, 1, "", "", default, true, true, true, "");
        Load(0);
        Run(0.02f);
        Assert.Empty(LocalNotification.pending);
        Input.held = KeyCode.Escape;
        Run(0.02f);
        Input.held = KeyCode.None;
        Assert.Equal(172800, LocalNotification.pending[1].timeout);
        LocalNotification.pending.Clear();
        Send("Ads", "OnApplicationPause");
        Assert.Equal(172800, LocalNotification.pending[1].delay);
    }

    [Fact]
    public void TrafficAppearsOnce()
    {
        Load(1);
        Enter("Gate4");
        // Car4 is still hidden 0.9 s after Gate4 but is out after Traffic's further 1.3 s, while
        // Car2 and Car5 stay hidden.
        Run(0.9f);
        Assert.False(Shown("Car4"));
        Assert.NotNull(Traffic());
        Assert.True(Shown("Car4") && !Shown("Car2") && !Shown("Car5"));
        Assert.Equal(1, PlayerPrefs.GetInt("TraffiCar1"));
    }

    [Fact]
    public void OptionsShowOnlyTheBackButton()
    {
        Load(0);
        Assert.True(Shown("BtnBack") && Shown("Options"));
        Assert.False(Shown("SteeringOFF") || Shown("AcceleroONN") || Shown("ToggleSoundOFF") || Shown("ToggleViberONN"));
    }

    [Fact]
    public void DashColour()
    {
        PlayerPrefs.SetInt("CheckColor", 2);
        Load(1);
        Assert.Equal("Color2", GameObject.Find("Dash").GetComponent<MeshRenderer>().material.name);
    }

    [Fact]
    public void ShowroomCarTurns()
    {
        Load(0);
        var car = GameObject.Find("Showroom").transform;
        Run(1);
        // The car turns twenty degrees over 50 frames, one second. At timeScale 0 deltaTime is 0,
        // so the angle stays.
        Assert.Equal(20, car.eulerAngles.y, 1);
        Time.timeScale = 0;
        Run(1);
        Assert.Equal(20, car.eulerAngles.y, 1);
    }
}
