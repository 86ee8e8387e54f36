/*
 * Forwards each of the eight pointer and drag events that Unity's EventSystem sends to this object
 * to a matching public callback field, so other code can attach handlers at runtime without
 * subclassing. Any field left null turns its event into a no-op.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSprite : MonoBehaviour,
    IPointerClickHandler,
    IDragHandler,
    IPointerDownHandler,
    IPointerUpHandler,
    IPointerExitHandler,
    IPointerEnterHandler,
    IBeginDragHandler,
    IEndDragHandler
{
    /// <summary>
    /// Callers assign these, one per interface method, and each is invoked with the EventSystem's
    /// PointerEventData unchanged.
    /// </summary>
    public CallBackPointerEventData drage;
    public CallBackPointerEventData downe;
    public CallBackPointerEventData entere;
    public CallBackPointerEventData exite;
    public CallBackPointerEventData upe;
    public CallBackPointerEventData beginDrage;
    public CallBackPointerEventData endDrage;
    public CallBackPointerEventData clicke;

    /// <summary>
    /// Unity calls OnBeginDrag once before the first OnDrag and OnEndDrag after the last, so
    /// handlers set here can set up and tear down drag state.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        // The null check skips events nobody subscribed to, since invoking a null callback would
        // throw.
        if (beginDrage != null)
        {
            beginDrage(eventData);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (drage != null)
        {
            drage(eventData);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (endDrage != null)
        {
            endDrage(eventData);
        }
    }

    /// <summary>
    /// Unity sends this after OnPointerUp only when press and release land on the same object.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (clicke != null)
        {
            clicke(eventData);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (downe != null)
        {
            downe(eventData);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (entere != null)
        {
            entere(eventData);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (exite != null)
        {
            exite(eventData);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (upe != null)
        {
            upe(eventData);
        }
    }
}
