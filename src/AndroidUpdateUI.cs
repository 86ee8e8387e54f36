/*
 * Downloads a new APK build and installs it, with a progress panel. SetUpdate builds the file name
 * from the target version and asks the server for the size. On a local network it starts the
 * download at once; on mobile data it asks first. SureUpdate then starts a Downloader whose worker
 * thread writes the file and reports back through LoadDone or LoadError, which only set flags.
 * Update runs on the main thread and polls those flags and the shared progress value to drive the
 * slider, percentage and speed text. It offers a retry on error and calls Apply once done, which
 * hands the file to the Android activity for installation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.IO;
using System.Net;
using System.Threading;

public class AndroidUpdateUI : MonoBehaviour
{
    Slider slider;
    Text loadSpeed;
    string downUrl = "";
    /// <summary>
    /// While true, Update does nothing. SureUpdate clears it, and it is set again after an error or
    /// on completion, so each attempt's outcome is handled once.
    /// </summary>
    bool triggle = true;
    long downLoadLength;
    string targetGameName;
    Text protressText;
    Text updateContent_t;

    /// <summary>
    /// Set by LoadDone, which runs on the download thread, and read each frame by Update.
    /// </summary>
    bool isDone;//是否完成
    bool error;
    Downloader http;
    string savePath;//下载到设备的目录

    void FindChild()
    {
        slider = LocalTool.FindFormatLocal(transform, "popUP/Slider").GetComponent<Slider>();
        LocalTool.FindFormatLocal(transform, "popUP/shoudonggengxing").GetComponent<Button>().onClick.AddListener(OnClickShoudong);
        loadSpeed = LocalTool.FindFormatLocal(transform, "popUP/speed").GetComponent<Text>();
        protressText = LocalTool.FindFormatLocal(transform, "popUP/Slider/progresstext").GetComponent<Text>();
        updateContent_t = LocalTool.FindFormatLocal(transform, "popUP/bg/bg/scroll/updateContent").GetComponent<Text>();
    }

    public void SetUpdate()
    {
        FindChild();
        gameObject.SetActive(true);
        targetGameName = "ztx" + GameManager.targetVersion + ".apk";
        downUrl = GameManager.downloadAddress + "/game/" + targetGameName;
        savePath = Application.persistentDataPath + "/game/" + targetGameName;
        Debug.Log("下载地址：" + downUrl + "\n 保存地址：" + savePath);
        Debug.Log("当前网络环境   " + Application.internetReachability);

        // A length of zero or less is treated as a missing file, and the update stops here.
        downLoadLength = Downloader.GetLength(downUrl);
        if (downLoadLength <= 0)
        {
            LocalController.ShowMessage("下载失败，下载资源不存在", 99);
            return;
        }
        // Rounded to whole megabytes for the prompt, e.g. 52,428,800 bytes gives 50, and 1.4 MB
        // gives 1.
        float downLength_M = Mathf.Round(downLoadLength / 1024f / 1024f);

        Debug.Log("需要下载的大小  " + downLoadLength + "b 合计" + downLength_M + "M");

        // A local network starts the download at once. On mobile data the user either confirms or
        // quits through Cancle. With no connection neither branch runs and nothing is downloaded.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            SureUpdate();
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            LocalController.ShowPopUp("本次更新大小为：" + downLength_M + "M，您当前为移动网络，请留意您的流量使用", SureUpdate, Cancle);
        }
        updateContent_t.text = UpdateAsset.ins.updateInfo.upInfo;
    }

    void SureUpdate()
    {
        Debug.Log("开始下载，下载地址：" + downUrl + "\n 保存地址：" + savePath);
        triggle = false;
        isDone = false;
        error = false;
        // A new Downloader is made on each attempt. It reopens any existing file and requests only
        // the missing byte range, so a retry resumes from the bytes already saved.
        http = new Downloader();
        http.DownLoad(downUrl, savePath, LoadDone, LoadError);
        // Starts the one-second window that Update uses for the speed reading.
        lastRecordTime = Time.time;
    }



    void Cancle()
    {
        Application.Quit();
    }

    /// <summary>
    /// Stops the worker loop at its next chunk. The incomplete progress then makes the worker call
    /// LoadError.
    /// </summary>
    void OnDisable()
    {
        print("OnDisable");
        if (http != null)
            http.Close();
    }

    /// <summary>
    /// Runs on the download thread, so it only sets a flag for Update to act on.
    /// </summary>
    void LoadDone()
    {
        isDone = true;

    }
    void LoadError()
    {
        error = true;
    }
    float lastRecordprogress;
    float lastRecordTime;
    void Update()
    {
        if (triggle) return;
        if (!isDone)
        {
            slider.value = http.progress;
            protressText.text = (slider.value * 100).ToString("0.0") + "%";
            if (error)
            {
                // Retry calls SureUpdate again. Setting triggle stops further popups and polling
                // until a new attempt starts.
                LocalController.ShowPopUp("连接失败，重新连接", SureUpdate, null);
                triggle = true;
            }

            // About once a second, the progress gained is turned into bytes. With 10,485,760 bytes
            // in total and progress up by 0.05, that is 524,288 bytes, shown as 512k/s.
            if (Time.time - lastRecordTime > 1)
            {
                lastRecordTime = Time.time;
                float subProgress = http.progress - lastRecordprogress;
                lastRecordprogress = http.progress;

                long subLength = (long)(subProgress * downLoadLength);//平均速度
                loadSpeed.text = subLength / 1024 + "k/s";
            }
        }
        else if (isDone)
        {
            triggle = true;
            LocalController.ShowMessage("下载完成", 2);
            protressText.text = "100%";
            slider.value = 1;
            Apply();

        }
    }


    /// <summary>
    /// Passes the saved APK path and a package name to an InstallApk method on the current Unity
    /// activity. Any exception from the Java call is caught and only logged.
    /// </summary>
    public void Apply()
    {
        string packageName = "com.example.ztx";
        if (File.Exists(savePath))
        {
            try
            {
                Debug.Log("开始安装 路径：" + savePath + "  packageName " + packageName);
                if (!File.Exists(savePath))
                {
                    LocalController.ShowMessage("未找到文件夹 " + savePath, 2);
                }

                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("InstallApk", new object[] { savePath, packageName });
            }
            catch (Exception e)
            {
                Debug.LogError("安装失败  e " + e);
            }
        }
        else
        {
            LocalController.ShowMessage("未下载apk", 2);
        }
    }

    /// <summary>
    /// Manual route: opens the download address in the system browser.
    /// </summary>
    public void OnClickShoudong()
    {
        Application.OpenURL(GameManager.downloadAddress);
    }
}

public partial class Downloader
{
    /// <summary>
    /// Written by the worker thread and read each frame by AndroidUpdateUI.Update. It is exactly 1
    /// only when the bytes written reach the server length.
    /// </summary>
    public float progress { get; private set; }
    public bool isDone { get; private set; }

    private bool isStop = false;
    private Thread thread;

    /// <summary>
    /// 下载资源
    /// </summary>
    /// <param name="url">下载地址</param>
    /// <param name="savePath">下载存储地址</param>
    public void DownLoad(string url, string savePath, Action callBack, Action errorBack)
    {
        // Cleared on each call, so a Close from an earlier run does not stop this one.
        isStop = false;
        // The DirectoryInfo is used only for its Parent, the folder that must exist before the
        // file is opened.
        DirectoryInfo saveDir = new DirectoryInfo(savePath);
        if (!Directory.Exists(saveDir.Parent.FullName))//判断父级目录是否存在，不存在这创建
        {
            Directory.CreateDirectory(saveDir.Parent.FullName);
        }

        thread = new Thread(() =>
        {
            // OpenOrCreate keeps any earlier partial file, and its length is where the download
            // resumes.
            FileStream fs = new FileStream(savePath, FileMode.OpenOrCreate, FileAccess.Write);
            long nowLength = fs.Length;
            long total = GetLength(url);
            // Resume example: with 400,000 of 1,000,000 bytes saved, the request starts at byte
            // 400,000. After one 16,384-byte chunk, progress is 0.416384.
            if (nowLength < total)
            {
                fs.Seek(nowLength, SeekOrigin.Begin);  //从已存在的文件的字节开始写入

                try
                {
                    HttpWebRequest Myrq = HttpWebRequest.Create(url) as HttpWebRequest;
                    Myrq.AddRange((int)nowLength);  //设置远程文件下载时的断点
                    System.IO.Stream st = Myrq.GetResponse().GetResponseStream();  //获取可读的流        
                    byte[] by = new byte[1024 * 16];
                    int osize = st.Read(by, 0, by.Length);  //返回读到缓冲区的字节数
                    while (osize > 0)
                    {
                        if (isStop) break;
                        fs.Write(by, 0, osize);   //将读到的字节写入创建的指定文件
                        nowLength += osize;
                        progress = (float)nowLength / (float)total;
                        osize = st.Read(by, 0, by.Length);
                    }
                    st.Close();
                    st.Dispose();
                }
                catch (Exception e)  // 请求或读取出错：下面关闭文件，进度不足则回调出错
                {
                    Debug.LogError("下载出错  " + e);
                }
            }
            else
            {
                // Here the file is already at least the server length. A total of -1 instead
                // leaves progress at 0 and leads to the error callback.
                if (total != -1)
                {
                    progress = 1;
                }
                else if (total == -1)
                {
                    progress = 0;
                }
            }
            fs.Close();
            fs.Dispose();

            // Success depends only on progress reaching 1. A stop, an exception or a short stream
            // all end in errorBack, which is called on this worker thread.
            if (progress == 1)
            {
                isDone = true;
                Debug.Log("下载完成 调用方法  "+ callBack.Method.Name);
                if (callBack != null)
                    callBack();
            }
            else
            {
                Debug.LogError("下载出错  " + progress);
                errorBack();
            }
        });
        // A background thread does not keep the process alive when the app quits.
        thread.IsBackground = true;
        thread.Start();
    }

    public void Close()
    {
        isStop = true;
    }
}
