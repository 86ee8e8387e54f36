/*
 * Starts the app as a singleton and holds static server and version settings. Awake sets ins and
 * finds the log panel. It forces remote content on Android, iOS and Windows players, and enables
 * the log and frame-rate overlays when isShowLog is set. Start sets the Android status bar,
 * requests a splash ad on mobile, finds the update UI and adds UpdateAsset. It then either runs
 * UpdateAsset's Init coroutine or, when both local flags are set, adds ILManager directly. Update
 * invokes the updateBack hook each frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static string downloadAddress = "https://downloads.example";
    public static string ShareAddress = "http://downloads.example/appdown/index.aspx";
    public const string localVersion = "2020.12.19";
    public const string MinVersion = "2020.12.19";
    /// <summary>
    /// Assigned elsewhere; AndroidUpdateUI builds the APK file name from it.
    /// </summary>
    public static string targetVersion;

    public Mark mark;
    public ABType aBType;
    public PhoneType phoneType;
    public bool useLocalPrefable, useLocalScript, useLocalIP, isShowLog;
    [HideInInspector]
    public DebugHelper debugHelper;



    public static GameManager ins;
    [HideInInspector]
    public UpdateAsset updateAsset;
    [HideInInspector]
    public AndroidUpdateUI androidUpdate;
    [HideInInspector]
    public LocalADUI localADUI;
    void Awake()
    {
        ins = this;
        debugHelper = LocalTool.FindFormatLocal(transform, "DontDestroyOnLoad/openLog").GetComponent<DebugHelper>();
        // On these player builds the local-resource flags from the inspector are cleared. In the
        // editor they stay as set.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            useLocalPrefable = false;
            useLocalScript = false;
            useLocalIP = false;
        }
        if (isShowLog)
        {
            debugHelper.gameObject.SetActive(true);
            // The overlays are switched on here only when isShowLog is set.
            GetComponent<DebugInfo>().enabled = true;
        }
        Debug.Log(Application.platform);
        gameObject.AddComponent<HttpBase>();
    }



    //设置全屏
    private void SetStatusBar(AndroidStatusBar.States state)
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidStatusBar.dimmed = false;
                AndroidStatusBar.statusBarState = state;
                Debug.Log("切换状态栏成功 " + state);
            }
        }
        catch (Exception e)
        {
            Debug.Log("切换状态失败 " + e);
        }
    }
    [HideInInspector]
    [Tooltip("状态栏样式")] public AndroidStatusBar.States states = AndroidStatusBar.States.TranslucentOverContent;

    void Res(string str)
    {
        Debug.Log("收到：" + str);
        Debug.LogError(JsonMapper.ToObject(str).ToJson());
    }

    public static Vector2 screenSize = Vector2.one;
    void Start()
    {
        SetStatusBar(AndroidStatusBar.States.TranslucentOverContent);
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            try
            {
                localADUI = LocalTool.FindFormatLocal(transform, "DontDestroyOnLoad/LocalADUI").GetComponent<LocalADUI>();
                localADUI.Req();
            }
            catch (Exception e)
            {
                // If the ad panel cannot be found or its request throws, the saved recordAD
                // preference is removed.
                PlayerPrefs.DeleteKey("recordAD");
                Debug.LogError("加载开屏广告失败");
            }
        }
        androidUpdate = LocalTool.FindFormatLocal(transform, "DontDestroyOnLoad/AndroidUpdateUI").GetComponent<AndroidUpdateUI>();
        LocalController.ShowMessage("程序启动成功", 0);

        updateAsset = gameObject.AddComponent<UpdateAsset>();
        // The update step is skipped only when both useLocalScript and useLocalPrefable are true.
        // One false flag is enough to run UpdateAsset.Init.
        if (!useLocalScript || !useLocalPrefable)
        {
            StartCoroutine(WaitStart());
        }
        else
        {
            gameObject.AddComponent<ILManager>();
        }
        new AddLink();
    }

    IEnumerator WaitStart()
    {
        yield return StartCoroutine(updateAsset.Init());
    }

    /// <summary>
    /// Optional per-frame hook, invoked from Update on the main thread.
    /// </summary>
    public Action updateBack;
    void Update()
    {
        if (updateBack != null) updateBack();
    }

    /// <summary>
    /// Joins the values with a trailing separator, e.g. 1, 2, 3 logs "1, 2, 3, ".
    /// </summary>
    public void DeBugLogs(List<int> lists)
    {
        string str = "";
        for (int i = 0; i < lists.Count; i++)
        {
            str += lists[i];
            str += ", ";
        }
        Debug.Log(str);
    }

    public static void SelectObj(GameObject obj)
    {
    }


    /// <summary>
    /// Window attributes are changed inside runOnUiThread because Android requires view changes on
    /// its UI thread. Android reads screenBrightness from 0 to 1, and a negative value means the
    /// user's own setting.
    /// </summary>
    public void SetApplicationBrightnessTo(float Brightness)
    {
        try
        {
            AndroidJavaObject Activity = null;
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            Activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            Activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                AndroidJavaObject layoutParamsObject = null;    // creating a layout.paramObject and 
                AndroidJavaObject windowObject = Activity.Call<AndroidJavaObject>("getWindow");  // take the window of the Activity
                layoutParamsObject = windowObject.Call<AndroidJavaObject>("getAttributes");  // get current attribute of the layout Param
                layoutParamsObject.Set<float>("screenBrightness", Brightness);     // set the attribute with custom property
                windowObject.Call("setAttributes", layoutParamsObject);        // again set the attribute object to the window.

            }));
        }
        catch (Exception e)
        {
            Debug.LogError("调整亮度失败");
        }
    }
}
