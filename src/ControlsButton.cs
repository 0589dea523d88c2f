/*
 * Tracks whether a pointer holds or hovers the button: down and enter set active, up and exit
 * clear it. Each handler then raises its matching event with the button as sender, so listeners
 * can read fields such as forward.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class ControlsButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    public bool forward;

    public bool active { get; private set; }

    public event Action<PointerEventData, ControlsButton> PointerDown;
    public event Action<PointerEventData, ControlsButton> PointerUp;
    public event Action<PointerEventData, ControlsButton> PointerEnter;
    public event Action<PointerEventData, ControlsButton> PointerExit;

    public void OnPointerDown(PointerEventData eventData)
    {
        active = true;
        // An event stays null until something subscribes, hence the checks.
        if (PointerDown != null)
            PointerDown(eventData, this);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        active = false;
        if (PointerUp != null)
            PointerUp(eventData, this);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        active = true;
        if (PointerEnter != null)
            PointerEnter(eventData, this);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        active = false;
        if (PointerExit != null)
            PointerExit(eventData, this);
    }
}
