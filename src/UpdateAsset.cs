using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public class UpdateAsset : MonoBehaviour
{
    Dictionary<string, string> configerDic = new Dictionary<string, string>();

    // 原始服务器地址
    string SVpath1;
    string SVpath2;

    //正在使用的服务器地址
    string SV = "";
    // 正在使用的更新资源地址
    public string SVPath = "";
    public string savePath;

    public string platform;

    private DateTime lastRecordTime;
    public static UpdateAsset ins;
    List<string> loadlist = new List<string>();
    List<string> deletelist = new List<string>();

    public Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();

    private int errorCount;

    List<string> needUpdate = new List<string>();

    List<string> needDelete = new List<string>();

    List<string> commonUpdate = new List<string>();

    public List<string> gameUpdate = new List<string>();

    public VersionConfig versionConfig;

    public UpdateInfo updateInfo;

    private int onceMaxLoad = 5; // 最大并发下载数

    private long needDownLength;  // 总资源大小  
    private long haveDownLength;  // 已经下载的资源

    private int nowload = 0;

    private bool haveError;

    /// <summary>
    /// 初始化更新路径调用
    /// </summary>
    private void InitUpdatePath()
    {
        SVpath1 = "https://www.update-server.example";
        SVpath2 = "https://www.update-server.example";
    }
    public IEnumerator Init()
    {
        ins = this;

        InitUpdatePath();
#if UNITY_IOS
        platform = "iOS";
#elif UNITY_ANDROID
        platform = "Android";
#endif

        if (PlayerPrefs.GetString("StreamAssetsVersion", "") != Application.version)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WindowsEditor)
            {
                Debug.Log("当前资源版本 " + Application.version + " 首次进入游戏，解压本地热更资源");
                yield return StartCoroutine(CopyFromStreamToPersion());   // 解压热更资源
                Debug.Log("资源全部解压完成");
            }
        }



        // 更新版本

        SVpath1 = SVpath1 + "/AssetBundles/" + platform;
        SVpath2 = SVpath2 + "/AssetBundles/" + platform;


#if UNITY_STANDALONE_WIN
             SVPath = "file:////" + Application.dataPath + "/StreamingAssets/AssetBundles/" + platform;
             savePath = Application.dataPath + "/StreamingAssets/AssetBundles/" + platform;
#elif UNITY_ANDROID
        SVPath = SVpath1;
        savePath = Application.persistentDataPath + "/AssetBundles/" + platform;  //Persion 路径

#elif UNITY_IOS
         SVPath = "file://" + Application.streamingAssetsPath + "/Bundles/" + platform;
         savePath = Application.persistentDataPath + "/Bundles/" + platform;

#elif UNITY_EDITOR
       SVPath = "file://"+Application.streamingAssetsPath;
       savePath = Application.persistentDataPath ;
