using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A UI button of the example's scenes: a click calls the target's handler, as a Unity button
/// does, and only while the button is on screen.
/// </summary>
public class button : MonoBehaviour
{
    public Component target;
    public string method;
}

/// <summary>
/// The host's part: starts the game, carries out the player's commands and prints what changed on
/// screen.
/// </summary>
public static class Play
{
    static Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();
    static string scene;

    public static void Start()
    {
        Host.Reset();
        Scenes.Register();
        Application.LoadLevel(0);
        Frames(10);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Do(command);
    }

    static void Do(string line)
    {
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || a[0].StartsWith("#")) return;
        Console.WriteLine("> " + line);
        float F(int i) => float.Parse(a[i], CultureInfo.InvariantCulture);
        string rest = string.Join(" ", a.Skip(2));
        int frames = 10;
        try
        {
            switch (a[0])
            {
                case "load": if (int.TryParse(a[1], out int n)) Application.LoadLevel(n); else Application.LoadLevel(a[1]); break;
                case "wait": frames = (int)Math.Round(F(1) / Time.deltaTime); break;
                case "type": GameObject.Find(a[1]).GetComponent<InputField>().text = rest; break;
                case "toggle": GameObject.Find(a[1]).GetComponent<Toggle>().isOn = a[2] == "on"; break;
                case "click": Click(a[1], a.Length > 2 ? rest : null); break;
                case "open": Scenes.Named(a[1]).SetActive(true); break;
                case "close": Scenes.Named(a[1]).SetActive(false); break;
                case "device": Host.deviceId = a[1]; break;
                case "master": PhotonNetwork.masterUnreachable = a[1] == "off"; break;
                case "service":
                    PlayFab.PlayFabService.Unreachable.Clear();
                    if (a[1] == "off") PlayFab.PlayFabService.Unreachable.UnionWith(a.Skip(2));
                    break;
                case "drag": Orbit(); Host.touch = new Vector2(F(1), F(2)); frames = 2; break;
                case "scroll": Orbit(); Host.scroll = F(1); frames = 2; break;
                case "aim":
                    Orbit(false);
                    Vector3 from = new Vector3(F(1), F(2), F(3)), d = (new Vector3(F(4), F(5), F(6)) - from).normalized;
                    Camera.main.transform.position = from;
                    Camera.main.transform.rotation = Quaternion.Euler(-(float)Math.Asin(d.y) * Mathf.Rad2Deg, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
                    frames = 3;
                    break;
                case "other":
                    var props = new Hashtable();
                    if (a.Length > 3) props["spawn"] = int.TryParse(a[3], out int slot) ? (object)slot : a[3];
                    Console.WriteLine(PhotonNetwork.OtherJoins(a[1], props, a[2]) ? "  " + a[1] + " joins " + a[2] : "  " + a[2] + " refuses " + a[1]);
                    break;
                case "otherroom":
                    var options = new RoomOptions { MaxPlayers = 6, CustomRoomPropertiesForLobby = new[] { "mp", "gm", "gs" } };
                    options.CustomRoomProperties = new Hashtable { { "mp", int.Parse(a[3]) }, { "gm", a[4] }, { "gs", "Lobby" } };
                    PhotonNetwork.OtherJoins(a[1], new Hashtable { { "spawn", 0 } }, a[2], options, "1.3");
                    break;
                default: Console.WriteLine("  unknown command"); frames = 0; break;
            }
        }
        catch (Exception e) when (e is NullReferenceException || e is InvalidOperationException || e is KeyNotFoundException || e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("  not on screen or not understood");
        }
        Frames(frames);
    }

    /// <summary>The orbit camera takes the player's drags and scrolls again.</summary>
    static VehicleCamera Orbit(bool on = true)
    {
        VehicleCamera v = UnityEngine.Object.FindObjectOfType<VehicleCamera>();
        v.enabled = on;
        return v;
    }

    static void Click(string name, string arg)
    {
        button b = GameObject.Find(name)?.GetComponent<button>();
        if (b == null)
        {
            Console.WriteLine("  no button " + name + " on screen");
            return;
        }
        var m = b.target.GetType().GetMethods().First(x => x.Name == b.method && x.GetParameters().Length == (arg == null ? 0 : 1));
        object[] args = arg == null ? new object[0] : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        Host.Send(b.target, b.method, args);
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Host.Frames(1);
            if (scene != Application.loadedLevelName) Show();
        }
        Show();
    }

    /// <summary>Prints the texts that changed, the panels that opened or closed and the parts that came or went.</summary>
    static void Show()
    {
        var now = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToDictionary(g => g, g => g.GetComponent<Text>()?.text ?? g.GetComponent<InputField>()?.text);
        bool fresh = scene != Application.loadedLevelName;
        if (fresh) Console.WriteLine("== scene " + Application.loadedLevel + " " + (scene = Application.loadedLevelName));
        bool Top(GameObject g, Dictionary<GameObject, string> set) => g.transform.parent is null || set.ContainsKey(g.transform.parent.gameObject);
        foreach (var (g, text) in now)
        {
            bool was = shown.TryGetValue(g, out string old);
            if (text != null && (was ? text != old : text != ""))
                Console.WriteLine("  " + g.name + ": " + text);
            else if (text == null && !was && !fresh && Top(g, shown))
                Console.WriteLine("  + " + g.name + (g.CompareTag("Block") ? " at " + g.transform.position : ""));
        }
        if (!fresh)
            foreach (GameObject g in shown.Keys.Where(g => !now.ContainsKey(g) && Top(g, now)))
                Console.WriteLine("  - " + g.name);
        shown = now;
    }
}
