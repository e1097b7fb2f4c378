/*
 * Invokes OnPress the moment a pointer goes down on this object, without waiting for release.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class PressHandler : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// This serializable subclass lets the event appear in the inspector, so listeners can be wired
    /// there.
    /// </summary>
    [Serializable]
    public class ButtonPressEvent : UnityEvent { }

    public ButtonPressEvent OnPress = new ButtonPressEvent();

    public void OnPointerDown(PointerEventData eventData)
    {
        OnPress.Invoke();
    }
}