#endif

        Debug.Log("下载地址 " + SVPath);
        Debug.Log("保存地址：" + savePath);

        lastRecordTime = System.DateTime.Now;


        Debug.Log("开始下载版本文件");
        yield return StartCoroutine(LoadUpdateInfo());
        yield return StartCoroutine(LoadConfiger());
        if (NeedUpdate())
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                Application.OpenURL("https://apps.apple.com/cn/app/%E6%99%BA%E5%90%8C%E5%AD%A6/id0000000000");
            else
            {
                GameManager.ins.androidUpdate.SetUpdate();
            }
            yield break;
        }
        Debug.Log("下载完成，用时 " + DateTime.Now.Subtract(lastRecordTime).TotalSeconds + " 准备开始校验文件");
        lastRecordTime = System.DateTime.Now;

        VerfyFile();

        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            SureUpdate();
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            //   更新资源只有Game_前缀的 需要计算的size为准

            //  大于50m 时进行提示
            double size = Math.Round(needDownLength / 1024f / 1024f, 2);
            double maxsize = 50;
            if (!Directory.Exists(savePath) && size > maxsize)
            {
                LocalController.ShowPopUp("首次进入智同学，需要下载资源：" + LocalMyText.SetBlue(size.ToString()) + "M，您当前为移动网络，请留意您的流量使用",
                    SureUpdate, Cancle);
            }
            else if (size > maxsize)
            {
                LocalController.ShowPopUp("本次更新资源较大，需要下载资源：" + LocalMyText.SetBlue(size.ToString()) + "M，您当前为移动网络，请留意您的流量使用",
                   SureUpdate, Cancle);
            }
            else
            {
                SureUpdate();
            }
        }

    }
    /// <summary>
    /// 是否需要更新
    /// </summary>
    /// <returns></returns>
    private bool NeedUpdate()
    {

        if (CoreVersion(GameManager.localVersion, versionConfig.minVersion))
        {
            Debug.Log("需要更新");
            return true;
        }
        Debug.Log("无需更新进行之前的安装包删除");
        var path = Application.persistentDataPath + "/game";
        if (Directory.Exists(path))
        {
            Directory.Delete(path, true);
        }
        return false;
    }
    public bool CoreVersion(string fromVersion, string targetVersion)
    {
        int true_from_last = 0, true_target_last = 0;
        var split = fromVersion.Split('.');
        if (split.Length > 3)
        {
            fromVersion = split[0] + "." + split[1] + "." + split[2];
            true_from_last = int.Parse(split[3]);
        }
        if (string.IsNullOrEmpty(targetVersion))
        {
            targetVersion = "0.0.0";
        }
        split = targetVersion.Split('.');
        if (split.Length > 3)
        {
            targetVersion = split[0] + "." + split[1] + "." + split[2];
            true_target_last = int.Parse(split[3]);
        }

        DateTime dtFrom = Convert.ToDateTime(fromVersion);

        DateTime dtTarget = Convert.ToDateTime(targetVersion);


        var del = dtFrom.Subtract(dtTarget);
        var total = del.TotalDays;
        if (total > 0)
        {
            Debug.Log("高于最低版，无需更新");
            return false;
        }
        else if (total == 0)
        {
            if (true_from_last < true_target_last)
            {
                Debug.Log("小版本低于最低版，需要更新");
                return true;
            }
            else if (true_from_last == true_target_last)
            {
                Debug.Log("等于最低版，无需更新");
                return false;
            }
            else
            {
                Debug.Log("小版本高于最低版，无需更新");
                return false;
            }
        }
        Debug.Log("低于最低版，需要更新");
        return true;

    }


    IEnumerator LoadConfiger()
    {
        var path = SVPath + "/Version.txt";

        Debug.Log(path);

        UnityWebRequest uw = new UnityWebRequest(path);

        uw.timeout = 5;


        uw.downloadHandler = new DownloadHandlerBuffer();

        yield return uw.SendWebRequest();
        if (!string.IsNullOrEmpty(uw.error))
        {
            errorCount++;
            LocalController.ShowMessage("当前网络不稳定，下载失败，正在重试。。。", 5);
            Debug.LogError("下载配置文件出错 次数" + errorCount + uw.error);
            if (errorCount < 3)
            {
                yield return StartCoroutine(LoadConfiger());
            }
            else
            {
                LocalController.ShowPopUp("连接服务器失败，请稍后再试", () => { Application.Quit(); });

                yield return new WaitForSeconds(99999);
            }
        }
        else
        {
            LocalController.ShowMessage("", 0);

            versionConfig = JsonMapper.ToObject<VersionConfig>(uw.downloadHandler.text);

            Debug.Log("版本号 : " + versionConfig.targetVersion + "  总资源大小： " + versionConfig.TotalSize / 1024f / 1024f);

            GameManager.targetVersion = versionConfig.targetVersion;


            errorCount = 0;

        }

    }

    IEnumerator LoadUpdateInfo()
    {
        var path = SVPath.Replace(platform, "") + "updateInfo.txt";
        Debug.Log(path);
        UnityWebRequest uw = new UnityWebRequest(path);

        uw.timeout = 5;

        uw.downloadHandler = new DownloadHandlerBuffer();

        yield return uw.SendWebRequest();
        if (!string.IsNullOrEmpty(uw.error))
        {
            errorCount++;
            LocalController.ShowMessage("当前网络不稳定，下载失败，正在重试。。。", 5);
            if (errorCount < 3)
            {
                yield return StartCoroutine(LoadUpdateInfo());
            }
            else
            {
                LocalController.ShowPopUp("连接服务器失败，请稍后再试", () => { Application.Quit(); });

                yield return new WaitForSeconds(99999);
            }
        }
        else
        {
            LocalController.ShowMessage("", 0);

            string info = (uw.downloadHandler.text).Remove(0, 1);
            updateInfo = JsonMapper.ToObject<UpdateInfo>(info);

            if (updateInfo.canPlay == 0)
            {
                LocalController.ShowPopUp(updateInfo.notice, () => { Application.Quit(); });


                yield return new WaitForSeconds(99999);
            }

            errorCount = 0;
        }
    }

    /// <summary>
    /// 确认网络操作，开始加载更新
    /// </summary>
    void SureUpdate()
    {
        LocalController.UI.slider.gameObject.SetActive(false);
        if (commonUpdate.Count > 0)
        {
            StartCoroutine(WaitAllDown());
        }
        else
        {
            gameObject.AddComponent<ILManager>();
        }
    }

    IEnumerator WaitDown()
    {
        yield return StartCoroutine(DownLoad());

        Debug.Log("下载更新完成用时 " + DateTime.Now.Subtract(lastRecordTime).TotalSeconds);

        gameObject.AddComponent<ILManager>();
    }


    void Cancle()
    {
        Application.Quit();
    }

    /// <summary>
    /// 对比版本文件 与本地资源 确定需要更新的文件 及 需要更新的大小
    /// </summary>
    void VerfyFile()
    {
        lastRecordTime = System.DateTime.Now;

        needDownLength = 0;
        haveDownLength = 0;

        needUpdate.Clear();

        needDelete.Clear();

        commonUpdate.Clear();

        gameUpdate.Clear();


        // 获取本地资源的所有包括版本文件
        List<string> localList = GetAllFiles(new DirectoryInfo(savePath), "", null);


        foreach (var onceFile in versionConfig.FileInfoDict)
        {
            if (!IsInsideSavePath(onceFile.Key))
            {
                Debug.LogError("跳过不在保存目录内的文件 " + onceFile.Key);
                continue;
            }
            if (!localList.Contains(onceFile.Key))
            {
                needUpdate.Add(onceFile.Key);
            }
            else
            {
                if (MD5Helper.FileMD5(savePath + "/" + onceFile.Key) != onceFile.Value.MD5)
                {
                    needUpdate.Add(onceFile.Key);
                }
            }
        }

        foreach (var oncelocal in localList)
        {
            if (!versionConfig.FileInfoDict.ContainsKey(oncelocal)
                && oncelocal != "Version.txt")
            {
                needDelete.Add(oncelocal);
            }
        }
        Change();
        Debug.Log("校验文件完成，用时 " + DateTime.Now.Subtract(lastRecordTime).TotalSeconds + " 需要更新的总大小 " + needDownLength / 1024 + " kb");

        lastRecordTime = System.DateTime.Now;
    }


    private bool IsInsideSavePath(string relativePath)
    {
        if (string.IsNullOrEmpty(relativePath))
        {
            return false;
        }
        string basePath = Path.GetFullPath(savePath).TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(savePath + "/" + relativePath);
        return fullPath.StartsWith(basePath, StringComparison.Ordinal);
    }

    public List<string> GetAllFiles(DirectoryInfo diSourceDir, string baseDir, List<string> now)
    {

        if (!Directory.Exists(diSourceDir.FullName))
        {
            return new List<string>();
        }

        if (now == null)
        {
            now = new List<string>();
        }

        FileInfo[] fileInfo = diSourceDir.GetFiles();//返回目录中所有文件

        foreach (FileInfo fi in fileInfo)
        {
            now.Add(baseDir + fi.Name);
        }

        DirectoryInfo[] subDir = diSourceDir.GetDirectories();

        foreach (DirectoryInfo d in subDir)
        {
            string dbase = baseDir + d.Name + "/";
            GetAllFiles(d, dbase, now);
        }

        return now;
    }

    void Change()
    {
        foreach (var item in needUpdate)
        {
            if (item.Contains("game_"))
            {
                gameUpdate.Add(item);
            }

            else
            {
                if (item.Contains(".pdb"))
                {
                    // 打印日志或者Editor运行下需要更新  发布时不需要更新避免报错
                    if (GameManager.ins.isShowLog || Application.platform == RuntimePlatform.WindowsEditor)
                    {
                        Debug.Log("需要打印日志，更新.pdb");

                        commonUpdate.Add(item);
                        needDownLength += versionConfig.FileInfoDict[item].Size;
                    }
                    else
                    {
                        Debug.Log("不需要打印日志，不更新.pdb");
                    }
                }
                else
                {
                    commonUpdate.Add(item);
                    needDownLength += versionConfig.FileInfoDict[item].Size;
                }

            }
        }

    }


    IEnumerator DownLoad()
    {
        foreach (var item in commonUpdate)
        {
            UnityWebRequest uw = new UnityWebRequest(SVPath + "/" + item);

            uw.timeout = 60;


            uw.downloadHandler = new DownloadHandlerBuffer();

            uw.SendWebRequest();

            while (!uw.isDone)
            {
                yield return null;

                LocalController.UI.slider.gameObject.SetActive(true);


                long per = (long)(uw.downloadProgress * versionConfig.FileInfoDict[item].Size);

                float value = (per + haveDownLength) / 1f / needDownLength;


                LocalController.UI.progressparticulars_t.text = "下载进度:  " + ((per + haveDownLength) / 1024 / 1024f).ToString("0.00") + " MB / " + (needDownLength / 1024 / 1024f).ToString("0.00") + " MB";
                LocalController.UI.slider.value = value;
                LocalController.UI.jinduText.text = (value * 100).ToString("0.00") + "%";
            }


            if (!string.IsNullOrEmpty(uw.error))
            {
                LocalController.ShowMessage("下载出错，准备重试 " + uw.error, 2);
                Debug.LogError("下载出错，重试 " + uw.error);
                VerfyFile();
                yield return StartCoroutine(DownLoad());
                yield break;
            }

            string pathFull = savePath + "/" + item;

            string pathDir = Directory.GetParent(savePath + "/" + item).FullName;

            if (!Directory.Exists(pathDir))
            {
                Directory.CreateDirectory(pathDir);
            }
            if (Directory.Exists(pathFull))
            {
                Debug.LogError("删除之前版本冲突的文件夹 " + pathFull);
                Directory.Delete(pathFull, true);
            }

            File.WriteAllBytes(savePath + "/" + item, uw.downloadHandler.data);

            haveDownLength += uw.downloadHandler.data.Length;
        }


        LocalController.UI.slider.gameObject.SetActive(false);

        foreach (var item in needDelete)
        {
            Debug.Log("需要删除的文件 " + item);
            File.Delete(savePath + "/" + item);
        }


    }

    IEnumerator WaitAllDown()
    {
        haveError = false;
        lastRecordTime = System.DateTime.Now;
        int index = 0;
        LocalController.UI.slider.gameObject.SetActive(true);
        while (true)
        {
            yield return new WaitForFixedUpdate();
            if (nowload != onceMaxLoad)
            {
                if (index < commonUpdate.Count)
                {
                    nowload++;
                    StartCoroutine(WaitOnceDown(commonUpdate[index]));
                    index++;
                }

                LocalController.UI.progressparticulars_t.text = "下载进度:  " + (haveDownLength / 1024 / 1024f).ToString("0.00") + " MB / " + (needDownLength / 1024 / 1024f).ToString("0.00") + " MB";

                float ratio = haveDownLength / 1f / needDownLength;

                LocalController.UI.slider.value = ratio;
                LocalController.UI.jinduText.text = (ratio * 100).ToString("0.00") + "%";

                if (nowload == 0 && index == commonUpdate.Count)   // 下载完成 
                {
                    break;
                }
            }
        }
        LocalController.UI.slider.gameObject.SetActive(false);
        Debug.Log("下载更新完成用时 " + DateTime.Now.Subtract(lastRecordTime).TotalSeconds);

        if (haveError)
        {
            VerfyFile();
            if (commonUpdate.Count > 0)
            {
                Debug.LogError("需要继续下载的文件数量不为0，再次开启下载 当前已用时 " + DateTime.Now.Subtract(lastRecordTime).TotalSeconds);

                yield return StartCoroutine(WaitAllDown());
                yield break;
            }
            else
            {
                Debug.Log("更新后二次校验完成，无再次更新文件");
            }

        }



        gameObject.AddComponent<ILManager>();
    }

    IEnumerator WaitOnceDown(string onceName, int errorCount = 0)
    {


        if (errorCount >= 2)
        {
            Debug.LogError("下载已出错两次，放弃下载");
            nowload--;
            haveError = true;
            yield break;
        }

        UnityWebRequest uw = new UnityWebRequest(SVPath + "/" + onceName);

        uw.timeout = 600;

        uw.downloadHandler = new DownloadHandlerBuffer();

        uw.SendWebRequest();

        long recordLength = 0;
        int stopFramCount = 0; //判断卡死


        while (!uw.isDone)
        {
            yield return new WaitForFixedUpdate();
            long per = (long)(uw.downloadProgress * (double)versionConfig.FileInfoDict[onceName].Size);

            haveDownLength += per - recordLength;

            if (recordLength == per)
            {
                stopFramCount++;

            }
            else
            {
                stopFramCount = 0;
                recordLength = per;
            }

            if (stopFramCount >= 500)
            {
                LocalController.ShowMessage("资源：" + onceName + "下载超时，正在重试。。", 2);
                Debug.LogError("stop下载超时");
                break;
            }

        }

        // recordLength != versionConfig.FileInfoDict[onceName].Size  会判断文件是否下载完成 content-length
        if (!string.IsNullOrEmpty(uw.error) || recordLength != versionConfig.FileInfoDict[onceName].Size)
        {
            errorCount++;
            LocalController.ShowMessage("下载出错，准备重试 " + uw.error, 2);
            Debug.LogError("下载出错，重试 " + uw.error);

            // 更新进度 重新下载
            haveDownLength -= recordLength;
            StartCoroutine(WaitOnceDown(onceName, errorCount));
            yield break;
        }


        string pathFull = savePath + "/" + onceName;

        string pathDir = Directory.GetParent(savePath + "/" + onceName).FullName;

        if (!Directory.Exists(pathDir))
        {
            Directory.CreateDirectory(pathDir);
        }
        if (Directory.Exists(pathFull))
        {
            Debug.LogError("删除之前版本冲突的文件夹 " + pathFull);
            Directory.Delete(pathFull, true);
        }

        File.WriteAllBytes(savePath + "/" + onceName, uw.downloadHandler.data);


        nowload--;
    }


    /// <summary>
    /// 解压StreamingAssets资源到 Persion  (不包含脚本等 仅仅包含热更资源)
    /// </summary>
    public IEnumerator CopyFromStreamToPersion()
    {
        string assetpath = "";

        assetpath = "AssetBundles/Android";


        // 清楚persion下路径
        string cleanPath = Application.persistentDataPath + "/" + assetpath;
        if (Directory.Exists(cleanPath))
        {
            Debug.Log("包含热更资源路径 persistentDataPath，删除");
            Directory.Delete(cleanPath, true);
        }

        System.Diagnostics.Stopwatch sp = new System.Diagnostics.Stopwatch();

        sp.Start();

        yield return StartCoroutine(CopyFromStream(assetpath));

        Debug.Log("用时：" + sp.ElapsedMilliseconds + " ms");

        PlayerPrefs.SetString("StreamAssetsVersion", Application.version);
        Debug.Log("复制从Stream 到 Persion成功 " + Application.persistentDataPath);

    }


    IEnumerator CopyFromStream(string platform)
    {
        string streamPath = "";

        streamPath = "jar:file://" + Application.dataPath + "!/assets/";

        string configUrl = streamPath + (streamPath.EndsWith("/") ? "Version.txt" : "/Version.txt");

        Debug.Log("地址路径：" + configUrl);

        WWW www = new WWW(configUrl);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("www stream 出错 或不存在 直接退出 " + www.error);
            yield break;
        }

        VersionConfig versionConfig = JsonMapper.ToObject<VersionConfig>(www.text);

        Debug.Log("Stream 版本号 : " + versionConfig.targetVersion + "  总资源大小： " + versionConfig.TotalSize / 1024f / 1024f);



        int nowCount = 0;

        LocalController.ShowView();

        LocalController.UI.slider.gameObject.SetActive(true);

        LocalController.UI.notice_t.text = "正在加载，请稍后。。。";

        LocalController.UI.progressparticulars_t.text = "";


        foreach (var item in versionConfig.FileInfoDict)
        {
            nowCount++;

            string configFileUrl = streamPath + (streamPath.EndsWith("/") ? "" : "/") + item.Value.File;
            WWW fwww = new WWW(configFileUrl);
            yield return fwww;

            if (!string.IsNullOrEmpty(fwww.error))
            {
                continue;
            }

            LocalController.UI.slider.value = nowCount / 1f / versionConfig.FileInfoDict.Count;
            LocalController.UI.jinduText.text = (LocalController.UI.slider.value * 100).ToString("0.00") + "%";

            string path = Application.persistentDataPath + "/" + platform + "/" + item.Value.File;

            string pathDir = Directory.GetParent(path).FullName;
            if (!Directory.Exists(pathDir))
            {
                Directory.CreateDirectory(pathDir);
            }
            File.WriteAllBytes(path, fwww.bytes);

        }

        LocalController.UI.slider.gameObject.SetActive(false);

        LocalController.UI.gameObject.SetActive(false);
    }
}
