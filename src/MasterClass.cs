/*
 * Runs one level's flow from flags in PlayerPrefs, such as those that checkpoint and PlayerDropps
 * write. Awake reads the stored difficulty to pick which level objects are active, hides the
 * result panels and zeroes the outcome flags. Update then polls GameOverCondition, GameOver and
 * GameComplete each frame and, once per outcome, shows the matching panel, mutes audio and freezes
 * time. Clearing a level also stores a star count under a key built from the scene index and
 * difficulty, and several counters set UnityAd every few events. A finished rewarded ad leads to
 * extra time or a rewind; a skipped or failed ad reloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;


public class MasterClass : MonoBehaviour
{
    public string NextLevel;

    public GameObject MediumLevel;
    public GameObject HardLevel;

    public GameObject barrel;
    public GameObject Cylenders;
    public GameObject boxes;
    public GameObject LevelClear;
    public GameObject LevelFailed;
    public GameObject LevelPaused;
    public GameObject AddPermission;
    public GameObject TimeGui;

    private CounterTime counterTime;
    private BarrelsCounter barrelsCounter;
    private RewindManager rewindManager;

    /// <summary>
    /// Read in Awake. Values 1, 2 and 3 choose the level objects and the star-key offset of 0, 8 or
    /// 16. Any other value, including the 0 that GetInt returns for a missing key, leaves the level
    /// objects as the scene has them and records no stars.
    /// </summary>
    private int difficulty;
    private bool chekOver;
    private bool chekComplete;
    private bool pauseBtn;
    /// <summary>
    /// These three flags let Update handle each outcome only once. Awake re-arms all three;
    /// RewindBtn2 re-arms only showCrash.
    /// </summary>
    private bool showCrash = true;
    private bool showTimeOut = true;
    private bool showClear = true;
    /// <summary>
    /// Set by a timeout and cleared by a crash. AdCallbackhandler reads it to choose between adding
    /// time and rewinding.
    /// </summary>
    private bool AdTimeBool = false;


    [SerializeField]
    public string UnityAdID = "YOUR_UNITY_GAME_ID";

    void OnEnable()
    {
        // Runs on each enable, so AdsCount counts only timeouts since then. SetBonusRevindLog
        // offers a bonus button only while this count is 0 or 1.
        PlayerPrefs.SetInt("AdsCount", 0);
    }



    void Awake()
    {
        difficulty = PlayerPrefs.GetInt("DefficultiLevel");
        if (difficulty == 1)
        {
            boxes.SetActive(true);
            MediumLevel.SetActive(false);
            HardLevel.SetActive(false);
            barrel.SetActive(false);
            Cylenders.SetActive(false);
        }
        else if (difficulty == 2)
        {
            barrel.SetActive(true);
            MediumLevel.SetActive(true);
            HardLevel.SetActive(false);
            Cylenders.SetActive(false);
            boxes.SetActive(false);
        }
        else if (difficulty == 3)
        {
            Cylenders.SetActive(true);
            MediumLevel.SetActive(true);
            HardLevel.SetActive(true);
            barrel.SetActive(false);
            boxes.SetActive(false);
        }
        showCrash = true;
        showTimeOut = true;
        showClear = true;
        LevelClear.SetActive(false);
        LevelFailed.SetActive(false);
        LevelPaused.SetActive(false);
        AddPermission.SetActive(false);
        TimeGui.SetActive(true);
        chekOver = true;
        chekComplete = true;
        pauseBtn = true;
        // Zeroing these keys stops a flag left from the previous play from firing in the first
        // Update, because PlayerPrefs values persist across scene loads.
        PlayerPrefs.SetInt("GameOver", 0);
        PlayerPrefs.SetInt("GameComplete", 0);
        PlayerPrefs.SetInt("GameOverCondition", 0);
        PlayerPrefs.SetInt("Paused", 0);
        // A ToggleSou of 0 means muted. Panels mute audio, and RewindBtn2 and Resumed restore it
        // from this same key.
        if (PlayerPrefs.GetInt("ToggleSou") == 0)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }

    }
    void Start()
    {
        Time.timeScale = 1;
        Handheld.StopActivityIndicator();
        Advertisement.Initialize(UnityAdID, false);
        // GameObject.Find returns null when no object has that name, so a missing "Time",
        // "OffRoadTerrian" or "RewindManager" object throws here.
        counterTime = GameObject.Find("Time").GetComponent<CounterTime>();
        barrelsCounter = GameObject.Find("OffRoadTerrian").GetComponent<BarrelsCounter>();
        rewindManager = GameObject.Find("RewindManager").GetComponent<RewindManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Timeout is tested before crash and crash before clear, so only one branch runs per frame
        // even if several flags are 1.
        if (PlayerPrefs.GetInt("GameOverCondition") == 1 && showTimeOut)
        {
            AdTimeBool = true;
            LevelFailed.SetActive(true);
            TimeGui.SetActive(false);
            // Invoke counts scaled time, so the freeze comes after 0.1 s of game time; the crash
            // branch freezes at once.
            Invoke("FreezeTime", 0.1f);
            AudioListener.volume = 0;

            // Sets UnityAd on every second timeout: the counter goes 0 to 1 with no effect, then 1
            // to 2, which sets UnityAd and resets the counter to 0. The counter persists across
            // levels.
            PlayerPrefs.SetInt("GameOverAdCounter", PlayerPrefs.GetInt("GameOverAdCounter") + 1);
            if (PlayerPrefs.GetInt("GameOverAdCounter") == 2)
            {
                PlayerPrefs.SetInt("UnityAd", 1);
                PlayerPrefs.SetInt("GameOverAdCounter", 0);
            }
            PlayerPrefs.SetInt("AdsCount", PlayerPrefs.GetInt("AdsCount") + 1);

            showTimeOut = false;
        }
        else if (PlayerPrefs.GetInt("GameOver") == 1 && showCrash)
        {
            AdTimeBool = false;
            LevelFailed.SetActive(true);
            TimeGui.SetActive(false);
            Time.timeScale = 0;
            AudioListener.volume = 0;
            showCrash = false;
        }
        else if (PlayerPrefs.GetInt("GameComplete") == 1 && showClear)
        {
            TimeGui.SetActive(false);
            LevelClear.SetActive(true);
            AudioListener.volume = 0;
            Invoke("FreezeTime", 1.5f);//anim time
            if (difficulty == 1)
            {
                // The key is the scene's build index plus a difficulty offset. Scene 3 uses key
                // "3" on difficulty 1, "11" on difficulty 2 and "19" on difficulty 3.
                int starKey = Application.loadedLevel;

                // A stored 4 is reset to 0 before the comparison, so it never counts as a score to
                // keep.
                if (PlayerPrefs.GetInt(starKey.ToString()) == 4)
                {
                    PlayerPrefs.SetInt(starKey.ToString(), 0);

                }
                // The stored value only rises. If "3" holds 1 and Stars is 2, it becomes 2. If
                // Stars is 0, it stays 1.
                if (PlayerPrefs.GetInt(starKey.ToString()) <= PlayerPrefs.GetInt("Stars"))
                {
                    PlayerPrefs.SetInt(starKey.ToString(), PlayerPrefs.GetInt("Stars"));
                }
                // When NextLevel is "MainMenu", scene 0 loads straight away. Otherwise the next key is
                // set to 0 unless it already holds stars.
                if (NextLevel == "MainMenu")
                {
                    Application.LoadLevel(0);
                }
                else if (PlayerPrefs.GetInt((starKey + 1).ToString()) == 0 || PlayerPrefs.GetInt((starKey + 1).ToString()) == 4)
                {
                    PlayerPrefs.SetInt((starKey + 1).ToString(), 0);
                }
            }
            if (difficulty == 2)
            {
                int starKey = Application.loadedLevel;
                // The same layout as difficulty 1, shifted by 8, so scene 3 reads and writes key
                // "11" and its next key "12".
                starKey += 8;
                if (PlayerPrefs.GetInt(starKey.ToString()) == 4)
                {
                    PlayerPrefs.SetInt(starKey.ToString(), 0);

                }
                if (PlayerPrefs.GetInt(starKey.ToString()) < PlayerPrefs.GetInt("Stars"))
                {
                    PlayerPrefs.SetInt(starKey.ToString(), PlayerPrefs.GetInt("Stars"));
                }
                if (NextLevel == "MainMenu")
                {
                    Application.LoadLevel(0);
                }
                else if (PlayerPrefs.GetInt((starKey + 1).ToString()) == 0 || PlayerPrefs.GetInt((starKey + 1).ToString()) == 4)
                {
                    PlayerPrefs.SetInt((starKey + 1).ToString(), 0);
                }
            }

            if (difficulty == 3)
            {
                int starKey = Application.loadedLevel;
                // Shifted by 16, so scene 3 uses key "19" and its next key "20".
                starKey += 16;
                if (PlayerPrefs.GetInt(starKey.ToString()) == 4)
                {
                    PlayerPrefs.SetInt(starKey.ToString(), 0);

                }
                if (PlayerPrefs.GetInt(starKey.ToString()) < PlayerPrefs.GetInt("Stars"))
                {
                    PlayerPrefs.SetInt(starKey.ToString(), PlayerPrefs.GetInt("Stars"));
                }
                if (NextLevel == "MainMenu")
                {
                    Application.LoadLevel(0);
                }
                else if (PlayerPrefs.GetInt((starKey + 1).ToString()) == 0 || PlayerPrefs.GetInt((starKey + 1).ToString()) == 4)
                {
                    PlayerPrefs.SetInt((starKey + 1).ToString(), 0);
                }
            }
            // chekAdComplete alternates, so only every second clear advances LevelClearAdCounter.
            // Across clears 1 to 4 the counter goes 0, 1, 1, 2, and UnityAd is set on the fourth
            // clear.
            if (PlayerPrefs.GetInt("chekAdComplete") == 0)
            {
                PlayerPrefs.SetInt("chekAdComplete", 1);
            }
            else if (PlayerPrefs.GetInt("chekAdComplete") == 1)
            {
                PlayerPrefs.SetInt("chekAdComplete", 0);
                PlayerPrefs.SetInt("LevelClearAdCounter", PlayerPrefs.GetInt("LevelClearAdCounter") + 1);
                if (PlayerPrefs.GetInt("LevelClearAdCounter") == 2)
                {
                    PlayerPrefs.SetInt("UnityAd", 1);
                    PlayerPrefs.SetInt("LevelClearAdCounter", 0);
                }
            }

            showClear = false;
        }

    }

    /// <summary>
    /// Undoes the crash state. It clears GameOver and re-arms showCrash so a later crash shows the
    /// panel again, then restores volume and time.
    /// </summary>
    public void RewindBtn2()
    {
        showCrash = true;
        PlayerPrefs.SetInt("GameOver", 0);
        LevelFailed.SetActive(false);
        TimeGui.SetActive(true);
        if (PlayerPrefs.GetInt("ToggleSou") == 0)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }
        Time.timeScale = 1;

    }


    /// <summary>
    /// Re-runs the Awake reset without reloading the scene, then asks for a rewarded ad. If no ad
    /// is ready, ShowAd reloads the scene anyway.
    /// </summary>
    public void CallAwake()
    {
        Time.timeScale = 1;
        Awake();
        ShowAd("rewardedVideo");
    }

    /// <summary>
    /// Called only by name through Invoke, so renaming it breaks those calls silently.
    /// </summary>
    void FreezeTime()
    {
        Time.timeScale = 0;
    }

    public void Adpermisions()
    {
        LevelClear.SetActive(false);
        LevelFailed.SetActive(false);
        LevelPaused.SetActive(false);
        AddPermission.SetActive(true);

    }



    /// <summary>
    /// Only "BackToMain" acts, loading scene 0; any other string does nothing.
    /// </summary>
    public void Adpermision(string x)
    {

        if (x == "BackToMain")
        {
            LoadScene(0);
        }
    }




    public void PauseButton()
    {

        AudioListener.volume = 0;
        LevelPaused.SetActive(true);
        TimeGui.SetActive(false);
        // Sets UnityAd on every second pause, in the same pattern as the timeout counter.
        PlayerPrefs.SetInt("PauseAdCounter", PlayerPrefs.GetInt("PauseAdCounter") + 1);
        if (PlayerPrefs.GetInt("PauseAdCounter") == 2)
        {
            PlayerPrefs.SetInt("UnityAd", 1);
            PlayerPrefs.SetInt("PauseAdCounter", 0);
        }
        Time.timeScale = 0;


    }

    public void Resumed()
    {
        if (PlayerPrefs.GetInt("ToggleSou") == 0)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }
        LevelPaused.SetActive(false);
        TimeGui.SetActive(true);
        PlayerPrefs.SetInt("Paused", 0);
        Time.timeScale = 1;

    }

    public void LoadScene(int SceneName)
    {
        Application.LoadLevel(SceneName);
    }
    public void Restart()
    {
        // Reloads the current scene by its index, so Awake and Start run again from scratch.
        Application.LoadLevel(Application.loadedLevel);

    }

    #region Ads

    public void Yes_Click()
    {
        ShowAd("rewardedVideo");
    }


    /// <summary>
    /// timeScale must be 1 before Invoke because Invoke counts scaled time; at 0, StartRec would
    /// never fire. The rewind runs for 2 s of game time before StartRec switches back to recording.
    /// </summary>
    public void RewindPlease()
    {
        Time.timeScale = 1;
        RewindManager.StartRewind();
        Invoke("StartRec", 2f);
        RewindBtn2();
        barrelsCounter.RewindGame();
        LevelClear.SetActive(false);
        LevelFailed.SetActive(false);
        LevelPaused.SetActive(false);
        AddPermission.SetActive(false);
    }

    public void No_Click()
    {

    }

    public void ShowAd(string zone = "rewardedVideo")
    {
        // AdCallbackhandler gets the ad result. When no ad is ready, the scene reloads instead, so
        // the player gets no reward.
        ShowOptions options = new ShowOptions { resultCallback = AdCallbackhandler };
        if (Advertisement.IsReady(zone))
        {
            Advertisement.Show(zone, options);

        }
        else
        {
            Restart();
            Time.timeScale = 1;

        }
    }




    void StartRec()
    {
        RewindManager.StopRewind();
        RewindManager.StartRecord();
    }

    /// <summary>
    /// Finished restores time and then picks extra time for a timeout or a rewind for a crash.
    /// Skipped and Failed both reload the scene, losing progress.
    /// </summary>
    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Time.timeScale = 1;
                if (AdTimeBool == true)
                {

                    counterTime.AdTime();
                    AdTimeBool = false;
                    LevelClear.SetActive(false);
                    LevelFailed.SetActive(false);
                    LevelPaused.SetActive(false);
                    AddPermission.SetActive(false);
                }
                else
                {
                    RewindPlease();
                }
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                Restart();
                break;
            case ShowResult.Failed:
                Restart();
                break;
        }
    }

    IEnumerator WaitForAd()
    {
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }
    #endregion Ad's
}
