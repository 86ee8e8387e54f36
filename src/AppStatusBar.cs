/*
 * Sets the Android status bar style from the Inspector choice during Awake, and only on Android;
 * other platforms are left untouched.
 */
using UnityEngine;

public class AppStatusBar : MonoBehaviour
{
    
    [Tooltip("状态栏样式")]
    public AndroidStatusBar.States states = AndroidStatusBar.States.TranslucentOverContent;
    [Tooltip("状态栏是否显示状态及通知")]
    public  bool statusBar;
    
    private void Awake ()
    {
        // Awake always overwrites the Inspector value of statusBar with false.
        statusBar = false;
        //根据不同平台选择状态栏样式,状态栏不透明样式会导致设计分辨率缩小
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidStatusBar.statusBarState = states;
        }
    }

    // Use this for initialization
    void Start ()
    {
        
    }
}
