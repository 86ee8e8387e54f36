/*
 * Arranges the children of a UI RectTransform in a horizontal or vertical line, optionally wrapped
 * into several lines, by writing each child's localPosition. RePostion drives everything: it sets
 * RemoveHide, rebuilds objs from the children through ReObjs, optionally resizes the container
 * with RSize, then steps through objs by disX and disY. The start point comes from startType,
 * startWith and the container's pivot. RSize reads objs for itemSize, so it must run after ReObjs.
 * The component lays out once when enabled and then disables itself; while it stays enabled
 * outside Play mode, OnDrawGizmos repeats the layout each time gizmos are drawn.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyGrideUpdate : MonoBehaviour
{
    /// <summary>
    /// Chooses where the first item starts and which way the next ones step; Center centres the
    /// line on the container's local origin.
    /// </summary>
    public Direction startType = Direction.leftToRingh;
    public LineType type = LineType.horizontal;
    public bool RemoveHide = true;
    /// <summary>
    /// Items per line when MoreLine is set; RePostion and RSize both divide by it.
    /// </summary>
    public int onceLineCount = 2;
    /// <summary>
    /// When true, every onceLineCount items start a new row in horizontal mode or a new column in
    /// vertical mode.
    /// </summary>
    public bool MoreLine = false;
    /// <summary>
    /// Step between items of a vertical line and between rows of a horizontal grid; the default -50
    /// moves each step downward in local space.
    /// </summary>
    public float disY = -50;
    /// <summary>
    /// Step between items of a horizontal line and between columns of a vertical grid.
    /// </summary>
    public float disX = 50;
    /// <summary>
    /// Padding inside the container: the startWith offsets add it once, and RSize adds it on both
    /// sides.
    /// </summary>
    public Vector2 spacing = new Vector2(0, 0);

    public bool startWith = false;//是否按照第一个位置为起始
    /// <summary>
    /// When true, RePostion calls RSize to fit the container to its children before placing them.
    /// </summary>
    public bool rsize = false; 
    /// <summary>
    /// In RePostion only the vertical layout reads it, stepping by item heights; in RSize both
    /// directions sum item sizes from objs.
    /// </summary>
    public bool itemSize = false;//item之间间距不相等的情况

    /// <summary>
    /// Children to place, in hierarchy order; rebuilt on every RePostion call.
    /// </summary>
    List<Transform> objs = new List<Transform>();
    /// <summary>
    /// Runs one layout on enable and then turns the component off, so later layouts need an
    /// explicit RePostion call and OnDrawGizmos no longer repeats them.
    /// </summary>
    private void OnEnable()
    {
        RePostion(RemoveHide);
        if (enabled)
            enabled = false;
    }
    void ReObjs()
    {
        // Builds a fresh list on each call; with RemoveHide, a child's own activeSelf decides
        // whether it is kept, not whether it is active in the hierarchy.
        objs = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            if (RemoveHide)
            {
                if (transform.GetChild(i).gameObject.activeSelf)
                {
                    objs.Add(transform.GetChild(i));
                }
            }
            else
            {
                objs.Add(transform.GetChild(i));
            }
        }
    }
    /// <summary>
    /// The argument overwrites RemoveHide on every call, so a plain call skips hidden children;
    /// OnEnable and OnDrawGizmos pass the Inspector's RemoveHide.
    /// </summary>
    public void RePostion(bool removeHide = true)
    {
        RemoveHide = removeHide;
        ReObjs();
        // Resizing first matters when startWith is set, because the offsets below read the
        // container's sizeDelta.
        if (rsize)
            RSize();
        // zhengaddder is the running x in horizontal mode and fuaddder the running y in vertical
        // mode; x and y hold the start of the current line.
        float zhengaddder = 0;
        float fuaddder = 0;
        float x = 0;
        float y = 0;

        int j = 0;

        if (type == LineType.horizontal)
        {

            switch (startType)
            {
                case Direction.leftToRingh:
                    // Pushes the first item inside the container's left edge: a 400-wide container
                    // with centred pivot, a 100-wide first item and spacing.x 10 give x = 50 - 200
                    // + 10 = -140. Pivots other than exactly 0.5 skip the edge and spacing terms.
                    if (startWith)
                    {
                        if (objs.Count > 0)
                        {
                            x += objs[0].GetComponent<RectTransform>().sizeDelta.x / 2f;
                            if (GetComponent<RectTransform>().pivot.x == 0.5f)
                            {
                                x += -GetComponent<RectTransform>().sizeDelta.x / 2f;
                                x += spacing.x;
                            }
                            // A top pivot puts the first item's top edge on the container's top.
                            if (GetComponent<RectTransform>().pivot.y == 1f)
                            {
                                y += -objs[0].GetComponent<RectTransform>().sizeDelta.y / 2f;
                            }
                        }
                    }
                    break;
                case Direction.rightToLeft:
                    // Mirrors the left case: the same sizes give x = -50 + 200 - 10 = 140, and the
                    // items then step leftward.
                    if (startWith)
                    {
                        if (objs.Count > 0)
                        {
                            x -= objs[0].GetComponent<RectTransform>().sizeDelta.x / 2f;
                            if (GetComponent<RectTransform>().pivot.x == 0.5f)
                            {
                                x -= -GetComponent<RectTransform>().sizeDelta.x / 2f;
                                x -= spacing.x;
                            }
                            if (GetComponent<RectTransform>().pivot.y == 1f)
                            {
                                y += -objs[0].GetComponent<RectTransform>().sizeDelta.y / 2f;
                            }
                        }
                    }
                    break;
                case Direction.Center:
                    // Centres a line on x = 0: 5 items with disX 50 run from -100 to 100. With
                    // MoreLine the length of a full line is used, so a short last line starts at
                    // the same x as the full ones.
                    if (MoreLine)
                        x = -(onceLineCount - 1) / 2f * disX;
                    else
                        x = -(objs.Count - 1) / 2f * disX;
                    if (startWith)
                    {
                        if (objs.Count > 0)
                        {
                            if (GetComponent<RectTransform>().pivot.y == 1f)
                            {
                                y += -objs[0].GetComponent<RectTransform>().sizeDelta.y / 2f;
                            }
                            else if (GetComponent<RectTransform>().pivot.y == 0.5f)
                            {
                                // With a centred pivot, the first item's top edge lands on the
                                // container's top edge.
                                y = transform.GetComponent<RectTransform>().sizeDelta.y / 2f - objs[0].GetComponent<RectTransform>().sizeDelta.y / 2f;
                            }
                            else if (GetComponent<RectTransform>().pivot.y == 0)
                            {
                                // For a bottom pivot, the subtraction below removes one spacing.y,
                                // which leaves the item's centre h/2 + spacing.y above the
                                // container's bottom.
                                y = objs[0].GetComponent<RectTransform>().sizeDelta.y / 2 + spacing.y * 2;
                            }
                        }
                    }
                    break;
            }
            zhengaddder = x;
            // Applies to every start type and shifts the whole line by -spacing.y.
            y -= spacing.y;
            foreach (Transform item in objs)
            {
                if (MoreLine)
                {
                    // Wrap check: with onceLineCount 3, items 3 and 6 start new rows, each moved
                    // by disY and restarted at the line's start x.
                    if (j > 0 && j % onceLineCount == 0)
                    {
                        zhengaddder = x;
                        y += disY;
                    }
                }
                // Only localPosition is written, with z set to 0; child sizes and anchors are left
                // as they are.
                item.transform.localPosition = new Vector3(zhengaddder, y);
                j++;

                switch (startType)
                {
                    case Direction.Center:
                        zhengaddder += disX;
                        break;
                    case Direction.leftToRingh:
                        zhengaddder += disX;
                        break;
                    case Direction.rightToLeft:
                        zhengaddder -= disX;
                        break;
                }
            }
        }
        else if (type == LineType.vertical)
        {
            // A centred vertical line starts at -(n - 1)/2 * disY, so 5 items with disY -50 sit at
            // 100, 50, 0, -50 and -100.
            switch (startType)
            {
                case Direction.Center:
                    if (MoreLine)
                        y = -(onceLineCount - 1) / 2f * disY;
                    else
                        y = -(objs.Count - 1) / 2f * disY;
                    break;
            }
            // This second switch has no Center case, so startWith has no effect on a centred
            // vertical line.
            switch (startType)
            {
                case Direction.leftToRingh:
                    // Places the first item under the container's top-left corner: a 200 x 400
                    // container with centred pivot, an 80 x 60 item and spacing.y 10 give y = -30
                    // - 10 + 200 = 160 and x = 40 - 100 = -60.
                    if (startWith)
                    {
                        if (objs.Count > 0)
                        {
                            y -= objs[0].GetComponent<RectTransform>().sizeDelta.y / 2f;
                            y -= spacing.y;
                            x += objs[0].GetComponent<RectTransform>().sizeDelta.x / 2f;
                            if (GetComponent<RectTransform>().pivot.y == 0.5f)
                            {
                                y += GetComponent<RectTransform>().sizeDelta.y / 2f;
                            }
                            if (GetComponent<RectTransform>().pivot.x == 0.5f)
                            {
                                x = x - GetComponent<RectTransform>().sizeDelta.x / 2f;
                            }
                        }
                    }
                    break;
                case Direction.rightToLeft:
                    // Starts from the bottom instead: with a centred pivot the first item's bottom
                    // edge sits on the container's bottom, and the loop then steps upward by
                    // -disY.
                    if (startWith)
                    {
                        if (objs.Count > 0)
                        {
                            y += objs[0].GetComponent<RectTransform>().sizeDelta.y / 2f;
                            if (GetComponent<RectTransform>().pivot.y == 0.5f)
                            {
                                y += -GetComponent<RectTransform>().sizeDelta.y / 2f;
                            }
                        }
                    }
                    break;
            }
            fuaddder = y;
            foreach (Transform item in objs)
            {
                if (MoreLine)
                {
                    // A wrap starts a new column disX to the side and resets y to the line's
                    // start.
                    if (j > 0 && j % onceLineCount == 0)
                    {
                        x += disX;
                        fuaddder = y;
                    }
                }
                item.transform.localPosition = new Vector3(x, fuaddder);
                // With itemSize the step is built from half the current height plus half the next
                // one, instead of a fixed disY.
                if (itemSize)
                {
                    fuaddder -= objs[j].GetComponent<RectTransform>().sizeDelta.y / 2f;
                }
                j++;
                switch (startType)
                {
                    case Direction.Center:
                        if (itemSize && j < objs.Count)
                        {
                            fuaddder -= objs[j].GetComponent<RectTransform>().sizeDelta.y / 2f;
                        }
                        else
                            fuaddder += disY;
                        break;
                    case Direction.leftToRingh:
                        // Here disY is subtracted as an extra gap: heights 60 and 40 with disY 10
                        // put the second centre 30 + 20 + 10 = 60 below the first, while the
                        // Center case adds no gap and gives 50.
                        if (itemSize && j < objs.Count)
                        {
                            fuaddder -= objs[j].GetComponent<RectTransform>().sizeDelta.y / 2f + disY;
                        }
                        else
                            fuaddder += disY;
                        break;
                    case Direction.rightToLeft:
                        // Subtracting a negative disY moves each item upward, which matches the
                        // bottom start.
                        fuaddder -= disY;
                        break;
                }
            }
        }
    }
    private void OnDrawGizmos()
    {
        // Repeats the layout in the Scene view only while the component is enabled outside Play
        // mode, so edits show up right away.
        if (!enabled||Application.isPlaying)
        {
            return;
        }
        RePostion(RemoveHide);
    }

    void RSize()
    {
        // Single-line sizing: the container spans all items along the line and one item across it.
        if (!MoreLine)
        {
            var rect = GetComponent<RectTransform>();
            int count = 0;
            if (!RemoveHide)
            {
                count = transform.childCount;
            }
            else
            {
                for (int i = 0; i < transform.childCount; i++)
                {
                    if (transform.GetChild(i).gameObject.activeSelf)
                    {
                        count++;
                    }
                }
            }
            if (count < 1)
                return;
            // Sizes come from child 0 in hierarchy order, whether it is active or not, so every
            // item is treated as that size unless itemSize is set.
            var child = transform.GetChild(0).GetComponent<RectTransform>();

            if (type == LineType.horizontal)
            {
                // Example: 4 items, disX 50, a 40 x 30 child and spacing (5, 5) give a width of
                // 150 + 40 + 10 = 200 and a height of 40.
                rect.sizeDelta = new Vector2((count - 1) * disX + child.sizeDelta.x + spacing.x * 2, child.sizeDelta.y + spacing.y * 2);
                if (itemSize)
                {
                    float length = 0f;
                    // With itemSize the width is only the sum of the item widths; neither disX nor
                    // spacing.x is added.
                    objs.ForEach(p => length += p.GetComponent<RectTransform>().sizeDelta.x);
                    rect.sizeDelta = new Vector2(length, child.sizeDelta.y + spacing.y * 2);
                }
            }
            else
            {
                // Example: 3 items, disY -50, an 80 x 60 child and spacing.y 10 give a height of
                // 100 + 60 + 20 = 180; Abs keeps the negative disY from shrinking the size.
                rect.sizeDelta = new Vector2(child.sizeDelta.x + spacing.x * 2, (count - 1) * Abs(disY) + child.sizeDelta.y + spacing.y * 2);
                if (itemSize)
                {
                    float length = 0f;
                    // Adds one disY per item and then removes the last one, giving heights plus
                    // gaps: heights 60, 40 and 50 with disY 10 and spacing.y 5 give 150 + 20 + 10
                    // = 180.
                    objs.ForEach(p => length += p.GetComponent<RectTransform>().sizeDelta.y + disY);
                    length -= disY;
                    length += spacing.y * 2;
                    rect.sizeDelta = new Vector2(child.sizeDelta.x + spacing.x * 2, length);
                }
            }

        }
        else
        {
            var rect = GetComponent<RectTransform>();
            int count = 0;
            if (!RemoveHide)
            {
                count = transform.childCount;
            }
            else
            {
                for (int i = 0; i < transform.childCount; i++)
                {
                    if (transform.GetChild(i).gameObject.activeSelf)
                    {
                        count++;
                    }
                }
            }
            if (count < 1)
                return;
            int lineCount = 0;
            // Number of lines is the ceiling of count / onceLineCount. For example, 5 items at 2
            // per line give 3 lines. onceLineCount must not be zero.
            if (count % onceLineCount == 0)
            {
                lineCount = count / onceLineCount;
            }
            else
            {
                lineCount = count / onceLineCount + 1;
            }
            var child = transform.GetChild(0).GetComponent<RectTransform>();

            if (type == LineType.horizontal)
            {
                // The width always spans a full line of onceLineCount items, even when fewer
                // children exist. Example: 7 items at 3 per line, disX 50, disY -50, a 40 x 40
                // child and no spacing give 3 lines and a 140 x 140 container.
                rect.sizeDelta = new Vector2((onceLineCount - 1) * Abs(disX) + child.sizeDelta.x + spacing.x * 2, (lineCount - 1) * Abs(disY) + child.sizeDelta.y + spacing.y * 2);
            }
            else
            {
                // Vertical grids swap the roles: lines become columns laid side by side, and
                // onceLineCount runs downward.
                rect.sizeDelta = new Vector2((lineCount - 1) * Abs(disX) + child.sizeDelta.x + spacing.x * 2, (onceLineCount - 1) * Abs(disY) + child.sizeDelta.y + spacing.y * 2);
            }

        }
    }

    /// <summary>
    /// Returns the magnitude, so RSize can add steps that are given as negative offsets.
    /// </summary>
    public int Abs(int a)
    {
        if (a < 0)
            a = -a;
        return a;
    }

    public float Abs(float a)
    {
        if (a < 0)
            a = -a;
        return a;
    }
}
