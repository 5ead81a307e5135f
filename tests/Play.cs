/*
 * Holds the shared helpers of the test classes. The constructor resets the static engine state one
 * test could leave for the next, and each helper does what one of the start's commands does. Every
 * message is followed by EndFrame, so a requested scene load is complete before the test goes on.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scenes and drives them as the start's commands do.</summary>
public abstract class Play
{
    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Advertisement.answer = null;
        Time.timeScale = 1;
        Application.sceneBuilder = Program.Build;
    }

    protected static void Load(int scene, int difficulty = 1, int sound = 1)
    {
        PlayerPrefs.SetInt("DefficultiLevel", difficulty);
        PlayerPrefs.SetInt("ToggleSou", sound);
        Application.LoadLevel(scene);
        Application.EndFrame();
    }

    protected static void Run(float seconds)
    {
        // This rounds like the start's run command, so Run(1.2f) gives 60 frames.
        for (int i = (int)Math.Round(seconds / 0.02f); i > 0; i--) Application.RunFrame();
    }

    /// <summary>
    /// GameObject.Find sees active objects only, so Shown is false for hidden ones.
    /// </summary>
    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static void Send(string name, string method, object value = null)
    {
        GameObject.Find(name).SendMessage(method, value);
        Application.EndFrame();
    }

    protected static void Enter(string other, string message = "OnTriggerEnter") =>
        Send("Player", message, GameObject.Find(other).GetComponent<Collider>());

    protected static void Hit(GameObject car, float speed) =>
        Send("Player", "OnCollisionEnter", new Collision(car, new Vector3(0, 0, speed)));

    /// <summary>Shows Car1 through Gate1 and returns it.</summary>
    protected static GameObject Traffic()
    {
        Run(0.1f);
        Enter("Gate1");
        Run(1.2f);
        return GameObject.Find("Car1");
    }

    protected static void Clear()
    {
        Run(0.1f);
        Enter("Check", "OnTriggerStay");
        Run(0.1f);
    }
}
