using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A tool that raises OnEnterZone during its drag when its trigger point enters one of its
/// colliders. The drag goes on; the handler decides what happens to the tool.
/// </summary>
public class CollisionEnterTool : BaseTool
{
    public event Action<CollisionEnterTool, Collider2D> OnEnterZone;
    public event Action OnDragStart;
    public event Action OnDragEnd;

    /// <summary>The colliders the trigger point was in at the last step.</summary>
    private readonly List<Collider2D> m_inside = new List<Collider2D>();

    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);
        m_inside.Clear();
        if (OnDragStart != null)
        {
            OnDragStart();
        }
    }

    /// <summary>
    /// One enter a step at most: the first collider (in array order) that the point was not in
    /// before. Leaving and coming back enters again.
    /// </summary>
    protected override void OnDragToolMoved(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolMoved(drag, eventData);
        Collider2D[] hits = OverlapColliders(drag.triggerPos.position);
        Collider2D entered = null;
        foreach (Collider2D hit in hits)
        {
            if (!m_inside.Contains(hit))
            {
                entered = hit;
                break;
            }
        }
        m_inside.Clear();
        m_inside.AddRange(hits);
        if (entered != null && OnEnterZone != null)
        {
            OnEnterZone(this, entered);
        }
    }

    protected override void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        m_inside.Clear();
        if (OnDragEnd != null)
        {
            OnDragEnd();
        }
    }
}
