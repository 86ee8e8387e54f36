using UnityEngine;
using System.Runtime.InteropServices;
using UnityEngine.UI;

#if UNITY_IOS
public static class OCBridge
{
    [DllImport("__Internal")]
    public static extern void NativeCopyClipboard_Plug(string str);
    [DllImport("__Internal")]
    public static extern void NativeVibrate_Plug();
    [DllImport("__Internal")]
    public static extern int NativeInstallApk_Plug();
}
#endif

public class BridgeManager : MonoBehaviour
{
    #region 单例

    private static BridgeManager ins;

    public static BridgeManager Ins
    {
        get
        {
            if (ins == null)
            {
                ins = GameManager.ins.gameObject.AddComponent<BridgeManager>();
            }
            return ins;
        }
    }

    #endregion
    
    public static void CopyToClipboard(string content)
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            GUIUtility.systemCopyBuffer = content;
            LocalController.ShowMessage("已导出到剪贴板",2f);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("CopyClip", content);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
#if UNITY_IOS
            OCBridge.NativeCopyClipboard_Plug(content);
#endif
        }
    }
    
    
}
