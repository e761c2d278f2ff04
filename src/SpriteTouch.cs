using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// A tap on a world sprite (with a Collider2D). Raises onClick only while enabled.
/// </summary>
public class SpriteTouch : MonoBehaviour, IPointerClickHandler
{
    public UnityEvent onClick = new UnityEvent();

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!enabled)
        {
            return;
        }
        onClick.Invoke();
    }
}
