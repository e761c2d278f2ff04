/*
 * Shows a right-facing tooltip, labelled with the collider object's name, beside each collider
 * that is present, enabled and active.
 */
using UnityEngine;

public class EchometerTool : StayTool
{
    public override void showIndicators()
    {
        foreach (var collider in colliders)
        {
            if (collider != null
                && collider.enabled
                && collider.gameObject.activeSelf)
            {
                // Placed 0.145 units left of the collider's centre.
                Indicators.Instance.showIndicator(collider.bounds.center + new Vector3(-0.145f, 0),
                    collider.gameObject.name, ToolTips.Direction.FACE_RIGHT, toolTipsPrefab);
            }
        }
    }
}
