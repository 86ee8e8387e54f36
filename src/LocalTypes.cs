using UnityEngine;
using UnityEngine.EventSystems;

// GameManager's Inspector choices; no code reads their values yet.
public enum Mark
{
}

public enum ABType
{
}

public enum PhoneType
{
}

public enum Direction
{
    leftToRingh,
    rightToLeft,
    Center,
}

public enum LineType
{
    horizontal,
    vertical,
}

public delegate void CallBackPointerEventData(PointerEventData eventData);

public delegate void BackTexture2D(Texture2D texture);
