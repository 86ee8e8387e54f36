/*
 * Relays click, press, release, enter and exit pointer events from Unity's EventSystem to public
 * callback fields, checking each for null first. It implements no drag interfaces, so drag events
 * are not delivered to this component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSpriteOfClick : MonoBehaviour,
    IPointerClickHandler,
    IPointerDownHandler,
    IPointerUpHandler,
    IPointerExitHandler,
    IPointerEnterHandler
{
    /// <summary>
    /// The drag-related fields match those of the full relay, but no method here invokes them.
    /// </summary>
    public CallBackPointerEventData drage;
    public CallBackPointerEventData downe;
    public CallBackPointerEventData entere;
    public CallBackPointerEventData exite;
    public CallBackPointerEventData upe;
    public CallBackPointerEventData beginDrage;
    public CallBackPointerEventData endDrage;
    public CallBackPointerEventData clicke;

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

    /// <summary>
    /// Fires on release for the object that received the press, even if the pointer has moved off
    /// it.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (upe != null)
        {
            upe(eventData);
        }
    }
}
