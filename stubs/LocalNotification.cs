// Stand-in for the Android local notification plug-in (LocalNotification), which this machine
// lacks: no device is reached; it keeps the pending notifications by id and prints each change.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    public static readonly Dictionary<int, (long delay, long timeout, string title, string message)> pending =
        new Dictionary<int, (long, long, string, string)>();

    public static void CancelNotification(int id)
    {
        pending.Remove(id);
        Console.WriteLine($"LocalNotification: {id} cancelled");
    }

    public static void SendRepeatingNotification(int id, long delay, long timeout, string title, string message,
        Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
    {
        pending[id] = (delay, timeout, title, message);
        Console.WriteLine($"LocalNotification: {id} \"{message}\" in {delay} s, then every {timeout} s");
    }
}
