/*
 * Exercises device-facing helpers: camera and album callbacks, exporting sprites to disk,
 * clipboard, status bar, brightness, keyboard height, file downloads with resume and cancellation,
 * version comparison and a few small utilities. Most tests first reset the scene, through
 * Host.Launch or PlayerLoop.Reset. They then advance frames with Host.Run or PlayerLoop.Frame
 * until a condition holds, and check Android traffic through the strings recorded in
 * AndroidJavaObject.calls. Download tests write their payloads under Host.Www, which the loopback
 * server publishes, and poll thread-side completion with SpinWait.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CameraTests
{
    /// <summary>
    /// Always names the file photo.png, so a second call into the same folder overwrites the first;
    /// the album test uses a fresh Host.NewDir per photo, and the iPhone test depends on the fixed
    /// name.
    /// </summary>
    static string Png(string dir, int width, int height)
    {
        var tex = new Texture2D(width, height);
        // SetPixels needs exactly width * height colours, e.g. 3 x 2 gives six red entries.
        tex.SetPixels(Enumerable.Repeat(Color.red, width * height).ToArray());
        var path = Path.Combine(dir, "photo.png");
        File.WriteAllBytes(path, tex.EncodeToPNG());
        return path;
    }

    [Fact]
    public void AndroidAlbumAndCameraAnswerOnceWithTheLoadedTexture()
    {
        // Launching as the editor with local script and prefabs skips the update download; the
        // platform is switched to Android only afterwards, so the camera calls take the Android
        // activity route.
        var gm = Host.Launch(g => g.useLocalScript = g.useLocalPrefable = true, platform: RuntimePlatform.WindowsEditor);
        Application.platform = RuntimePlatform.Android;
        var camera = PhoneCameraManager.Ins();
        Assert.Same(gm.gameObject, camera.gameObject);
        var image = new GameObject("image").AddComponent<RawImage>();
        int answered = 0;
        Texture2D back = null;
        // Both requests are pending before any reply, and the recorded calls show that both name
        // xiangceRsp as the reply method, so one reply has to serve both.
        camera.openalbum(() => answered++, image);
        camera.OpenCamera(t => back = t);
        Assert.Contains("currentActivity.OpenAlbum(Canvas, xiangceRsp)", AndroidJavaObject.calls);
        Assert.Contains("currentActivity.Takephoto(Canvas, xiangceRsp)", AndroidJavaObject.calls);

        // A path that does not exist makes the load log an error, and the album callback must not
        // run.
        camera.xiangceRsp("/no/such/photo.png");
        Assert.True(Host.Run(() => Host.Logged("LoadImage>>>www.error", LogType.Error)));
        Assert.Equal(0, answered);

        // A valid 3 x 2 photo fills the RawImage, counts one answer and hands the red texture to
        // the camera callback.
        camera.xiangceRsp(Png(Host.NewDir(), 3, 2));
        Assert.True(Host.Run(() => answered > 0));
        Assert.Equal((3, 2), (image.texture.width, image.texture.height));
        Assert.Equal(Color.red, back.GetPixels()[0]);
        // A second reply after both requests were answered is ignored: frames run for 0.2 s with a
        // condition that is never true, and the count stays at 1.
        camera.xiangceRsp(Png(Host.NewDir(), 3, 2));
        Host.Run(() => false, 0.2f);
        Assert.Equal(1, answered);
    }

    [Fact]
    public void IPhoneMessageLoadsForABackTexture2D()
    {
        Host.Launch(g => g.useLocalScript = g.useLocalPrefable = true, platform: RuntimePlatform.WindowsEditor);
        // The album request is registered while the platform is Android and then answered through
        // the iPhone path, where Message receives a bare file name that is resolved under
        // persistentDataPath.
        Application.platform = RuntimePlatform.Android;
        Texture2D back = null;
        PhoneCameraManager.Ins().Openalbum(t => back = t);
        Application.platform = RuntimePlatform.IPhonePlayer;
        Png(Application.persistentDataPath, 4, 5);
        PhoneCameraManager.Ins().Message("photo.png");
        Assert.True(Host.Run(() => back != null));
        Assert.Equal((4, 5), (back.width, back.height));
    }
}

public class ToolTests
{
    [Fact]
    public void SaveTexTureExportsEverySpriteThenAsksToOpenTheFolder()
    {
        // No GameManager is needed, so only the player loop is reset; dataPath is moved so that
        // the Resources/xml folder exists under it.
        PlayerLoop.Reset();
        Application.dataPath = Path.Combine(Host.NewDir(), "Assets");
        var xml = Path.Combine(Application.dataPath, "Resources", "xml");
        Directory.CreateDirectory(xml);
        // Two sprites with different sizes, 2 x 3 and 5 x 1, let the check below tell their files
        // apart.
        foreach (var (name, w, h) in new[] { ("a", 2, 3), ("b", 5, 1) })
        {
            var tex = new Texture2D(w, h);
            tex.SetPixels(Enumerable.Repeat(Color.green, w * h).ToArray());
            File.WriteAllBytes(Path.Combine(xml, name + ".png"), tex.EncodeToPNG());
        }
        var saver = new GameObject("saver").AddComponent<SaveTexTure>();
        // Adding SaveTexTure also brings a RawImage onto the object, which the test asserts.
        Assert.NotNull(saver.GetComponent<RawImage>());
        // The output folder sits next to the Assets folder, under the name that replaces Assets in
        // the path.
        var dir = Application.dataPath.Replace("Assets", "保存图片");
        // After one frame exactly one file exists, so the export spreads across frames. The step
        // the test names as asking to open the folder is seen only through a logged message
        // containing Exception.
        PlayerLoop.Frame();
        Assert.Single(Directory.GetFiles(dir));
        Assert.True(Host.Run(() => Host.Logged("Exception")));
        var saved = new Texture2D(0, 0);
        saved.LoadImage(File.ReadAllBytes(Path.Combine(dir, "b.png")));
        // Because b is 5 x 1, pixel index 4 is its last pixel.
        Assert.Equal((5, 1, Color.green), (saved.width, saved.height, saved.GetPixels()[4]));
        Assert.True(File.Exists(Path.Combine(dir, "a.png")));
    }

    [Fact]
    public void ClipboardGoesToTheSystemBufferOrTheActivity()
    {
        Host.Launch(g => g.useLocalScript = g.useLocalPrefable = true, platform: RuntimePlatform.WindowsEditor);
        // In the editor the text lands in systemCopyBuffer and the message view shows the Chinese
        // confirmation; on Android the same call goes to the activity's CopyClip instead.
        BridgeManager.CopyToClipboard("邀请码 42");
        Assert.Equal("邀请码 42", GUIUtility.systemCopyBuffer);
        Assert.Equal("已导出到剪贴板", Host.Message.text.text);
        Application.platform = RuntimePlatform.Android;
        BridgeManager.CopyToClipboard("abc");
        Assert.Equal("currentActivity.CopyClip(abc)", AndroidJavaObject.calls.Last());
    }

    [Fact]
    public void DeviceHelpersReachTheDeviceWithTheValuesGiven()
    {
        // Setting Visible before the launch shows that the GameManager switches the bar to
        // TranslucentOverContent, undimmed, within one frame.
        AndroidStatusBar.statusBarState = AndroidStatusBar.States.Visible;
        var gm = Host.Launch();
        PlayerLoop.Frame();
        Assert.Equal(AndroidStatusBar.States.TranslucentOverContent, AndroidStatusBar.statusBarState);
        Assert.False(AndroidStatusBar.dimmed);

        // The brightness is set on the window attributes first, and setAttributes must be the last
        // call or the change would not be written back.
        gm.SetApplicationBrightnessTo(0.6f);
        Assert.Contains("getAttributes.set screenBrightness(0.6)", AndroidJavaObject.calls);
        Assert.Equal("getWindow.setAttributes(getAttributes)", AndroidJavaObject.calls.Last());
        // On Android the keyboard-height helper equals Screen.height here and queries the visible
        // display frame; the generic helper returns Display.main.systemHeight. On iPhone the
        // Android helper returns 0.
        Assert.Equal(Screen.height, LocalTool.AndroidGetKeyboardHeight());
        Assert.Contains("getView.getWindowVisibleDisplayFrame(android.graphics.Rect)", AndroidJavaObject.calls);
        Assert.Equal(Display.main.systemHeight, LocalTool.GetKeyboardHeight());
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Equal(0, LocalTool.AndroidGetKeyboardHeight());

        Application.platform = RuntimePlatform.Android;
        // The object stays inactive while states is assigned, so that value is already in place
        // when activation applies it to the status bar.
        var bar = new GameObject("bar");
        bar.SetActive(false);
        bar.AddComponent<AppStatusBar>().states = AndroidStatusBar.States.Visible;
        bar.SetActive(true);
        Assert.Equal(AndroidStatusBar.States.Visible, AndroidStatusBar.statusBarState);
    }
}

public class DownLoadTests
{
    /// <summary>
    /// 200000 bytes following i % 251; the prime period means a resume at the wrong offset yields
    /// different bytes, so such a resume cannot pass the comparison.
    /// </summary>
    static readonly byte[] content = Enumerable.Range(0, 200000).Select(i => (byte)(i % 251)).ToArray();

    /// <summary>
    /// Places the payload under Host.Www/scripts, where the loopback server publishes it, and
    /// returns a URL that the proxy variables route to that server.
    /// </summary>
    static string Serve()
    {
        Directory.CreateDirectory(Path.Combine(Host.Www, "scripts"));
        File.WriteAllBytes(Path.Combine(Host.Www, "scripts", "data.bin"), content);
        return "http://downloads.example/scripts/data.bin";
    }

    [Fact]
    public void DownFetchesOnAThreadAndGetTextReadsIt()
    {
        Directory.CreateDirectory(Path.Combine(Host.Www, "scripts"));
        File.WriteAllText(Path.Combine(Host.Www, "scripts", "a.txt"), "脚本内容");
        var save = Path.Combine(Host.NewDir(), "sub", "a.txt");
        var down = new DownLoad();
        bool ok = false;
        // Down runs on another thread, so completion is polled. Success leaves isDone at 1 and
        // progress at 1f, and GetText reads the saved UTF-8 text back.
        down.Down("http://downloads.example/scripts/a.txt", save, () => ok = true, null);
        Assert.True(SpinWait(() => ok));
        Assert.Equal((1, 1f), (down.isDone, down.progress));
        Assert.Equal("脚本内容", down.GetText());

        bool failed = false;
        // The same instance is reused for a missing file: only the error callback runs, and isDone
        // becomes -1.
        down.Down("http://downloads.example/scripts/none.txt", save, null, () => failed = true);
        Assert.True(SpinWait(() => failed));
        Assert.Equal(-1, down.isDone);
    }

    [Fact]
    public void CloseStopsTheDownload()
    {
        var save = Path.Combine(Host.NewDir(), "data.bin");
        var down = new DownLoad();
        down.Down(Serve(), save, null, null);
        // Closing right after starting ends the transfer with isDone at -1 and leaves a partial
        // file shorter than the 200000-byte payload.
        down.Close();
        Assert.True(SpinWait(() => down.isDone != 0));
        Assert.Equal(-1, down.isDone);
        Assert.True(new FileInfo(save).Length < content.Length);
    }

    [Fact]
    public void WaitDownResumesOnlyWithCanContinue()
    {
        PlayerLoop.Reset();
        var url = Serve();
        // WaitDown is a coroutine, so a MonoBehaviour, here an HttpBase, is needed to run it.
        var runner = new GameObject("runner").AddComponent<HttpBase>();
        var save = Path.Combine(Host.NewDir(), "data.bin");
        // A 1000-byte 0xEE prefix marks the existing file. With canContinue the download appends
        // from offset 1000, giving the prefix plus content[1000..]; without it the whole file is
        // replaced by the full payload.
        var marked = Enumerable.Repeat((byte)0xEE, 1000).ToArray();

        bool waited = false;
        IEnumerator Wait(bool canContinue)
        {
            // Reset at the start of each run, so the second wait cannot pass on the first run's
            // flag.
            waited = false;
            yield return new DownLoad().WaitDown(url, save, null, null, canContinue);
            waited = true;
        }

        File.WriteAllBytes(save, marked);
        runner.StartCoroutine(Wait(true));
        Assert.True(Host.Run(() => waited));
        Assert.Equal(marked.Concat(content.Skip(1000)), File.ReadAllBytes(save));

        File.WriteAllBytes(save, marked);
        runner.StartCoroutine(Wait(false));
        Assert.True(Host.Run(() => waited));
        Assert.Equal(content, File.ReadAllBytes(save));
    }

    [Fact]
    public void ADroppedDownloadClosesTheFileAndCallsTheErrorBack()
    {
        // A proxy that answers HEAD with a length and drops every GET, as a failing network would.
        var proxy = new TcpListener(IPAddress.Loopback, 0);
        // Port 0 lets the OS choose a free loopback port, which is then used for the proxy
        // address.
        proxy.Start();
        Task.Run(async () =>
        {
            // Loops for the life of the test; stopping the listener in the finally block makes the
            // pending accept throw, which ends the task.
            while (true)
                using (var client = await proxy.AcceptTcpClientAsync())
                {
                    var buffer = new byte[4096];
                    // Reads only the first chunk of each request. Only HEAD gets an answer,
                    // claiming 10 bytes; any other request is closed unanswered when the client is
                    // disposed.
                    int n = await client.GetStream().ReadAsync(buffer, 0, buffer.Length);
                    if (Encoding.ASCII.GetString(buffer, 0, n).StartsWith("HEAD"))
                        await client.GetStream().WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 10\r\nConnection: close\r\n\r\n"));
                }
        });
        var before = WebRequest.DefaultWebProxy;
        // DefaultWebProxy is process-wide, so it is restored in the finally block; both DownLoad
        // and Downloader go through it here.
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
        try
        {
            var save = Path.Combine(Host.NewDir(), "data.bin");
            bool failed = false, apkFailed = false;
            var down = new DownLoad();
            down.Down("http://downloads.example/scripts/data.bin", save, null, () => failed = true);
            new Downloader().DownLoad("http://downloads.example/game/a.apk", save + ".apk", () => { }, () => apkFailed = true);
            Assert.True(SpinWait(() => failed && apkFailed));
            Assert.Equal(-1, down.isDone);
            // Opening each file with FileShare.None succeeds only if the downloader released its
            // handle after the failure; a handle still open makes this throw and fails the test.
            foreach (var file in new[] { save, save + ".apk" })
                using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        }
        finally
        {
            WebRequest.DefaultWebProxy = before;
            proxy.Stop();
        }
    }

    static bool SpinWait(Func<bool> until)
    {
        // Polls for up to 10000 ms and returns false on timeout, so a missed callback fails the
        // assertion instead of hanging the run.
        return System.Threading.SpinWait.SpinUntil(until, 10000);
    }
}

public class RuleTests
{
    /// <summary>
    /// Dot-separated parts are compared in order, and an extra fourth part ranks above its absence.
    /// Thus 2020.12.19 is below 2020.12.19.1, while 2020.12.19.9 is still below 2020.12.20. Equal
    /// versions need no update.
    /// </summary>
    [Theory]
    [InlineData("2020.12.19", "2021.01.01", true)]
    [InlineData("2020.12.19", "2020.12.19", false)]
    [InlineData("2021.01.01", "2020.12.19", false)]
    [InlineData("2020.12.19", "2020.12.19.1", true)]
    [InlineData("2020.12.19.2", "2020.12.19.1", false)]
    [InlineData("2020.12.19.1", "2020.12.19.1", false)]
    [InlineData("2020.12.19.9", "2020.12.20", true)]
    public void CoreVersionNeedsAnUpdateOnlyBelowTheMinimum(string from, string min, bool needed)
    {
        Assert.Equal(needed, new GameObject("u").AddComponent<UpdateAsset>().CoreVersion(from, min));
    }

    [Fact]
    public void HelpersHashFindPathsAndSum()
    {
        var file = Path.Combine(Host.NewDir(), "abc.txt");
        File.WriteAllText(file, "abc");
        // The expected value is the well-known MD5 test vector for "abc".
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Helper.FileMD5(file));

        Application.persistentDataPath = "/p";
        Application.streamingAssetsPath = "/s";
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Equal("file:///s/a.txt", FileComponent.GetStreamingAssets("a.txt", true));
        Application.platform = RuntimePlatform.Android;
        Assert.Equal("/s/a.txt", FileComponent.GetStreamingAssets("a.txt", true));
        Assert.Equal("", FileComponent.GetStreamingAssets("a.txt", false));
        Assert.Equal(("file:///p/a.txt", "/p/a.txt"), (FileComponent.GetPersistentdatapath("a.txt", true), FileComponent.GetPersistentdatapath("a.txt", false)));

        var root = new GameObject("root");
        var leaf = Scene.Child(Scene.Child(root, "a"), "b");
        // The lookup follows a slash-separated path from the given root, so "b", which is not a
        // direct child, is not found.
        Assert.Same(leaf.transform, LocalTool.FindFormatLocal(root.transform, "a/b"));
        Assert.Null(LocalTool.FindFormatLocal(root.transform, "b"));

        var config = new VersionConfig();
        config.FileInfoDict["x"] = new FileVersionInfo { Size = 10 };
        config.FileInfoDict["y"] = new FileVersionInfo { Size = 5 };
        // EndInit totals the entry sizes: 10 + 5 = 15.
        config.EndInit();
        Assert.Equal(15, config.TotalSize);

        var gm = Host.Launch(g => g.useLocalScript = g.useLocalPrefable = true, platform: RuntimePlatform.WindowsEditor);
        // Each item is logged followed by ", ", which gives "1, 2, 3, ".
        gm.DeBugLogs(new System.Collections.Generic.List<int> { 1, 2, 3 });
        Assert.True(Host.Logged("1, 2, 3, "));
    }
}
