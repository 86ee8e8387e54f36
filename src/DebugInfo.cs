/*
 * Draws a frame-rate counter at the bottom centre of the screen. When fed through AddMsInfo, it
 * also draws a colour-coded millisecond figure at the top right. Update keeps the last 60 frame
 * times in a ring buffer, and OnGUI reads the values on each GUI pass. ins is set in Start for
 * callers of AddMsInfo.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugInfo : MonoBehaviour
{

    private List<float> mss = new List<float>();
    int index;
    float[] times;
    float fps;

    public static DebugInfo ins;
    float nowMs;
    float now;
    int i;
    void Start()
    {
        times = new float[60];
        index = 0;
        now = Time.time;
        i = 0;
        ins = this;
    }

    /// <summary>
    /// Averages the new sample with up to three earlier ones, then scales by 1000 and truncates.
    /// For example, 0.05, 0.06, 0.07 and 0.08 give 65. Three samples are kept for the next call.
    /// </summary>
    public void AddMsInfo(float ms)
    {
        mss.Add(ms);
        nowMs = 0;
        foreach (var item in mss)
        {
            nowMs += item;
        }
        nowMs /= mss.Count;
        if (mss.Count > 3)
            mss.RemoveAt(0);
        nowMs = (int)(nowMs * 1000);
    }

    void Update()
    {
        float sum = 0;
        int length = times.Length;
        // Index modulo 60 picks the slot to overwrite, and fps is 60 divided by the summed times.
        // Slots not yet filled count as zero, so during the first 60 frames the value comes out
        // higher than the real rate.
        times[index % length] = Time.deltaTime;
        index++;
        for (int i = 0; i < length; i++)
        {
            sum += times[i];
        }
        if (sum > 0)
        {
            fps = length / sum;
        }
    }

    void OnGUI()
    {
        GUIStyle gUIStyle = new GUIStyle();
        gUIStyle.fontSize = 28;
        gUIStyle.alignment = TextAnchor.MiddleCenter;
        Rect rect = new Rect(Screen.width / 2 - 60, Screen.height - 30, 120, 30);
        gUIStyle.normal.textColor = Color.white;
        // Rounded to one decimal, e.g. 59.87 becomes 59.9.
        GUI.Label(rect,  Mathf.Round(fps * 10f) / 10+"", gUIStyle);

        if (nowMs != 0)
        {
            GUIStyle gUIStyle1 = new GUIStyle();
            gUIStyle1.fontSize = 28;
            gUIStyle1.alignment = TextAnchor.MiddleCenter;
            Rect rectM = new Rect(Screen.width - 100, 0, 100, 30);
            // Under 100 the text is green, under 200 yellow, otherwise red.
            if (nowMs < 100)
            {
                gUIStyle1.normal.textColor = Color.green;
            }
            else if (nowMs < 200)
            {
                gUIStyle1.normal.textColor = Color.yellow;
            }
            else
            {
                gUIStyle1.normal.textColor = Color.red;
            }
            GUI.Label(rectM, nowMs + "ms", gUIStyle1);
        }
    }
}
