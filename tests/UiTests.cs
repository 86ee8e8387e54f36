/*
 * Drives the UI components frame by frame: the debug log console and the FPS and ping overlay, the
 * MyGrideUpdate layout, MyToggle groups and colours, and the EventSprite pointer forwarding. Each
 * fixture builds an inactive GameObject, configures it and then activates it, so the component
 * wakes with the settings in place. Layout and overlay results are read back from child positions,
 * sizes and the labels collected in GUI.labels.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class DebugConsoleTests
{
    [Fact]
    public void LogConsoleShowsOneLineEntriesKeepsTheLast12000CharactersAndExports()
    {
        // Launching with isShowLog enables both DebugInfo and the log console.
        var gm = Host.Launch(g => g.isShowLog = true);
        var helper = gm.debugHelper;
        Assert.True(gm.GetComponent<DebugInfo>().enabled);
        Debug.Log("first line\nsecond line");
        Debug.LogError("boom");
        // Entries are separated by CRLF. A multi-line message keeps only its first line, and
        // errors get an "Error:" prefix and a " stack: " suffix.
        var entries = helper.logInfoText.text.Split("\r\n").Where(e => e != "").ToList();
        Assert.Contains("first line", entries);
        Assert.DoesNotContain(entries, e => e.Contains("second line") || e.Contains("\n"));
        Assert.Contains(entries, e => e.StartsWith("Error:boom stack: "));

        // Each entry is its index plus 999 x's plus CRLF: 1002 characters for 0–9 and 1003 for
        // 10–12. The text must then start at entry 2, with everything earlier, the first line and
        // error included, gone.
        for (int i = 0; i < 13; i++)
            Debug.Log(i + new string('x', 999));
        Assert.StartsWith("2xxx", helper.logInfoText.text);
        Assert.EndsWith("12" + new string('x', 999) + "\r\n", helper.logInfoText.text);

        // In the editor, export fills the input field and the system clipboard; on Android it
        // calls the activity's CopyClip.
        Application.platform = RuntimePlatform.WindowsEditor;
        helper.OnClickOut();
        Assert.Equal(helper.logInfoText.text, helper.outInput.text);
        Assert.Equal(helper.logInfoText.text, GUIUtility.systemCopyBuffer);
        Application.platform = RuntimePlatform.Android;
        helper.OnClickOut();
        Assert.StartsWith("currentActivity.CopyClip(", AndroidJavaObject.calls.Last());

        helper.OnClear();
        Assert.Equal("", helper.logInfoText.text);
        Assert.Equal("", helper.outInput.text);
    }

    [Fact]
    public void FpsOverlayAveragesFrameTimesAndColoursThePing()
    {
        PlayerLoop.Reset();
        // DebugInfo alone, without a GameManager, drives the overlay.
        var info = new GameObject("info").AddComponent<DebugInfo>();
        var deltas = new List<float>();
        for (int i = 0; i < 70; i++)
        {
            Thread.Sleep(2);
            PlayerLoop.Frame();
            deltas.Add(Time.deltaTime);
        }
        // The 2 ms sleeps give measurable deltas. The expected rate uses the last 60 of 70 frames,
        // so the overlay averages over a 60-frame window.
        float fps = 60 / deltas.Skip(10).Sum();
        Assert.InRange(float.Parse(GUI.labels.Last().text), fps - 0.1f, fps + 0.1f);

        var colours = new List<(string, Color)>();
        // The shown ping averages the samples added so far and truncates: 50; (50+250)/2 = 150;
        // (50+250+500)/3 = 266.67, shown as 266; 1300/4 = 325. It is green at 50, yellow at 150
        // and red from 266.
        foreach (var seconds in new[] { 0.05f, 0.25f, 0.5f, 0.5f })
        {
            info.AddMsInfo(seconds);
            GUI.labels.Clear();
            PlayerLoop.Frame();
            colours.Add((GUI.labels.Last().text, GUI.labels.Last().style.normal.textColor));
        }
        Assert.Equal(new List<(string, Color)> { ("50ms", Color.green), ("150ms", Color.yellow), ("266ms", Color.red), ("325ms", Color.red) }, colours);
    }
}

public class GridTests
{
    /// <summary>
    /// The container defaults to 300 x 100, and items are 100 wide and 40, 60, 80... high. The
    /// object stays inactive until setup is done, so the layout runs on activation with the final
    /// settings.
    /// </summary>
    static MyGrideUpdate Grid(int count, System.Action<MyGrideUpdate> setup, Vector2? size = null)
    {
        PlayerLoop.Reset();
        var go = new GameObject("grid");
        go.SetActive(false);
        ((RectTransform)go.transform).sizeDelta = size ?? new Vector2(300, 100);
        for (int i = 0; i < count; i++)
            ((RectTransform)Scene.Child(go, "item" + i).transform).sizeDelta = new Vector2(100, 40 + 20 * i);
        var grid = go.AddComponent<MyGrideUpdate>();
        setup(grid);
        go.SetActive(true);
        return grid;
    }

    static List<(float, float)> Positions(MyGrideUpdate grid)
    {
        var list = new List<(float, float)>();
        for (int i = 0; i < grid.transform.childCount; i++)
            list.Add((grid.transform.GetChild(i).localPosition.x, grid.transform.GetChild(i).localPosition.y));
        return list;
    }

    [Fact]
    public void HorizontalRowsWrapCentreAndHonourRemoveHide()
    {
        var grid = Grid(3, g => { g.MoreLine = true; g.onceLineCount = 2; });
        // Two per line places the third item on a new row 50 down, and the grid disables itself
        // once the layout is done.
        Assert.Equal(new List<(float, float)> { (0, 0), (50, 0), (0, -50) }, Positions(grid));
        Assert.False(grid.enabled);

        // With RemoveHide off, the hidden item keeps its slot, and three slots spaced 50 apart are
        // centred on 0.
        grid = Grid(3, g => { g.startType = Direction.Center; g.RemoveHide = false; g.transform.GetChild(1).gameObject.SetActive(false); });
        Assert.Equal(new List<(float, float)> { (-50, 0), (0, 0), (50, 0) }, Positions(grid));

        // Here the hidden second child is left at the origin and skipped, so the third item takes
        // the next slot, at -50.
        grid = Grid(3, g => { g.startType = Direction.rightToLeft; g.transform.GetChild(1).gameObject.SetActive(false); });
        Assert.Equal(new List<(float, float)> { (0, 0), (0, 0), (-50, 0) }, Positions(grid));
    }

    [Fact]
    public void StartWithPutsTheFirstItemSpacingInsideEitherEdge()
    {
        // The first centre is half the width (150) less half the item (50) less the spacing (10),
        // so -90; the next steps 50 to -40. rightToLeft mirrors both.
        var grid = Grid(2, g => { g.startWith = true; g.spacing = new Vector2(10, 0); });
        Assert.Equal(new List<(float, float)> { (-90, 0), (-40, 0) }, Positions(grid));

        grid = Grid(2, g => { g.startWith = true; g.spacing = new Vector2(10, 0); g.startType = Direction.rightToLeft; });
        Assert.Equal(new List<(float, float)> { (90, 0), (40, 0) }, Positions(grid));
    }

    [Fact]
    public void VerticalColumnsStepByDisYOrByItemSizes()
    {
        var grid = Grid(3, g => { g.type = LineType.vertical; });
        Assert.Equal(new List<(float, float)> { (0, 0), (0, -50), (0, -100) }, Positions(grid));

        grid = Grid(3, g => { g.type = LineType.vertical; g.itemSize = true; g.disY = 0; g.startType = Direction.Center; });
        // With itemSize, the step is the sum of neighbouring half-heights: 20 + 30 = 50, then 30 +
        // 40 = 70, which reaches -120.
        Assert.Equal(new List<(float, float)> { (0, 0), (0, -50), (0, -120) }, Positions(grid));
    }

    [Fact]
    public void RSizeFitsTheRectToTheItems()
    {
        var grid = Grid(4, g => { g.rsize = true; g.spacing = new Vector2(10, 5); });
        // rsize resizes the rect itself to fit the laid-out items, here 270 x 50 for one row with
        // spacing.
        Assert.Equal(new Vector2(270, 50), ((RectTransform)grid.transform).sizeDelta);

        grid = Grid(5, g => { g.rsize = true; g.MoreLine = true; g.onceLineCount = 2; });
        Assert.Equal(new Vector2(150, 140), ((RectTransform)grid.transform).sizeDelta);
    }
}

public class ToggleTests
{
    /// <summary>
    /// The child named mark becomes the object the test reads through target; without it, only the
    /// colours can be checked.
    /// </summary>
    static MyToggle Toggle(string index, bool withTarget = true)
    {
        var go = new GameObject("toggle");
        go.SetActive(false);
        if (withTarget)
            Scene.Child(go, "mark");
        var toggle = go.AddComponent<MyToggle>();
        toggle.index = index;
        go.AddComponent<Image>();
        go.SetActive(true);
        return toggle;
    }

    [Fact]
    public void FreeToggleFlipsAndRadioGroupKeepsOneOn()
    {
        PlayerLoop.Reset();
        // A free toggle flips on every click; onChoose fires only when it turns on, while onClick
        // fires on every click.
        var free = Toggle("0");
        Assert.False(free.target.activeSelf);
        int chosen = 0, clicked = 0;
        free.onChoose.AddListener(() => chosen++);
        free.onClick.AddListener(() => clicked++);
        free.OnPointerClick(null);
        Assert.True(free.isOn && free.target.activeSelf);
        free.OnPointerClick(null);
        Assert.False(free.isOn || free.target.activeSelf);
        Assert.Equal((1, 2), (chosen, clicked));

        // Toggles sharing an index form a group: turning b on turns a off, and clicking b again
        // leaves it on.
        var a = Toggle("tabs");
        var b = Toggle("tabs");
        a.OnClick();
        b.OnClick();
        Assert.Equal((false, true), (a.target.activeSelf, b.target.activeSelf));
        b.OnClick();
        Assert.True(b.isOn);

        b.interactable = false;
        // A non-interactable member ignores its own click, yet is still turned off when a turns
        // on.
        a.OnClick();
        b.OnClick();
        Assert.Equal((true, false), (a.isOn, b.isOn));

        // Once a is destroyed, b turning on no longer reaches it, so a still reads as on.
        Object.Destroy(a.gameObject);
        b.interactable = true;
        b.OnClick();
        Assert.Equal((true, true), (a.isOn, b.isOn));
    }

    [Fact]
    public void HoverPressAndDisabledColours()
    {
        PlayerLoop.Reset();
        var t = Toggle("0", false);
        // The colour is high on hover and press while held, back to high on release while still
        // hovered, and normal after exit; a non-interactable press leaves it normal.
        t.OnPointerEnter(null);
        Assert.Equal(t.highColor, t.imgColor.color);
        t.OnPointerDown(null);
        Assert.Equal(t.pressColor, t.imgColor.color);
        t.OnPointerUp(null);
        Assert.Equal(t.highColor, t.imgColor.color);
        t.OnPointerExit(null);
        t.OnPointerDown(null);
        t.OnPointerUp(null);
        Assert.Equal(t.normalColor, t.imgColor.color);
        t.interactable = false;
        t.OnPointerDown(null);
        Assert.Equal(t.normalColor, t.imgColor.color);
    }
}

public class PointerForwardingTests
{
    [Fact]
    public void EachHandlerForwardsToItsCallbackAndUnsetOnesAreIgnored()
    {
        PlayerLoop.Reset();
        var go = new GameObject("sprite");
        var sprite = go.AddComponent<EventSprite>();
        var click = go.AddComponent<EventSpriteOfClick>();
        var seen = new List<string>();
        var data = new PointerEventData();
        // Each recorder also asserts that the very same event object was forwarded.
        CallBackPointerEventData Record(string name) => e => { Assert.Same(data, e); seen.Add(name); };
        sprite.beginDrage = Record("begin"); sprite.drage = Record("drag"); sprite.endDrage = Record("end");
        sprite.clicke = Record("click"); sprite.downe = Record("down"); sprite.upe = Record("up");
        sprite.entere = Record("enter"); sprite.exite = Record("exit");
        click.clicke = Record("c.click"); click.downe = Record("c.down"); click.upe = Record("c.up");
        click.entere = Record("c.enter"); click.exite = Record("c.exit");
        foreach (var handler in new object[] { sprite, click })
        {
            // EventSpriteOfClick does not implement the drag interfaces, so those calls depend on
            // a type check; the recorded order follows the call order.
            if (handler is IBeginDragHandler b) b.OnBeginDrag(data);
            if (handler is IDragHandler d) d.OnDrag(data);
            if (handler is IEndDragHandler en) en.OnEndDrag(data);
            ((IPointerEnterHandler)handler).OnPointerEnter(data);
            ((IPointerDownHandler)handler).OnPointerDown(data);
            ((IPointerUpHandler)handler).OnPointerUp(data);
            ((IPointerClickHandler)handler).OnPointerClick(data);
            ((IPointerExitHandler)handler).OnPointerExit(data);
        }
        Assert.Equal(new[] { "begin", "drag", "end", "enter", "down", "up", "click", "exit", "c.enter", "c.down", "c.up", "c.click", "c.exit" }, seen);

        // An EventSprite with no callbacks set ignores events without throwing, so the count stays
        // at 13.
        var unset = go.AddComponent<EventSprite>();
        unset.OnDrag(data);
        unset.OnPointerClick(data);
        Assert.Equal(13, seen.Count);
    }
}
