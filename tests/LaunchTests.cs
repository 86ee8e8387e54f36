using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class LaunchTests
{
    static bool HotfixStarted()
    {
        return Host.Logged("HotFix.Main.Start");
    }

    [Fact]
    public void FreshInstallDownloadsTheUpdateThenStartsTheHotfix()
    {
        var files = Host.DemoFiles();
        Host.Publish(files);
        // A directory already sits where config.txt will be saved, so the MD5 check below only
        // passes if the update replaces that directory with the file.
        var gm = Host.Launch(g => Directory.CreateDirectory(Host.Saved("config.txt/old")));
        Assert.True(Host.Run(HotfixStarted));

        Assert.StartsWith("https://", gm.updateAsset.SVPath);
        foreach (var name in new[] { "config.txt", "ui/login.txt", "HotFix.dll" })
            Assert.Equal(Host.Md5(files[name]), MD5Helper.FileMD5(Host.Saved(name)));
        // game_fish.txt is listed in gameUpdate but not saved, and HotFix.pdb is only fetched when
        // isShowLog is on.
        Assert.False(File.Exists(Host.Saved("game_fish.txt")));
        Assert.False(File.Exists(Host.Saved("HotFix.pdb")));
        Assert.Equal(new List<string> { "game_fish.txt" }, gm.updateAsset.gameUpdate);
        Assert.Equal(1f, LocalController.UI.slider.value);
        Assert.NotNull(gm.GetComponent<ILManager>());
    }

    [Fact]
    public void SecondStartDownloadsOnlyChangedFilesAndShowLogTakesThePdb()
    {
        var files = Host.DemoFiles();
        Host.Publish(files);
        var persistent = Host.NewDir();
        Host.Launch(persistent: persistent);
        Assert.True(Host.Run(HotfixStarted));
        // The unchanged file's write time must survive the second launch, which shows it is not
        // downloaded again.
        var stamp = File.GetLastWriteTimeUtc(Host.Saved("ui/login.txt"));
        // Only the local copy changes, so the second launch has to notice the content mismatch and
        // restore the published bytes.
        File.WriteAllText(Host.Saved("config.txt"), "changed");

        var gm = Host.Launch(g => g.isShowLog = true, persistent: persistent);
        Assert.True(Host.Run(HotfixStarted));
        Assert.Equal(stamp, File.GetLastWriteTimeUtc(Host.Saved("ui/login.txt")));
        Assert.Equal(files["config.txt"], File.ReadAllBytes(Host.Saved("config.txt")));
        Assert.True(File.Exists(Host.Saved("HotFix.pdb")));
        Assert.True(gm.debugHelper.gameObject.activeSelf);
    }

    [Fact]
    public void EntriesOutsideSavePathAreSkippedAndFailedOnesRetriedThenReverified()
    {
        var files = Host.DemoFiles();
        // This entry's relative path leads above the save directory and must be skipped rather
        // than written there.
        files["../outside.txt"] = Encoding.UTF8.GetBytes("outside");
        files["missing.txt"] = Encoding.UTF8.GetBytes("never served");
        Host.Publish(files);
        // Removed from the server after publishing, so this entry fails on every attempt and
        // drives the retry path.
        File.Delete(Path.Combine(Host.Www, "AssetBundles", "Android", "missing.txt"));
        Host.Launch();
        Assert.True(Host.Run(() => Host.Logged("需要继续下载的文件数量不为0")));
        Assert.True(Host.Logged("跳过不在保存目录内的文件 ../outside.txt", LogType.Error));
        Assert.True(Host.Logged("下载已出错两次，放弃下载", LogType.Error));
        // The escaping entry must not land one level above the save directory.
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "AssetBundles", "outside.txt")));
        // Files that can be fetched are still saved, despite the skipped and failing entries.
        Assert.Equal(files["config.txt"], File.ReadAllBytes(Host.Saved("config.txt")));
    }

    [Fact]
    public void MessagesHideAfterTheirSecondsAndPopUpButtonsHideBeforeActing()
    {
        Host.Launch(g => g.useLocalScript = g.useLocalPrefable = true, platform: RuntimePlatform.WindowsEditor);
        var message = Host.Message.gameObject;
        PlayerLoop.Frame();
        var shown = System.Diagnostics.Stopwatch.StartNew();
        LocalController.ShowMessage("稍等", 0.3f);
        Assert.True(message.activeSelf);
        Assert.True(Host.Run(() => !message.activeSelf, 2));
        // A message shown for 0.3 s must hide within this window.
        Assert.InRange(shown.Elapsed.TotalSeconds, 0.25, 1);
        LocalController.ShowMessage("稍等", 5);
        // Empty text hides the message at once, whatever its duration.
        LocalController.ShowMessage("", 5);
        Assert.False(message.activeSelf);

        bool popUpShownWhenSure = true;
        LocalController.ShowPopUp("确定?", () => popUpShownWhenSure = Host.PopUp.gameObject.activeSelf, () => { });
        Assert.True(Host.PopUp.cancel.gameObject.activeSelf);
        Host.PopUp.sure.onClick.Invoke();
        // The pop-up is already hidden when the sure callback runs.
        Assert.False(popUpShownWhenSure);
    }

    [Fact]
    public void MaintenanceShowsTheNoticeAndItsButtonQuits()
    {
        // canPlay 0 shows the maintenance notice, with no cancel button and no download.
        Host.Publish(Host.DemoFiles(), canPlay: 0);
        Host.Launch();
        Assert.True(Host.Run(() => Host.PopUp.gameObject.activeSelf));
        Assert.Equal("维护中", Host.PopUp.text.text);
        Assert.False(Host.PopUp.cancel.gameObject.activeSelf);
        Host.PopUp.sure.onClick.Invoke();
        Assert.True(Application.quitRequested);
        Assert.False(File.Exists(Host.Saved("config.txt")));
    }

    [Fact]
    public void UnreachableServerEndsInThePopupWhoseButtonQuits()
    {
        Host.StopServer();
        try
        {
            Host.Launch();
            Assert.True(Host.Run(() => Host.PopUp.gameObject.activeSelf));
        }
        finally
        {
            // The server is restarted even when the asserts fail, so later tests can reach it.
            Host.StartServer();
        }
        Assert.Equal("连接服务器失败，请稍后再试", Host.PopUp.text.text);
        Host.PopUp.sure.onClick.Invoke();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void MobileDataAsksBeforeFetchingMoreThan50MB()
    {
        var files = Host.DemoFiles();
        // 51 * 1024 * 1024 + 1 bytes is just over 51 MB; the prompt shows 51, not 52.
        files["big.bin"] = new byte[51 * 1024 * 1024 + 1];
        Host.Publish(files);
        Host.Launch(reach: NetworkReachability.ReachableViaCarrierDataNetwork);
        Assert.True(Host.Run(() => Host.PopUp.gameObject.activeSelf));
        Assert.Contains("首次进入智同学，需要下载资源：" + LocalMyText.SetBlue("51") + "M", Host.PopUp.text.text);
        Host.PopUp.cancel.onClick.Invoke();
        Assert.True(Application.quitRequested);

        // Cancelling does not stop the next launch from asking again.
        Host.Launch(reach: NetworkReachability.ReachableViaCarrierDataNetwork);
        Assert.True(Host.Run(() => Host.PopUp.gameObject.activeSelf));
        Host.PopUp.sure.onClick.Invoke();
        Assert.True(Host.Run(HotfixStarted));
        Assert.Equal(51 * 1024 * 1024 + 1, new FileInfo(Host.Saved("big.bin")).Length);
    }

    [Fact]
    public void FirstRunInTheEditorUnpacksTheBundledFiles()
    {
        var files = Host.DemoFiles();
        Host.Publish(files);
        Host.Launch(platform: RuntimePlatform.WindowsEditor, setup: g =>
        {
            // dataPath points at a zip whose assets/ entries are the files the first editor run
            // unpacks.
            Application.dataPath = Path.Combine(Host.NewDir(), "base.apk");
            using (var zip = ZipFile.Open(Application.dataPath, ZipArchiveMode.Create))
            {
                Add(zip, "assets/Version.txt", Encoding.UTF8.GetBytes(Host.VersionTxt(files)));
                foreach (var f in files)
                    Add(zip, "assets/" + f.Key, f.Value);
            }
        });
        // The pref stays empty until unpacking is done, and then holds Application.version.
        Assert.True(Host.Run(() => PlayerPrefs.GetString("StreamAssetsVersion", "") != ""));
        Assert.Equal(Application.version, PlayerPrefs.GetString("StreamAssetsVersion"));
        foreach (var f in files)
            Assert.Equal(f.Value, File.ReadAllBytes(Host.Saved(f.Key)));
        Assert.False(LocalController.UI.gameObject.activeSelf);
    }

    static void Add(ZipArchive zip, string name, byte[] data)
    {
        // The entry is written in full only once its stream is disposed.
        using (var s = zip.CreateEntry(name).Open())
            s.Write(data, 0, data.Length);
    }
}

