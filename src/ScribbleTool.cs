using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A drawing tool: while dragged it paints along its way on painterCanvas, whose
/// PaintCompleteChecker finishes the tool once every check point was painted. The stroke point is
/// the tool's local position (the space of the check points).
/// </summary>
public class ScribbleTool : BaseTool
{
    public Component painterCanvas;

    private PaintCompleteChecker m_checker;

    protected override void Start()
    {
        base.Start();
        if (painterCanvas != null)
        {
            m_checker = painterCanvas.GetComponent<PaintCompleteChecker>();
        }
        if (m_checker != null)
        {
            m_checker.ClearPaint();
        }
    }

    protected override void OnDragToolMoved(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolMoved(drag, eventData);
        if (m_checker == null)
        {
            return;
        }
        Vector3 local = transform.localPosition;
        m_checker.Paint(new Vector2(local.x, local.y));
        if (m_checker.isComplete)
        {
            finishTool();
        }
    }
}
