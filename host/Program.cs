// Host example: the program's start. Starts the studio service stand-in and points the game's server settings at it,
// sets the PlayerPrefs file, registers the two scenes, loads the title (or, as a try, the game behind the startup check) and runs
// typed commands from standard input.
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

public static class GameHost
{
    /// <summary>Starts the studio stand-in and sets the server settings to it, sets the PlayerPrefs file (prefsPath,
    /// else env GAME_PREFS, else the default) and registers scene 0 (title) and scene 1 (game).</summary>
    public static void Boot(string prefsPath = null)
    {
        string url = StudioService.Start();
        ZalrelixNetworkCheck.ServerBase = url;
        share_control.TestServer = url + "/gamestudio/game/cross";
        share_control.VerifyServer = url + "/gamestudio/game/verify";
        prefsPath = prefsPath ?? Environment.GetEnvironmentVariable("GAME_PREFS");
        if (!string.IsNullOrEmpty(prefsPath)) PlayerPrefs.FilePath = prefsPath;
        EngineHost.RegisterScene(0, Scenes.Title);
        EngineHost.RegisterScene(1, Scenes.Game);
    }

    /// <summary>Loads the title and runs it until its startup check has answered (up to 10 s), or until a window pauses
    /// the title (and the check's wait with it) for the player's tap: the cross promotion. Scene 1 is a try behind the
    /// signature check: the game scene is then loaded whatever the check answered (the cross promotion closed first, as
    /// the player would), and its first frame run. Returns the scene.</summary>
    public static int Start(int scene)
    {
        ZalrelixNetworkCheck.CheckState = 0;
        EngineHost.LoadScene(0);
        var clock = Stopwatch.StartNew();
        while (ZalrelixNetworkCheck.CheckState == 0 && Time.timeScale > 0 && clock.Elapsed.TotalSeconds < 10)
        {
            EngineHost.Step();
            System.Threading.Thread.Sleep(2);
        }
        if (scene != 1) return 0;
        if (Time.timeScale == 0)
        {
            LJCrossPromoPanel.instance.Hide();
            EngineHost.Advance(0.5f);
        }
        Console.WriteLine("startup check answered CheckState " + ZalrelixNetworkCheck.CheckState + "; a try behind it: the game scene");
        EngineHost.LoadScene(1);
        EngineHost.Step();
        return 1;
    }
}

static class Program
{
    public static void Main(string[] args)
    {
        int scene = 0;
        string prefs = null;
        for (int i = 0; i < args.Length; i += 2)
        {
            string value = i + 1 < args.Length ? args[i + 1] : null;
            if (value != null && args[i] == "--scene") scene = int.Parse(value);
            else if (value != null && args[i] == "--prefs") prefs = value;
            else if (value != null && args[i] == "--switches") StudioService.SwitchesPath = Path.GetFullPath(value);
            else { Console.WriteLine("options: [--scene 0|1] [--prefs PATH] [--switches PATH]"); return; }
        }
        GameHost.Boot(prefs);
        Console.WriteLine("scene " + GameHost.Start(scene) + " loaded; commands from standard input (help lists them)");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (Console.IsInputRedirected && line.Trim() != "") Console.WriteLine("> " + line.Trim());
            string output = Commands.Run(line);
            if (output != "") Console.WriteLine(output);
        }
        Commands.Run("quit");
    }
}
