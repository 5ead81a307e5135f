// The start: does the engine's part (the scenes, built as Application.LoadLevel asks for them) and
// the player's part (one command a line on standard input, as ../shared/JOBS.md lists them).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

public static class Program
{
    /// <summary>
    /// Each new GameObject joins the scene list as it is built and starts active, so only active
    /// false changes anything here. An object built inactive is not woken when the load ends, so
    /// its scripts get no Awake or OnEnable until something activates it.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", bool active = true)
    {
        var o = new GameObject(name) { tag = tag };
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Traffic cars carry the Traffic tag and a Collider, so a command or a test can hand them to
    /// the player inside a Collision.
    /// </summary>
    static GameObject Car(string name)
    {
        var car = Make(name, "Traffic");
        car.AddComponent<Collider>();
        return car;
    }

    /// <summary>Scene 0 is the menu, scenes 1 to 8 the levels.</summary>
    public static void Build(int n)
    {
        // The ad and notification scripts are built into every scene, menu and levels alike,
        // before the branch on n.
        var ads = Make("Ads");
        ads.AddComponent<AdCallScript>();
        ads.AddComponent<AndLocalNotification>();
        if (n == 0)
        {
            Make("Showroom").AddComponent<Rotatincar>();
            var options = Make("Options").AddComponent<Optionscript>();
            options.SteeringOFF = Make("SteeringOFF");
            options.ButtonSteerOFF = Make("ButtonSteerOFF");
            options.AcceleroOFF = Make("AcceleroOFF");
            options.AcceleroONN = Make("AcceleroONN");
            options.ButtonSteerONN = Make("ButtonSteerONN");
            options.SteeringONN = Make("SteeringONN");
            options.ToggleViberONN = Make("ToggleViberONN");
            options.ToggleViberOFF = Make("ToggleViberOFF");
            options.ToggleSoundONN = Make("ToggleSoundONN");
            options.ToggleSoundOFF = Make("ToggleSoundOFF");
            options.BtnBack = Make("BtnBack");
            return;
        }
        var level = Make("Level").AddComponent<MasterClass>();
        // The last level leads back to the menu and any other level names the next one, so
        // Build(3) gives "Level4" and Build(8) gives "MainMenu".
        level.NextLevel = n == 8 ? "MainMenu" : "Level" + (n + 1);
        level.MediumLevel = Make("MediumLevel");
        level.HardLevel = Make("HardLevel");
        level.barrel = Make("barrel");
        level.Cylenders = Make("Cylenders");
        level.boxes = Make("boxes");
        level.LevelClear = Make("LevelClear");
        level.LevelFailed = Make("LevelFailed");
        var offer = level.LevelFailed.AddComponent<SetBonusRevindLog>();
        // The four fail offers start inactive, so GameObject.Find, and with it the tests' Shown,
        // sees none of them until one is turned on.
        offer.RewindBtn = Make("RewindBtn", active: false);
        offer.TimeBouns = Make("TimeBouns", active: false);
        offer.RewindChinese = Make("RewindChinese", active: false);
        offer.TimeBonusChinese = Make("TimeBonusChinese", active: false);
        level.LevelPaused = Make("LevelPaused");
        level.AddPermission = Make("AddPermission");
        level.TimeGui = Make("TimeGui");
        var time = Make("Time").AddComponent<CounterTime>();
        // The level gives sixty seconds of play and thirty more after a finished ad. CounterTime
        // gives three stars above 40 s left, two above 20 s and one otherwise.
        time.LevelTime = 60;
        time.ExtraTime = 30;
        var barrels = Make("OffRoadTerrian").AddComponent<BarrelsCounter>();
        barrels.Barrels = new[] { Make("Barrel1"), Make("Barrel2") };
        barrels.Barrels[0].transform.position = new Vector3(5, 0, 20);
        barrels.Barrels[1].transform.position = new Vector3(-5, 0, 40);
        var rewind = Make("RewindManager").AddComponent<RewindManager>();
        var player = Make("Player");
        // RewindManager records only the player's transform. The barrels go back to their places
        // through BarrelsCounter instead.
        rewind.Rewind = new[] { player.transform };
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        player.AddComponent<checkpoint>().Bar = new[] { Make("Bar1"), Make("Bar2"), Make("Bar3") };
        player.AddComponent<PlayerDropps>();
        var dash = Make("Dash");
        dash.AddComponent<MeshRenderer>();
        // These are four materials named Color0 to Color3. The tests expect a stored CheckColor of
        // 2 to leave Color2 on the Dash renderer.
        dash.AddComponent<ShowColorDash>().Mcolor = Enumerable.Range(0, 4).Select(i => new Material { name = "Color" + i }).ToArray();
        Make("Check", "Check").AddComponent<Collider>();
        Make("Drop", "Hitcar").AddComponent<Collider>();
        // Gate1 to Gate5 carry the tags TraffiCar1 to TraffiCar5, so each gate can be entered as a
        // trigger of its own.
        for (int i = 1; i <= 5; i++) Make("Gate" + i, "TraffiCar" + i).AddComponent<Collider>();
        var traffic = Make("Traffic").AddComponent<TrafficArManager>();
        traffic.Car1 = Car("Car1");
        traffic.Car2 = Car("Car2");
        traffic.Car3 = Car("Car3");
        // Cars 4 and 5 each get their own SingleCarscript, whose CarNo matches the tag of the gate
        // with the same number.
        for (int i = 4; i <= 5; i++)
        {
            var single = Make("Single" + i).AddComponent<SingleCarscript>();
            single.Car = Car("Car" + i);
            single.CarNo = "TraffiCar" + i;
        }
    }

    /// <summary>
    /// Unlike GameObject.Find, which skips inactive objects, this also finds hidden ones, so
    /// commands can reach them. An unknown name throws ArgumentException, which Main reports.
    /// </summary>
    static GameObject Named(string name) =>
        GameObject.scene.Find(o => o.name == name) ?? throw new ArgumentException("no object " + name);

    /// <summary>
    /// The invariant culture makes "0.5" parse the same whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Show()
    {
        Console.WriteLine($"scene {Application.loadedLevel}, timeScale {Time.timeScale}, volume {AudioListener.volume}");
        Console.WriteLine("objects: " + string.Join(", ", GameObject.scene.Where(o => o.activeSelf).Select(o =>
        {
            var t = o.transform;
            var material = o.GetComponent<MeshRenderer>()?.material;
            // A zero position or rotation is left out, so an untouched object prints its name
            // alone.
            return o.name + (t.position.Equals(default(Vector3)) ? "" : " at " + t.position)
                + (t.eulerAngles.Equals(default(Vector3)) ? "" : " turned " + t.eulerAngles)
                + (material == null ? "" : " " + material.name);
        })));
        Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
    }

    static void Main()
    {
        // Float text in Show, such as Vector3's ToString, then uses a dot whatever the machine's
        // locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The builder must be set before the first EndFrame, which clears the scene, calls
        // Build(0) and wakes the active objects.
        Application.sceneBuilder = Build;
        Application.LoadLevel(0);
        Application.EndFrame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            try
            {
                switch (w[0])
                {
                    case "set": PlayerPrefs.SetInt(w[1], int.Parse(w[2])); break;
                    case "load": Application.LoadLevel(int.Parse(w[1])); break;
                    case "run":
                        // Seconds become 0.02 s frames, rounded because the float division can
                        // fall just short, so "run 1.5" gives 75 frames. At timeScale 0 the frames
                        // still run, but deltaTime is 0.
                        for (int i = (int)Math.Round(Number(w[1]) / 0.02f); i > 0; i--) Application.RunFrame();
                        break;
                    case "send":
                        // The optional fourth word is sent as an int when it parses as one, else
                        // as a string. With no fourth word, null is sent and Message falls back to
                        // the method's default parameter value.
                        Named(w[1]).SendMessage(w[2], w.Length < 4 ? null : int.TryParse(w[3], out int n) ? n : w[3]);
                        break;
                    case "enter": Named(w[1]).SendMessage("OnTriggerEnter", Named(w[2]).GetComponent<Collider>()); break;
                    case "stay": Named(w[1]).SendMessage("OnTriggerStay", Named(w[2]).GetComponent<Collider>()); break;
                    case "hit": Named(w[1]).SendMessage("OnCollisionEnter", new Collision(Named(w[2]), new Vector3(0, 0, Number(w[3])))); break;
                    case "move": Named(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4])); break;
                    case "speed": Named(w[1]).GetComponent<Rigidbody>().velocity = new Vector3(0, 0, Number(w[2])); break;
                    case "key":
                        // The key is down for exactly one frame and is then released.
                        Input.held = Enum.Parse<KeyCode>(w[1]);
                        Application.RunFrame();
                        Input.held = KeyCode.None;
                        break;
                    case "ad": Advertisement.answer = Enum.Parse<ShowResult>(w[1]); break;
                    case "show": Show(); break;
                    default: Console.WriteLine("unknown command: " + line); break;
                }
                // Ending the frame after each command makes any scene load that the command asked
                // for happen before the next line is read.
                Application.EndFrame();
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                Console.WriteLine($"cannot do \"{line}\": {e.Message}");
            }
        }
    }
}
