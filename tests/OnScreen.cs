using System;
using System.IO;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;

/// <summary>What the tests read off the screen and the service.</summary>
public static class OnScreen
{
    public static PlayFabService.Account Account => PlayFabService.Player(Host.deviceId);
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    /// <summary>The log lines and screen changes that the commands print.</summary>
    public static string Log(params string[] commands)
    {
        TextWriter screen = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { Play.Do(commands); }
        finally { Console.SetOut(screen); }
        return log.ToString();
    }
}
