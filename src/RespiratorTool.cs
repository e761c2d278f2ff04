using UnityEngine;

public class RespiratorTool : StayTool
{
    public override void showIndicators()
    {
        foreach (var collider2 in colliders)
        {
            if (collider2 != null
                && collider2.enabled
                && collider2.gameObject.activeSelf)
            {
                // The tooltip is moved 0.145 units left of the collider's centre and faces right.
                Indicators.Instance.showIndicator(collider2.bounds.center + new Vector3(-0.145f, 0),
                    collider2.gameObject.name, ToolTips.Direction.FACE_RIGHT, toolTipsPrefab);
            }
        }
    }
}