public class AppUpdateTests
{
    /// <summary>
    /// Varied bytes rather than zeros, so data written at the wrong offset fails the comparison.
    /// </summary>
    static readonly byte[] apk = Enumerable.Range(0, 300000).Select(i => (byte)(i * 7)).ToArray();

    static string Apk
    {
        get { return Path.Combine(Application.persistentDataPath, "game", "ztx2021.01.05.apk"); }
    }

    static void PublishApk(bool withApk = true)
    {
        Host.Publish(Host.DemoFiles(), minVersion: "2021.01.01");
        if (withApk)
        {
            Directory.CreateDirectory(Path.Combine(Host.Www, "game"));
            File.WriteAllBytes(Path.Combine(Host.Www, "game", "ztx2021.01.05.apk"), apk);
        }
    }

    static bool InstallAsked()
    {
        // Locked because the launch may add calls while this check reads the list.
        lock (AndroidJavaObject.calls)
            return AndroidJavaObject.calls.Any(c => c.Contains("InstallApk"));
    }

    [Fact]
    public void TooOldAppDownloadsTheApkAndAsksToInstallIt()
    {
        PublishApk();
        var gm = Host.Launch();
        Assert.True(Host.Run(InstallAsked));
        Assert.True(Host.Logged("下载地址：https://downloads.example/game/"));
        Assert.Equal(apk, File.ReadAllBytes(Apk));
        Assert.Contains("currentActivity.InstallApk(" + Apk + ", com.example.ztx)", AndroidJavaObject.calls);
        var ui = gm.androidUpdate.transform;
        Assert.Equal("100%", LocalTool.FindFormatLocal(ui, "popUP/Slider/progresstext").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("修复问题", LocalTool.FindFormatLocal(ui, "popUP/bg/bg/scroll/updateContent").GetComponent<UnityEngine.UI.Text>().text);
        // No resources are downloaded while the app itself needs updating.
        Assert.False(File.Exists(Host.Saved("config.txt")));

        LocalTool.FindFormatLocal(ui, "popUP/shoudonggengxing").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.Equal(GameManager.downloadAddress, Application.openedURLs.Last());
    }

    [Fact]
    public void PartlyDownloadedApkResumes()
    {
        PublishApk();
        Host.Launch(g =>
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Apk));
            // The first 100000 bytes are already on disk, so the download must append the
            // remaining 200000.
            File.WriteAllBytes(Apk, apk.Take(100000).ToArray());
        });
        Assert.True(Host.Run(InstallAsked));
        Assert.Equal(apk, File.ReadAllBytes(Apk));
    }

    [Fact]
    public void MissingApkSaysSoAndIPhoneOpensTheStore()
    {
        PublishApk(false);
        Host.Launch();
        var message = Host.Message;
        Assert.True(Host.Run(() => message.gameObject.activeSelf && message.text.text == "下载失败，下载资源不存在"));

        // On iPhone the store page opens instead of downloading and installing an apk.
        Host.Launch(platform: RuntimePlatform.IPhonePlayer);
        Assert.True(Host.Run(() => Application.openedURLs.Count > 0));
        Assert.StartsWith("https://apps.apple.com/", Application.openedURLs[0]);
        Assert.False(InstallAsked());
    }
}
