/*
 * Opens the phone's photo album or camera through native code and loads the chosen picture as a
 * Texture2D. On iOS it calls the extern functions; on Android it calls a method on the current
 * activity, passing gamobjectName and the receiver name xiangceRsp. Results come back through
 * Message on iOS and xiangceRsp on Android, and both start LoadImage. LoadImage reads the file
 * with WWW and hands the texture to whichever pending target is set: showImage, callBack or
 * backT2.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PhoneCameraManager : MonoBehaviour
{
    public static PhoneCameraManager instance;
    [HideInInspector]
    public RawImage showImage;
    private static PhoneCameraManager ins;
    public string gamobjectName = "Canvas";
    /// <summary>
    /// Pending one-shot targets: each one is used by the next successful load and then cleared.
    /// </summary>
    private Action callBack;
    private BackTexture2D backT2;

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void IOS_OpenCamera();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void IOS_OpenAlbum();


    public static PhoneCameraManager Ins()
    {
        if (ins == null)
        {
            // Lazily attaches a single instance to the object holding GameManager; with no
            // GameManager in the scene, reading .gameObject on null throws.
            ins = GameObject.FindObjectOfType<GameManager>().gameObject.AddComponent<PhoneCameraManager>();
        }
        return ins;
    }

    /// <summary>
    /// 打开相册
    /// </summary>
    public void openalbum(Action callBack, RawImage image)
    {
        this.showImage = image;
        this.callBack = callBack;
        Debug.Log("点击获取手机相册");
        // On other platforms nothing opens, but the image and callback stay stored for a later
        // result.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOS_OpenAlbum();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // Gives the activity gamobjectName and the name xiangceRsp, the method this class
            // defines for Android results.
            jc.GetStatic<AndroidJavaObject>("currentActivity").Call("OpenAlbum", gamobjectName, "xiangceRsp");
        }
    }

    /// <summary>
    /// 打开相册
    /// </summary>
    public void Openalbum(BackTexture2D backT2)
    {
        this.backT2 = backT2;
        Debug.Log("点击获取手机相册");
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOS_OpenAlbum();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jc.GetStatic<AndroidJavaObject>("currentActivity").Call("OpenAlbum", gamobjectName, "xiangceRsp");
        }
    }

    /// <summary>
    /// 打开相机
    /// </summary>
    public void OpenCamera(BackTexture2D backT2)
    {
        this.backT2 = backT2;
        Debug.Log("点击拍照");
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOS_OpenCamera();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jc.GetStatic<AndroidJavaObject>("currentActivity").Call("Takephoto", gamobjectName, "xiangceRsp");
        }
    }

    public void Message(string filenName)
    {
        Debug.Log("IOS获取到的图片名字 = " + filenName);
        // iOS results load when a RawImage or a BackTexture2D is waiting for them.
        if (showImage || backT2 != null)
        {
            StartCoroutine(LoadImage(filenName));
        }
    }

    public void xiangceRsp(string imagePath)
    {
        Debug.Log("Android 获取到的图片名字 = " + imagePath);
        // A null path is ignored; any other string, even an empty one, starts a load.
        if (imagePath == null) return;
        StartCoroutine(LoadImage(imagePath));
    }

    // 加载照片
    System.Collections.IEnumerator LoadImage(string imagePath)
    {
        string path = "";
        // Android passes a full path, while iOS passes a file name that is joined to
        // persistentDataPath.
        if (Application.platform == RuntimePlatform.Android)
        {
            path = "file://" + imagePath;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            path = "file://" + Application.persistentDataPath + "/" + imagePath;
        }
        else {
            Debug.LogError("未知平台");
        }
        WWW www = new WWW(path);
        yield return www;
        if (www.error == null)
        {
            Debug.Log("获取到图片的大小   " + www.bytes.Length);
            Texture2D texture2D = www.texture;
            // Each pending target gets the texture in turn, RawImage first, then callBack, then
            // backT2, and each is cleared so it receives only one image.
            if (showImage != null)
            {
                showImage.texture = texture2D;
                showImage = null;
            }
            // Encodes the texture to JPG only to log the encoded size.
            Debug.Log("转换jpg后大小：" + texture2D.EncodeToJPG().Length);
            if (callBack != null)
            {
                callBack();
                callBack = null;
            }
            if (backT2 != null)
            {
                backT2(texture2D);
                backT2 = null;
            }
        }
        else
        {
            // On failure the pending targets stay stored and receive the next successful load.
            Debug.LogError("LoadImage>>>www.error:" + www.error);
        }
    }
}
