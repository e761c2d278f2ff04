/*
 * Shows a right-facing tooltip for each non-null, enabled, active collider, placed 0.145 units
 * left of its bounds center.
 */
using UnityEngine;
using MMD;
public class ThermometerTool : StayTool { 
	
	public override void showIndicators() { 
		foreach (var collider in colliders) { 
			if (collider != null && collider.enabled && collider.gameObject.activeSelf) {
				Indicators.Instance.showIndicator (collider.bounds.center + new Vector3 (-0.145f, 0), collider.gameObject.name, ToolTips.Direction.FACE_RIGHT, toolTipsPrefab); 
			}
		}
	} 
}
