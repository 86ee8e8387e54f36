/*
 * Builds the launcher's scene in code. It makes a GameManager root with a DontDestroyOnLoad child
 * holding the log panel, the update popup, the ad view, the loading view, the message and the
 * popup, each with the UI components its scripts reference. Build fills those scripts' fields from
 * components on named children, and Child creates and parents each of those objects.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: the scene objects the launcher looks up, as a Unity scene would hold them.
/// Build leaves the GameManager object inactive so its fields can be set first, as the Inspector
/// would; activating it wakes the launcher.
/// </summary>
public static class Scene
{
    public static GameManager Build()
    {
        var root = new GameObject("GameManager");
        // Deactivated before any component is added, so none of the AddComponent calls below sends
        // Awake or OnEnable; that waits until the host activates the root.
        root.SetActive(false);
        var gameManager = root.AddComponent<GameManager>();
        // Added disabled: once the root is activated it gets Awake but no OnEnable, Start or
        // Update until something enables it.
        root.AddComponent<DebugInfo>().enabled = false;
        var dontDestroy = Child(root, "DontDestroyOnLoad");

        var openLog = Child(dontDestroy, "openLog");
        // openLog and its subtree stay inactive after the root is activated, so DebugHelper is not
        // woken until openLog itself is shown.
        openLog.SetActive(false);
        var debugHelper = openLog.AddComponent<DebugHelper>();
        var logText = Child(Child(openLog, "scroll"), "logInfoText");
        debugHelper.logInfoText = logText.AddComponent<Text>();
        logText.AddComponent<ContentSizeFitter>();
        debugHelper.outInput = Child(openLog, "outInput").AddComponent<InputField>();
        debugHelper.outInput.gameObject.SetActive(false);

        var androidUpdate = Child(dontDestroy, "AndroidUpdateUI");
        androidUpdate.SetActive(false);
        androidUpdate.AddComponent<AndroidUpdateUI>();
        var popUp = Child(androidUpdate, "popUP");
        var slider = Child(popUp, "Slider");
        slider.AddComponent<Slider>();
        Child(slider, "progresstext").AddComponent<Text>();
        Child(popUp, "shoudonggengxing").AddComponent<Button>();
        Child(popUp, "speed").AddComponent<Text>();
        // The update text sits four levels under popUP, at bg/bg/scroll/updateContent, with the
        // second bg nested inside the first.
        Child(Child(Child(Child(popUp, "bg"), "bg"), "scroll"), "updateContent").AddComponent<Text>();

        Child(dontDestroy, "LocalADUI").AddComponent<LocalADUI>();

        var loading = Child(dontDestroy, "LocalLoading").AddComponent<LocalLoadingView>();
        loading.slider = Child(loading.gameObject, "Slider").AddComponent<Slider>();
        loading.slider.gameObject.SetActive(false);
        loading.progressparticulars_t = Child(loading.gameObject, "progressparticulars").AddComponent<Text>();
        loading.jinduText = Child(loading.gameObject, "jindu").AddComponent<Text>();
        loading.notice_t = Child(loading.gameObject, "notice").AddComponent<Text>();

        // The names LocalLoading, LocalMessage and LocalPopUp must stay equal to the names
        // LocalController puts after DontDestroyOnLoad/ in its lookups.
        var message = Child(dontDestroy, "LocalMessage").AddComponent<LocalMessageView>();
        message.text = Child(message.gameObject, "text").AddComponent<Text>();
        message.gameObject.SetActive(false);

        var popUpView = Child(dontDestroy, "LocalPopUp").AddComponent<LocalPopUpView>();
        popUpView.text = Child(popUpView.gameObject, "text").AddComponent<Text>();
        popUpView.sure = Child(popUpView.gameObject, "sure").AddComponent<Button>();
        popUpView.cancel = Child(popUpView.gameObject, "cancel").AddComponent<Button>();
        popUpView.gameObject.SetActive(false);
        return gameManager;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }
}
