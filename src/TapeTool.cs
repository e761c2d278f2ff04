/*
 * Fills the bottom sprite's vertical scale from zero as the roll is dragged down, with its x
 * pinned to the tool's starting local x. The pick sound plays while dragging and stops when
 * dragging ends or the tape completes, when OnFinished is called.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class TapeTool : MonoBehaviour {
	public SpriteRenderer Bottom;
	public SpriteRenderer Top;

	public SpriteDrag Roll;

	public Action OnFinished;

	private float mLockedX;
	private float mStartY;

	// Use this for initialization
	void Start () {
		mLockedX = transform.localPosition.x;
		mStartY = transform.localPosition.y;
		Bottom.transform.SetLocalScaleY (0);

		Roll.OnBeginDragAction += (SpriteDrag drag) => {
			AudioManager.Instance.PlayMusic ("UI/bandage_pick", 1.0f, true, false, true);
		};
		Roll.OnEndDragAction += (SpriteDrag drag) => {
			AudioManager.Instance.StopMusicByPath ("UI/bandage_pick");
		};
	}
	
	// Update is called once per frame
	void Update () 
	{
		Roll.transform.SetLocalPosX (mLockedX);

		// Downward travel over 1.6 units gives progress; a roll 0.8 below the start y gives -0.8 /
		// -1.6 = 0.5, half scale.
		float progress = (Roll.transform.localPosition.y - mStartY) / (-1.6f);

		if (progress <= 0) {
			progress = 0;
		}
		if (progress >= 1.0f) {
			progress = 1.0f;
			if(OnFinished != null){
				AudioManager.Instance.StopMusicByPath ("UI/bandage_pick");
				OnFinished ();
			}
		}
		Bottom.transform.SetLocalScaleY (progress);
	}
}
