using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The host's part, as Unity's player would do it: sets the platform and the paths, builds the scene,
/// activates it and runs the player loop until Application.Quit or the time limit.
/// Usage: Example [seconds] [platform] [reachability] [--log] [--local]
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : 20;
        if (args.Length > 1)
            Application.platform = Enum.Parse<RuntimePlatform>(args[1]);
        if (args.Length > 2)
            Application.internetReachability = Enum.Parse<NetworkReachability>(args[2]);
        string home = AppContext.BaseDirectory;
        Application.persistentDataPath = Path.Combine(home, "persistent");
        Application.dataPath = Path.Combine(home, "Assets");
        Application.streamingAssetsPath = Path.Combine(home, "StreamingAssets");

        var gameManager = Scene.Build();
        gameManager.isShowLog = Array.IndexOf(args, "--log") >= 0;
        gameManager.useLocalScript = gameManager.useLocalPrefable = Array.IndexOf(args, "--local") >= 0;
        gameManager.gameObject.SetActive(true);
        bool quit = PlayerLoop.Run(seconds);
        Console.WriteLine(quit ? "[host] Application quit" : "[host] time limit reached after " + seconds + " s");
        return 0;
    }
}
