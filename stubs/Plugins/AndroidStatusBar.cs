// Stand-in for the third-party Android status-bar script: the device window is not rebuilt, so the
// state and the dimmed flag are kept and each change is printed.
using UnityEngine;

public static class AndroidStatusBar
{
    // TranslucentOverContent is the launcher's choice; Visible stands for any other Inspector choice.
    public enum States
    {
        TranslucentOverContent,
        Visible,
    }

    static States state;
    static bool isDimmed;

    public static States statusBarState
    {
        get { return state; }
        set
        {
            state = value;
            Debug.Log("[AndroidStatusBar] statusBarState = " + value);
        }
    }

    public static bool dimmed
    {
        get { return isDimmed; }
        set
        {
            isDimmed = value;
            Debug.Log("[AndroidStatusBar] dimmed = " + value);
        }
    }
}
