using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Pointer events of a GameObject as C# events, added on demand with Get. Nothing is raised
/// while the component is disabled.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler
{
    public event Action<GameObject, PointerEventData> OnClick;
    public event Action<GameObject, PointerEventData> OnDown;

    /// <summary>
    /// The listener on go, added if it has none.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (enabled && OnClick != null)
        {
            OnClick(gameObject, eventData);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (enabled && OnDown != null)
        {
            OnDown(gameObject, eventData);
        }
    }
}
