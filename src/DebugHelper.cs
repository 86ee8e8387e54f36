/*
 * Mirrors Unity log messages into an on-screen text panel and can export them. OnEnable subscribes
 * HandleLog to the log event when logging is on in GameManager or when running in the Windows
 * editor. HandleLog flattens each message to one line. ShowInput appends it, trims the oldest
 * entries to a character limit and relayouts the panel. OnClickOut copies the text out, and
 * OnClear empties it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class DebugHelper : MonoBehaviour
{
    public Text logInfoText;          // 控制台中显示的文本
    public InputField outInput;     //导出的区域


    private List<string> strs = new List<string>();

    void OnEnable()
    {
        // The handler is added only under this condition but removed unconditionally in OnDisable
        // and OnDestroy. Removing a handler that was never added has no effect.
        if (GameManager.ins.isShowLog||Application.platform==RuntimePlatform.WindowsEditor)
            Application.logMessageReceived += HandleLog;
        transform.SetParent(GameManager.ins.transform);
    }

    void OnDisable()
    {
        Application.logMessageReceived -= HandleLog;
    }

    void OnDestroy()
    {
        Application.logMessageReceived -= HandleLog;
    }

    public int CoreLength()
    {
        int length = 0;
        foreach (string item in strs)
        {
            length += item.Length;
        }
        return length;
    }

    public void ShowInput(System.Object str)
    {
        strs.Add(str.ToString());
        // Drops the oldest entries until the total is at most 12,000 characters. A single entry
        // longer than that is removed too, leaving the list empty.
        while (CoreLength() > 12000)
        {
            strs.RemoveAt(0);
        }
        string logStr = "";
        foreach (string l in strs)
        {
            logStr = logStr + l + "\r\n";
        }

        var inputTrans = logInfoText.GetComponent<RectTransform>();
        var parentTrans = logInfoText.transform.parent.GetComponent<RectTransform>();

        logInfoText.text = logStr;
        // The size fitter and the forced rebuild make sizeDelta reflect the new text before it is
        // used to position the text below.
        logInfoText.GetComponent<ContentSizeFitter>().SetLayoutVertical();

        LayoutRebuilder.ForceRebuildLayoutImmediate(inputTrans);   //更新scrollListContent
        logInfoText.transform.localPosition = new Vector3(0, inputTrans.sizeDelta.y - parentTrans.sizeDelta.y / 2, 0);
        // Moves this panel last among its siblings, so it draws over them.
        transform.SetAsLastSibling();
    }

    public void OnClickOut()
    {
        outInput.gameObject.SetActive(true);
        outInput.text = logInfoText.text;
        // On Windows the text goes to the system clipboard. On Android a CopyClip method on the
        // current activity receives it. Elsewhere it is only shown in the field.
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            GUIUtility.systemCopyBuffer = outInput.text;
            LocalController.ShowMessage("已导出到剪贴板", 2);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("CopyClip", outInput.text);
        }
    }

    public void OnClear()
    {
        strs.Clear();
        outInput.text = logInfoText.text = "";
    }

    private void HandleLog(string message, string stackTrace, LogType type)
    {
        string log = "";
        // Warnings and asserts keep the empty string and are dropped below. Errors and exceptions
        // carry their stack trace.
        if (type == LogType.Error)
        {
            log = type.ToString() + ":" + message + "\n stack: " + stackTrace;
        }
        else if (type == LogType.Exception)
        {
            log = type.ToString() + ":" + message + "\n stack: " + stackTrace;
        }
        else if (type == LogType.Log)   //只打印第一行Log，第二行主Unity内部的Log不需要打印
        {
            log = message.Split('\n')[0];
        }

        // All line breaks are removed, so each log, stack trace included, fills one line.
        // ShowInput adds the breaks between entries.
        log = log.Replace("\r\n", "");
        log = log.Replace("\r", "");
        log = log.Replace("\n", "");
        if (string.IsNullOrEmpty(log))
            return;
        ShowInput(log);
    }
}
