/*
 * Moves a world-space sprite with pointer drag events and raises OnBeginDragAction and
 * OnEndDragAction around the drag. OnBeginDrag stores the offset between the sprite and the
 * pointer, OnDrag adds it back to each new pointer position, and m_isDragging links the three
 * handlers so a drag that never began is ignored.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Drags a world sprite: it follows the pointer, keeping the offset at which it was grabbed and
/// its own depth.
/// </summary>
public class SpriteDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public event Action<SpriteDrag> OnBeginDragAction;
    public event Action<SpriteDrag> OnEndDragAction;

    private bool m_isDragging;
    private Vector3 m_grabOffset;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!enabled)
        {
            return;
        }
        m_isDragging = true;
        // Example: a sprite at (3, 1) grabbed with the pointer at (2, 0) gives an offset of (1,
        // 1); a pointer at (5, 2) then puts the sprite at (6, 3).
        m_grabOffset = transform.position - PointerWorld(eventData);
        if (OnBeginDragAction != null)
        {
            OnBeginDragAction(this);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!m_isDragging || !enabled)
        {
            return;
        }
        Vector3 pos = PointerWorld(eventData) + m_grabOffset;
        pos.z = transform.position.z;
        transform.position = pos;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!m_isDragging)
        {
            return;
        }
        m_isDragging = false;
        if (OnEndDragAction != null)
        {
            OnEndDragAction(this);
        }
    }

    void OnDisable()
    {
        // A drag cut off by disabling ends here, without raising OnEndDragAction.
        m_isDragging = false;
    }

    private Vector3 PointerWorld(PointerEventData eventData)
    {
        // Camera.main is null when no camera is tagged MainCamera, and this line then throws.
        Vector3 world = Camera.main.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y, 0));
        world.z = transform.position.z;
        return world;
    }
}
