/*
 * Enlarges the transform by the scale fraction of baseScale while pressed and tweens back to
 * baseScale on release, each over during seconds; for example, 0.1 gives 1.1 times baseScale. A
 * disabled component ignores pointer events.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UITouchScale : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float	scale = 0.1f;
    public float	during = 0.15f;
    public Vector3	baseScale = Vector3.one;
	
	private void Start () {
	}
    	
	public void OnPointerDown (PointerEventData eventData)
	{
        if(this.enabled == true)
		    transform.DOScale(baseScale * (1f + scale), during);
	}

	public void OnPointerUp (PointerEventData eventData)
	{
        if(this.enabled == true)
		    transform.DOScale(baseScale, during);
	}
    
}
