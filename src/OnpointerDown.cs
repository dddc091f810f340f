using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Sits on each on-screen driving control and raises buttonDown and buttonUp with the control's
/// name as the sender.
/// </summary>
public class OnpointerDown : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public static event EventHandler buttonDown, buttonUp;

    public void OnPointerDown(PointerEventData eventData)
    {
        buttonDown?.Invoke(gameObject.name, EventArgs.Empty);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        buttonUp?.Invoke(gameObject.name, EventArgs.Empty);
    }
}
