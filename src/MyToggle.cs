/*
 * Makes a UI element act as a toggle that shows or hides a target object according to isOn and
 * tints a background Image on pointer events. Toggles whose index is not "0" register with
 * MyToggleManager under that index string. Clicking one of them turns off every toggle in the same
 * group and turns itself on, while an index of "0" makes the toggle flip on its own. After a click
 * that is allowed, onChoose fires if the toggle ended on, then onClick fires.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class MyToggle : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    public Image imgColor;//backgroundImg，不赋值可以为空
    public bool interactable = true;//可交互

    public Color normalColor = new Color(1, 1, 1, 1);
    public Color highColor = new Color(245.0f / 255.0f, 245.0f / 255.0f, 245.0f / 255.0f, 1);
    public Color pressColor = new Color(200.0f / 255.0f, 200.0f / 255.0f, 200.0f / 255.0f, 1);
    public Color disabledColor = new Color(200.0f / 255.0f, 200.0f / 255.0f, 200.0f / 255.0f, 0.5f);
    /// <summary>
    /// Group key, which must not change after Awake, because registration, Choose and Remove all
    /// look the toggle up by its current value.
    /// </summary>
    public string index = "0";
    public bool isOn;//是否可选中"0"为不参与选中的
    public GameObject target;

    public UnityEvent onClick = new UnityEvent();
    public UnityEvent onChoose = new UnityEvent();

    /// <summary>
    /// True while the pointer is over the toggle, so a release restores the highlight colour
    /// instead of the normal one.
    /// </summary>
    private bool enter;

    private void Awake()
    {
        if (string.IsNullOrEmpty(index))
            index = "0";
        if (index != "0")
            MyToggleManager.AddToggle(this);
        if (target == null)
        {
            //自动找物体隐藏显示
            if (transform.childCount > 0)
            {
                target = transform.GetChild(0).gameObject;
            }
        }
        if (imgColor == null)
        {
            imgColor = GetComponent<Image>();
            // A fully transparent Image is treated as absent, which turns off all colour changes.
            if (imgColor != null && imgColor.color.a == 0)
                imgColor = null;
        }
    }
    private void OnEnable()
    {
        // Brings the target's active state in line with isOn each time the toggle is enabled.
        UpdateTarget();
    }

    public void OnClick()
    {
        // Fires a click from code; null event data is fine because OnPointerClick never reads it.
        OnPointerClick(null);
    }

    public void NeedClick(bool need = true)
    {
        if (need)
        {
            OnClick();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!interactable)
            return;
        // A grouped toggle always ends on after a click, so clicking one that is already on runs
        // Choose again and raises onChoose again.
        if (index != "0")
        {
            isOn = true;
            if (isOn)
                MyToggleManager.Choose(this);
        }
        else
        {
            isOn = !isOn;
            UpdateTarget();
        }
        if (isOn)
            onChoose.Invoke();
        onClick.Invoke();
    }

    public void JustHide(bool hide = true)
    {
        // Sets isOn and the target directly without MyToggleManager, so other toggles in the group
        // keep their state and no event fires.
        isOn = !hide;
        UpdateTarget();
    }

    public void JustShow(bool show = true)
    {
        isOn = show;
        UpdateTarget();
    }
    public void UpdateTarget()
    {
        if (target != null)
        {
            target.SetActive(isOn);
        }
    }
    private void OnDestroy()
    {
        MyToggleManager.Remove(this);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (imgColor == null)
            return;
        // Every pointer handler holds a non-interactable toggle at normalColor.
        if (!interactable)
        {
            imgColor.color = normalColor;
            return;
        }
        enter = true;
        imgColor.color = highColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (imgColor == null)
            return;
        if (!interactable)
        {
            imgColor.color = normalColor;
            return;
        }

        enter = false;
        imgColor.color = normalColor;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (imgColor == null)
            return;
        if (!interactable)
        {
            imgColor.color = normalColor;
            return;
        }

        imgColor.color = pressColor;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (imgColor == null)
            return;
        if (!interactable)
        {
            imgColor.color = normalColor;
            return;
        }

        if (enter)
        {
            imgColor.color = highColor;
            return;
        }
        imgColor.color = normalColor;
    }
}

public class MyToggleManager
{
    /// <summary>
    /// Static, so groups outlive scenes; toggles leave their group only when destroyed.
    /// </summary>
    private static Dictionary<string, List<MyToggle>> dic = new Dictionary<string, List<MyToggle>>();
    public static void AddToggle(MyToggle toggle)
    {
        if (!dic.ContainsKey(toggle.index))
        {
            dic[toggle.index] = new List<MyToggle>();
        }
        dic[toggle.index].Add(toggle);
    }

    public static void Choose(MyToggle toggle)
    {
        // Works only for a toggle registered in Awake; otherwise it logs an error and changes
        // nothing.
        if (!dic.ContainsKey(toggle.index))
        {
            Debug.LogError("查询出错，不存在该toggle");
            return;
        }
        var list = dic[toggle.index];
        // Turns every member off, the chosen one included, then turns the chosen one back on, so
        // only it ends with isOn true.
        foreach (var item in list)
        {
            item.isOn = false;
            item.UpdateTarget();
        }
        toggle.isOn = true;
        toggle.UpdateTarget();
    }

    public static void Remove(MyToggle toggle)
    {
        if (!dic.ContainsKey(toggle.index))
        {
            return;
        }
        var list = dic[toggle.index];
        // Empty groups stay in the dictionary, and AddToggle reuses them.
        list.Remove(toggle);

    }
}
