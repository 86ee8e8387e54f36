/*
 * Shared harness for every test. On first use it reserves a loopback port, points http_proxy and
 * https_proxy at it, starts the Python server on it serving Www, and records every Unity log
 * message under a lock. Launch resets the player loop, prefs, logs and application paths before
 * building the scene, and Run and Logged poll frames and logs. Publish writes the manifest and
 * payloads the launcher downloads. Application settings, Logs and Www are static and shared, so
 * test parallelization is disabled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the launcher as the example host does, against the update-server stand-in on loopback
/// (http_proxy and https_proxy point the launcher's addresses at it; the csproj has SSL_CERT_FILE
/// trust its certificate), and keeps what was logged.
/// </summary>
static class Host
{
    /// <summary>
    /// The process id in the name keeps concurrent runs apart, and the whole tree is deleted at
    /// process exit.
    /// </summary>
    static readonly string temp = Path.Combine(Path.GetTempPath(), "launcher-tests-" + Environment.ProcessId);
    /// <summary>
    /// Field initializers run in order, so temp must stay above this line; otherwise NewDir would
    /// combine a null path and throw.
    /// </summary>
    public static readonly string Www = NewDir();
    public static readonly List<(string text, LogType type)> Logs = new List<(string, LogType)>();
    static readonly int port;
    static Process server;

    static Host()
    {
        // Binding to port 0 picks a free port, and the listener is stopped so the Python server
        // can bind it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
        Environment.SetEnvironmentVariable("https_proxy", "http://127.0.0.1:" + port);
        StartServer();
        // At exit the server is killed and the temporary tree is removed.
        AppDomain.CurrentDomain.ProcessExit += (s, e) =>
        {
            StopServer();
            Directory.Delete(temp, true);
        };
        // Every access to Logs locks it, so entries appended during a test do not race with the
        // readers.
        Application.logMessageReceived += (text, stack, type) => { lock (Logs) Logs.Add((text, type)); };
    }

    /// <summary>
    /// Climbs from the build folder until README.md is found; if none exists, GetDirectoryName
    /// eventually yields null and Path.Combine throws.
    /// </summary>
    public static string Repo(string path)
    {
        var dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "README.md")))
            dir = Path.GetDirectoryName(dir);
        return Path.Combine(dir, path);
    }

    public static void StartServer()
    {
        // Passes the script, the served folder and the port. Stderr is drained asynchronously so a
        // full buffer cannot block the server, and the first stdout line is awaited as its signal
        // that it is ready.
        server = Process.Start(new ProcessStartInfo("python3", $"\"{Repo("stubs/update_server.py")}\" \"{Www}\" {port}") { RedirectStandardOutput = true, RedirectStandardError = true });
        server.ErrorDataReceived += (s, e) => { };
        server.BeginErrorReadLine();
        server.StandardOutput.ReadLine();
    }

    public static void StopServer()
    {
        server.Kill();
        server.WaitForExit();
    }

    public static string NewDir()
    {
        // The N format gives 32 hex digits without dashes.
        var dir = Path.Combine(temp, Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static string Md5(byte[] data)
    {
        // Lowercase hex, the same form MD5Helper produces, e.g. for "abc".
        return Convert.ToHexString(MD5.HashData(data)).ToLowerInvariant();
    }

    /// <summary>Serves updateInfo.txt (BOM first) and Version.txt listing the files with their MD5 and Size.</summary>
    public static void Publish(Dictionary<string, byte[]> files, string minVersion = "2020.12.19", int canPlay = 1, string target = "2021.01.05")
    {
        // Wipes Www, including anything the download tests placed there, so only the published
        // files are served.
        if (Directory.Exists(Www))
            Directory.Delete(Www, true);
        var android = Path.Combine(Www, "AssetBundles", "Android");
        Directory.CreateDirectory(android);
        // The BOM is written as an explicit character through an encoder that adds none of its
        // own, so the file starts with exactly one.
        File.WriteAllText(Path.Combine(Www, "AssetBundles", "updateInfo.txt"), "\uFEFF{\"upInfo\":\"修复问题\",\"notice\":\"维护中\",\"canPlay\":" + canPlay + "}", new UTF8Encoding(false));
        File.WriteAllText(Path.Combine(android, "Version.txt"), VersionTxt(files, minVersion, target));
        foreach (var f in files)
        {
            // Keys may contain folders, such as ui/login.txt, which must exist before the write.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(android, f.Key)));
            File.WriteAllBytes(Path.Combine(android, f.Key), f.Value);
        }
    }

    public static string VersionTxt(Dictionary<string, byte[]> files, string minVersion = "2020.12.19", string target = "2021.01.05")
    {
        // Each entry is keyed by its relative path; config.txt, for example, becomes
        // {"File":"config.txt","MD5":"<md5>","Size":11}.
        var entries = files.Select(f => $"\"{f.Key}\":{{\"File\":\"{f.Key}\",\"MD5\":\"{Md5(f.Value)}\",\"Size\":{f.Value.Length}}}");
        // Doubled braces are literal braces inside the interpolated string.
        return $"{{\"targetVersion\":\"{target}\",\"minVersion\":\"{minVersion}\",\"FileInfoDict\":{{{string.Join(",", entries)}}}}}";
    }

    public static Dictionary<string, byte[]> DemoFiles()
    {
        return new Dictionary<string, byte[]>
        {
            ["config.txt"] = Encoding.UTF8.GetBytes("{\"music\":1}"),
            ["ui/login.txt"] = Encoding.UTF8.GetBytes("login view"),
            ["game_fish.txt"] = Encoding.UTF8.GetBytes("fish game"),
            ["HotFix.dll"] = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "HotFix.dll")),
            ["HotFix.pdb"] = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "HotFix.pdb")),
        };
    }

    /// <summary>A fresh scene on the given platform; setup sets GameManager's fields before it wakes.</summary>
    public static GameManager Launch(Action<GameManager> setup = null, RuntimePlatform platform = RuntimePlatform.Android,
        NetworkReachability reach = NetworkReachability.ReachableViaLocalAreaNetwork, string persistent = null)
    {
        // Everything static is reset, and the platform, reachability and paths are set before
        // Scene.Build, so the components see them when they wake. setup runs while the object is
        // still inactive, and activation triggers the wake.
        PlayerLoop.Reset();
        PlayerPrefs.DeleteAll();
        lock (Logs)
            Logs.Clear();
        Application.platform = platform;
        Application.internetReachability = reach;
        Application.persistentDataPath = persistent ?? NewDir();
        Application.dataPath = Path.Combine(NewDir(), "Assets");
        Application.streamingAssetsPath = NewDir();
        var gameManager = Scene.Build();
        setup?.Invoke(gameManager);
        gameManager.gameObject.SetActive(true);
        return gameManager;
    }

    public static bool Run(Func<bool> until, float seconds = 20)
    {
        // Advances frames until the condition holds or the seconds run out, and reports whether it
        // held.
        return PlayerLoop.Run(seconds, until);
    }

    public static bool Logged(string part, LogType? type = null)
    {
        lock (Logs)
            return Logs.Any(l => l.text.Contains(part) && (type == null || l.type == type));
    }

    public static LocalPopUpView PopUp
    {
        // Resolved through GameManager.ins on each access, so it needs a launched scene.
        get { return LocalTool.FindFormatLocal(GameManager.ins.transform, "DontDestroyOnLoad/LocalPopUp").GetComponent<LocalPopUpView>(); }
    }

    public static LocalMessageView Message
    {
        get { return LocalTool.FindFormatLocal(GameManager.ins.transform, "DontDestroyOnLoad/LocalMessage").GetComponent<LocalMessageView>(); }
    }

    public static string Saved(string file)
    {
        // Folder where downloaded Android bundles are saved under persistentDataPath.
        return Path.Combine(Application.persistentDataPath, "AssetBundles", "Android", file);
    }
}
