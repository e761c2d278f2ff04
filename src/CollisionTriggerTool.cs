using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A tool that reports, during its drag, while its trigger point is over its colliders
/// (OnToolHover, each step) and when it leaves them (OnToolHoverOut, once).
/// </summary>
public class CollisionTriggerTool : BaseTool
{
    private bool m_isHovering;

    protected virtual void OnToolHover(Collider2D[] hoverObjs)
    {
    }

    protected virtual void OnToolHoverOut()
    {
    }

    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);
        m_isHovering = false;
    }

    protected override void OnDragToolMoved(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolMoved(drag, eventData);
        Collider2D[] hits = OverlapColliders(drag.triggerPos.position);
        if (hits.Length > 0)
        {
            m_isHovering = true;
            OnToolHover(hits);
        }
        else if (m_isHovering)
        {
            m_isHovering = false;
            OnToolHoverOut();
        }
    }

    protected override void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        m_isHovering = false;
    }
}
