// Test helper: starts the program as its host does, each time with an engine, a save file and service switches of its own.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static int runs;
    static readonly string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

    /// <summary>The title, run until its startup check has answered; switches are the service's settings ("key2=OFF ...").</summary>
    public static void Title(string switches = "")
    {
        Boot(switches);
        GameHost.Start(0);
    }

    /// <summary>The game scene, loaded directly (a test begins behind the startup check), after its first frame.</summary>
    public static GameScript Game(string switches = "")
    {
        Boot(switches);
        EngineHost.LoadScene(1);
        EngineHost.Step();
        return h.script;
    }

    /// <summary>Loads the game scene again from the same save file, as a restart does.</summary>
    public static GameScript Restart()
    {
        Settle();
        EngineHost.Reset();
        EngineHost.LoadScene(1);
        EngineHost.Step();
        return h.script;
    }

    // share_control's two threads answer into its statics, which outlive the scene: let the last game scene's answers land,
    // then clear them, so that the next scene waits for its own.
    static void Settle()
    {
        var flags = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic;
        var answers = new[] { typeof(share_control).GetField("_result", flags), typeof(share_control).GetField("_redeemOnOffResult", flags) };
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (UnityEngine.Object.FindObjectOfType<share_control>() != null && Array.Exists(answers, a => a.GetValue(null) == null) && clock.ElapsedMilliseconds < 10000)
        {
            System.Threading.Thread.Sleep(5);
        }
        Fresh(typeof(share_control), "_result", "_redeemOnOffResult", "_redeemResult");
    }

    static void Boot(string switches)
    {
        Settle();
        EngineHost.Reset();
        // A new process starts the game's statics afresh; so does each test.
        Fresh(typeof(singletone), "instance");
        Fresh(typeof(ZalrelixNetworkCheck), "CheckState", "key_1", "key_2", "key_3", "redeemCodeSwitch");
        Fresh(typeof(I2.Loc.LocalizationManager), "OnLocalizeEvent", "currentLanguage", "terms");
        Directory.CreateDirectory(dir);
        string name = Path.Combine(dir, (++runs).ToString());
        string json = "{\"antiAddiction\":\"ON\",\"redeemCode\":\"ON\",\"key1\":\"ON\",\"key2\":\"ON\",\"miniVersion\":\"1.0.0\"}";
        foreach (string pair in switches.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] kv = pair.Split('=');
            json = System.Text.RegularExpressions.Regex.Replace(json, "\"" + kv[0] + "\":\"[^\"]*\"", "\"" + kv[0] + "\":\"" + kv[1] + "\"");
        }
        File.WriteAllText(name + ".json", json);
        StudioService.SwitchesPath = name + ".json";
        GameHost.Boot(name + ".prefs");
    }

    static void Fresh(Type type, params string[] fields)
    {
        foreach (string name in fields)
        {
            var f = type.GetField(name, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        }
    }

    /// <summary>Runs a host command and fails the test on an error line.</summary>
    public static string Do(string command)
    {
        string output = Commands.Run(command);
        Assert.DoesNotContain("error:", output);
        return output;
    }

    /// <summary>What the action prints (Debug.Log, Application.OpenURL and the stand-ins write to the console).</summary>
    public static string Printed(Action action)
    {
        var old = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        try { action(); } finally { Console.SetOut(old); }
        return w.ToString();
    }

    public static GameObject Find(string name) => Commands.Find(name);

    public static T Get<T>(string name) where T : Component => Commands.Find(name).GetComponent<T>();
}
