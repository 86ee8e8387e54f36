using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The launcher's own views under GameManager/DontDestroyOnLoad: a timed message, a popup with a
/// sure and an optional cancel button, and the loading view (UI) with its slider and texts.
/// </summary>
public static class LocalController
{
    static Transform Find(string path)
    {
        return LocalTool.FindFormatLocal(GameManager.ins.transform, "DontDestroyOnLoad/" + path);
    }

    public static LocalLoadingView UI
    {
        get { return Find("LocalLoading").GetComponent<LocalLoadingView>(); }
    }

    public static void ShowView()
    {
        UI.gameObject.SetActive(true);
    }

    /// <summary>Shows text for that many seconds; empty text or no time hides the message.</summary>
    public static void ShowMessage(string text, float seconds)
    {
        var view = Find("LocalMessage").GetComponent<LocalMessageView>();
        if (string.IsNullOrEmpty(text) || seconds <= 0)
        {
            view.gameObject.SetActive(false);
            return;
        }
        view.text.text = text;
        view.hideTime = Time.time + seconds;
        view.gameObject.SetActive(true);
    }

    /// <summary>Shows text with a sure button and, when cancel is given, a cancel button; each hides the popup, then calls its action.</summary>
    public static void ShowPopUp(string text, Action sure, Action cancel = null)
    {
        var view = Find("LocalPopUp").GetComponent<LocalPopUpView>();
        view.text.text = text;
        view.sure.onClick.RemoveAllListeners();
        view.sure.onClick.AddListener(() =>
        {
            view.gameObject.SetActive(false);
            if (sure != null) sure();
        });
        view.cancel.onClick.RemoveAllListeners();
        view.cancel.onClick.AddListener(() =>
        {
            view.gameObject.SetActive(false);
            cancel();
        });
        view.cancel.gameObject.SetActive(cancel != null);
        view.gameObject.SetActive(true);
    }
}

public class LocalLoadingView : MonoBehaviour
{
    public Slider slider;
    public Text progressparticulars_t;
    public Text jinduText;
    public Text notice_t;
}

public class LocalMessageView : MonoBehaviour
{
    public Text text;
    public float hideTime;

    void Update()
    {
        if (Time.time >= hideTime)
            gameObject.SetActive(false);
    }
}

public class LocalPopUpView : MonoBehaviour
{
    public Text text;
    public Button sure;
    public Button cancel;
}

public static class LocalMyText
{
    /// <summary>Rich text that shows in blue.</summary>
    public static string SetBlue(string text)
    {
        return "<color=blue>" + text + "</color>";
    }
}

/// <summary>Added by GameManager on start; nothing calls a member of it yet.</summary>
public class HttpBase : MonoBehaviour
{
}

/// <summary>Constructed by GameManager on start; nothing calls a member of it yet.</summary>
public class AddLink
{
}
