/*
 * Constrains a scribble tool to a vertical stroke: X is pinned to the first check point, and Y may
 * only move down from where it started. Each drag measures how far the tool has dropped against
 * 184 units and finishes the tool once that reaches 86%.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class DrawLineTool : ScribbleTool
{
    private List<Vector2> mFinishedPoints;
    private float mLockedX;
    private ScribbleCheckData mData;
    private float mStartY;
    private float mPercent;
    private float mDistance = 184f;

    protected override void Start()
    {
        base.Start();
        mFinishedPoints = new List<Vector2>();
        PaintCompleteChecker checker = painterCanvas.GetComponent<PaintCompleteChecker>();
        mStartY = transform.localPosition.y;
        mData = checker.checkData;

        // Requires the canvas's PaintCompleteChecker to have at least one check point.
        mLockedX = mData.checkPoints[0].x;
    }

    protected override void OnDragTool(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragTool(drag, eventData);

        if(IsFinished(Camera.main.ScreenToWorldPoint(Input.mousePosition)))
        {
            this.finishTool();
        }
    }

    protected bool IsFinished(Vector2 p)
    {
        var dis = mStartY - transform.localPosition.y;

        mPercent = dis / mDistance;
        Debug.Log(mPercent + "    " + dis+"    "+mStartY+"    "+p);
        // 184 * 0.86 = 158.24, so the tool finishes after dropping about 158 local units.
        if (mPercent >= 0.86f)
        {
            return true;
        }
        return false;
    }

    void LateUpdate()
    {
        // Runs after the drag has moved the tool this frame, undoing any sideways or upward
        // motion.
        transform.SetLocalPosX(mLockedX);

        if (transform.localPosition.y > mStartY)
        {
            transform.SetLocalPosY(mStartY);
        }
    }
}
