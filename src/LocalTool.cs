/*
 * Finds transforms by a slash-separated path and measures the on-screen keyboard on Android in two
 * ways, through the Unity activity's views.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public static class LocalTool
{
    /// <summary>
    /// Walks one child name per segment and returns null at the first missing one. For example,
    /// "popUP/Slider" finds popUP, then its Slider child.
    /// </summary>
    public static Transform FindFormatLocal(this Transform transform, string path)
    {
        var strs = path.Split('/');
        Transform now = transform;
        foreach (var item in strs)
        {
            now = now.Find(item);
            if (now == null) break;
        }
        return now;
    }

    /// <summary>
    /// Subtracts the visible-frame height from Screen.height, so anything covering the window, the
    /// keyboard included, counts. Returns 0 off Android.
    /// </summary>
    public static int AndroidGetKeyboardHeight()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return 0;
        }

        using (var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            var View = unityClass.GetStatic<AndroidJavaObject>("currentActivity").Get<AndroidJavaObject>("mUnityPlayer").Call<AndroidJavaObject>("getView");
            using (var Rct = new AndroidJavaObject("android.graphics.Rect"))
            {
                View.Call("getWindowVisibleDisplayFrame", Rct);

                return Screen.height - Rct.Call<int>("height");
            }
        }

    }

    /// <summary>
    /// Adds the decor view height back when it is available. With systemHeight 2340, a visible
    /// height of 1400 and no decor view, the result is 940. A missing view or b object gives 0.
    /// </summary>
    public static int GetKeyboardHeight()
    {
        int heigt = 0;
        using (var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            var unityPlayer = unityClass.GetStatic<AndroidJavaObject>("currentActivity").Get<AndroidJavaObject>("mUnityPlayer");
            var view = unityPlayer.Call<AndroidJavaObject>("getView");
            var activityObj = unityPlayer.Get<AndroidJavaObject>("b");
            if (view == null || activityObj == null)
            {
                heigt = 0;
            }
            else
            {
                int orignalheight = 0;
                var window = activityObj.Call<AndroidJavaObject>("getWindow");
                var dview = window.Call<AndroidJavaObject>("getDecorView");
                if (dview != null)
                {
                    orignalheight = dview.Call<int>("getHeight");
                }

                using (var Rct = new AndroidJavaObject("android.graphics.Rect"))
                {
                    view.Call("getWindowVisibleDisplayFrame", Rct);
                    heigt = Display.main.systemHeight - Rct.Call<int>("height") + orignalheight;
                }
            }
        }
        return heigt;
    }
}
