using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The play field: a tap on it raises OnTapped.
/// </summary>
public class TouchField : MonoBehaviour, IPointerDownHandler
{
    public event Action OnTapped;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (OnTapped != null)
            OnTapped();
    }
}
