/*
 * Runs surgery 5 as a chain of drag-tool events. After the close-chest part's first tweezer, the
 * clamp goes on four targets and the scissor cuts four. The tweezer then lifts out the bad heart
 * and drops it into a box, four tubes are attached one at a time while the monitor advances, and a
 * new heart is placed before chest closing resumes. Each stage hides its tool and shows the next,
 * so the visible tool fixes the order. The clamp and scissor stages share mFinished as a count of
 * distinct colliders done, and mIndex counts tube attachments for the monitor sprite.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Surgery5Controller : OpenCloseChestSurgeryController
{
	[Header("Surgery 5 Tools")]
	public CollisionEnterTool ClampTool;//kep

	public CollisionEnterTool ScissorTool;
	public CollisionEnterTool TubeGreenTool;
	public CollisionEnterTool TubeYellowTool;
	public CollisionEnterTool TubeRedTool;
	public CollisionEnterTool TubeBlueTool;
	public CollisionEnterTool NewHeartTool;
	public CollisionEnterTool TweezerTool1;
	
	[Header("Others 5")]
	public TubeScissorTool ScissorCutTool;
	public SpriteRenderer HeartBad;
	public SpriteRenderer DeviceScreen;
	public SpriteRenderer TubeGreen;
	public SpriteRenderer TubeYellow;
	public SpriteRenderer TubeRed;
	public SpriteRenderer TubeBlue;
	public SpriteRenderer[] Clamps;
	public Transform HeartBox;
	public Collider2D BadHeartBox;

	protected override void InitLevel()
	{
		// Saved so OnTweezerTool1DragEnd can put the heart back under this parent after the
		// tweezer has reparented it.
		mOriginalParent = HeartBad.transform.parent;
		HeartBox.gameObject.SetActive(false);
		mFinished=new List<Collider2D>();
		foreach (var clamp in Clamps)
		{
			clamp.enabled = false;
		}

		HeartBad.sortingOrder = 2;
		HeartBad.gameObject.SetActive(true);
		CloseChestPart.TweezerTool1.OnFinished += baseTool =>
		{
			HideTool(CloseChestPart.TweezerTool1);
			ShowTool(ClampTool);
		};
		
		// After the tool tweens home, dragging and raycasting come back on so it can be picked up
		// for the next target.
		ClampTool.drag.OnTweenOverAction += drag =>
		{
			drag.enabled = true;
			ClampTool.GetComponent<Image>().raycastTarget = true;
		};
		// The sound plays even for a repeated target. A target already in mFinished is ignored;
		// otherwise the tool tweens back, the target's sprite is shown and its collider disabled
		// so it cannot fire again.
		ClampTool.OnEnterZone += (tool, d) =>
		{
			AudioManager.Instance.PlaySoundEffect("UI/acneneedle_pick");
			if (mFinished.Contains(d))
			{
				return;
			}
			tool.drag.enabled = false;
			tool.drag.BackPosition(UGUIDrag.DragBackEffect.TweenScale);
			d.GetComponent<SpriteRenderer>().enabled = true;
			d.enabled = false;
			mFinished.Add(d);
			// On the fourth distinct target, every collected collider is re-enabled before the
			// tool finishes.
			if (mFinished.Count == 4)
			{
				mFinished.ForEach(t => t.enabled = true);
				ClampTool.transform.position = d.transform.localPosition;
			
				ClampTool.finishTool();
				
				tool.gameObject.SetActive(false);

			}
		};
		ClampTool.OnFinished += baseTool =>
		{
			HideTool(ClampTool);
			// Emptied so the scissor stage counts its own four cuts from zero.
			mFinished.Clear();
			ShowTool(ScissorTool);
		};
		// The drag tool hides while the cut tool animates at its position. The target's collider
		// is disabled right after StartCut returns, and the target only counts toward the four
		// once the cut callback runs.
		ScissorTool.OnEnterZone += (tool, d) =>
		{
			if (mFinished.Contains(d))
			{
				return;
			}

			ScissorCutTool.transform.position = tool.transform.position;
			ScissorCutTool.gameObject.SetActive(true);
			tool.gameObject.SetActive(false);
			ScissorCutTool.StartCut(d, () =>
			{
				ScissorCutTool.gameObject.SetActive(false);
				tool.gameObject.SetActive(true);
				tool.drag.enabled = true;
				tool.GetComponent<Image>().raycastTarget = true;
				tool.drag.BackPosition();
				mFinished.Add(d);
				if (mFinished.Count == 4)
				{
					mFinished.ForEach(t => t.enabled = true);
					ScissorTool.finishTool();
					HideTool(ScissorTool);
					ShowTool(TweezerTool1);
				}
			});

			d.enabled = false;
		};

		
		
		// Only the heart and its box can trigger the tweezer; OnOpenEnterZone tells them apart.
		TweezerTool1.colliders = new Collider2D[]{HeartBad.GetComponent<BoxCollider2D>(), BadHeartBox};
		TweezerTool1.OnEnterZone += OnOpenEnterZone;
		TweezerTool1.OnDragEnd += OnTweezerTool1DragEnd;
		TweezerTool1.OnFinished += baseTool =>
		{
			HideTool(TweezerTool1);
			DeviceScreen.gameObject.SetActive(true);
			DeviceScreen.sprite = SpriteManager.GetSprite("monitor_o");
			// Shifted 20 left, then tweened 20 right relative, so the screen slides back to where
			// it started before the first tube appears.
			DeviceScreen.transform.localPosition += Vector3.left * 20;
			DeviceScreen.transform.DOLocalMoveX(20, 0.5f)
				.SetRelative()
				.OnComplete(() =>
				{
					ShowTool(TubeGreenTool);
				});
		};
		// Each tube stage hides its tool, shows the tube sprite, advances the monitor through
		// SetDevice and offers the next tube.
		TubeGreenTool.OnEnterZone += (tool, d) =>
		{
			tool.gameObject.SetActive(false);
			TubeGreen.gameObject.SetActive(true);
			TubeGreenTool.finishTool();
			SetDevice();
			ShowTool(TubeYellowTool);
		};
		TubeYellowTool.OnEnterZone += (tool, d) =>
		{
			tool.gameObject.SetActive(false);
			TubeYellow.gameObject.SetActive(true);
			TubeYellowTool.finishTool();
			SetDevice();
			ShowTool(TubeRedTool);
		};
		TubeRedTool.OnEnterZone += (tool, d) =>
		{
			tool.gameObject.SetActive(false);
			TubeRed.gameObject.SetActive(true);
			TubeRedTool.finishTool();
			SetDevice();
			ShowTool(TubeBlueTool);
		};
		TubeBlueTool.OnEnterZone += (tool, d) =>
		{
			tool.gameObject.SetActive(false);
			TubeBlue.gameObject.SetActive(true);
			TubeBlueTool.finishTool();
			SetDevice();
			// Keeps the target x values, parks the new heart and its box at HidePosX*100, then
			// tweens both back after a 0.5 s delay.
			var t = NewHeartTool.transform.localPosition.x;
			var h = HeartBox.transform.localPosition.x;
			NewHeartTool.transform.SetLocalPosX(HidePosX*100);
			HeartBox.transform.SetLocalPosX(HidePosX*100);
			NewHeartTool.gameObject.SetActive(true);
			HeartBox.gameObject.SetActive(true);
			HeartBox.transform.DOLocalMoveX(h, 0.5f).SetDelay(0.5f);
			NewHeartTool.transform.DOLocalMoveX(t, 0.5f).SetDelay(0.5f).OnComplete(() =>
			{
				AudioManager.Instance.PlaySoundEffect("UI/endoscope_nose_pick");
			});
		};
		NewHeartTool.OnEnterZone += (tool, d) =>
		{
			AudioManager.Instance.PlaySoundEffect("UI/arm_fixator_pick");
			tool.drag.enabled = false;
			tool.gameObject.SetActive(false);
			d.GetComponent<SpriteRenderer>().enabled = true;
			
			d.GetComponent<SpriteRenderer>().sortingOrder = 2;

			// The tubes and the screen leave at 0.25 s steps. The heart box moves out and the tool
			// finishes only when the screen tween ends, about 1.75 s later.
			TubeGreen.transform.DOLocalMoveX(HidePosX, 0.5f).SetDelay(0.25f);
			TubeYellow.transform.DOLocalMoveX(HidePosX, 0.5f).SetDelay(0.5f);
			TubeRed.transform.DOLocalMoveX(HidePosX, 0.5f).SetDelay(0.75f);
			TubeBlue.transform.DOLocalMoveX(HidePosX, 0.5f).SetDelay(1f);
			DeviceScreen.transform.DOLocalMoveX(HidePosX, 0.5f).SetDelay(1.25f)
				.OnComplete(() =>
			{
				HeartBox.transform.DOLocalMoveX(800, 0.5f);
			
				NewHeartTool.finishTool();
			});
		};
		NewHeartTool.OnFinished += tool =>
		{
			ShowTool(CloseChestPart.TweezerTool2);
			CloseChestPart.StartClosing();
			// The fixator step is wired here, after the new heart has been placed.
			CloseChestPart.TweezerTool2.OnFinished += baseTool =>
			{
				HideTool(CloseChestPart.TweezerTool2);
				ShowTool(CloseChestPart.FixatorTool);
			};
		};

		// The base setup runs last, after every handler above is subscribed.
		base.InitLevel();
	}
	
	
	
	/// <summary>
	/// Puts the heart back under its original parent with a fixed local pose and collider on, and
	/// hides the box.
	/// </summary>
	private void OnTweezerTool1DragEnd()
	{
		BadHeartBox.gameObject.SetActive(false);
		HeartBad.transform.SetParent(mOriginalParent);
		HeartBad.gameObject.SetActive(true);
		HeartBad.transform.localPosition = new Vector3(0.83f, 0.81f);
		HeartBad.transform.localRotation = Quaternion.identity;
        				HeartBad.transform.localScale = new Vector3(2.013758f, 2.013758f);
        				HeartBad.GetComponent<Collider2D>().enabled = true;
        				
	}

	/// <summary>
	/// The first hit on the heart picks it up: it is parented to the tweezer's trigger point at
	/// scale 100 and drawn in front, and the box slides in 500 units. A later hit on another
	/// collider while holding drops the heart into that transform and raises it 22.8. The box then
	/// moves to x 550 and the tool finishes.
	/// </summary>
	private void OnOpenEnterZone(CollisionEnterTool tool, Collider2D d)
	{
		if (d == HeartBad.GetComponent<Collider2D>())
		{
			AudioManager.Instance.PlaySoundEffect("UI/scar_ointment_pick");
			HeartBad.GetComponent<Collider2D>().enabled = false;
			HeartBad.transform.SetParent(tool.drag.triggerPos);
			HeartBad.transform.localScale = Vector3.one * 100;
			HeartBad.sortingOrder = 19;
			HeartBad.transform.localPosition = Vector3.zero;
			isHoldingHeart = true;
			BadHeartBox.GetComponent<RectTransform>().anchoredPosition +=
				Vector2.right * 500;
			BadHeartBox.gameObject.SetActive(true);
			BadHeartBox.GetComponent<RectTransform>().DOAnchorPosX(-500, 0.5f)
				.SetRelative();
			
		}
		else if (isHoldingHeart)
		{
			AudioManager.Instance.PlaySoundEffect("UI/tube_use");
			HeartBad.transform.SetParent(d.transform);
			HeartBad.transform.localScale = Vector3.one * 30;
			HeartBad.transform.DOLocalMove(Vector3.up * 22.8f, 0.2f)
				.OnComplete(() =>
				{
					d.transform.DOLocalMoveX(550, 0.5f).SetDelay(0.5f);
                    tool.finishTool();
				});
			isHoldingHeart = false;
		}
	}
	

	/// <summary>
	/// Each call raises mIndex and shows monitor_{mIndex}, so the four tubes give monitor_1 to
	/// monitor_4. From 4 on, the clamp colliders slide to HidePosX, each delayed 0.25 s more than
	/// the last.
	/// </summary>
	private void SetDevice()
	{
		mIndex++;
		DeviceScreen.gameObject.SetActive(true);
		DeviceScreen.sprite = SpriteManager.GetSprite($"monitor_{mIndex}");
		if (mIndex >= 4)
		{
			for (var i = 0; i < ClampTool.colliders.Length; i++)
			{
				var clamp = ClampTool.colliders[i];
				clamp.transform.DOLocalMoveX(HidePosX, 0.5f).SetDelay(i * 0.25f);
			}
		}
	}

	#region Private Members

	private List<Collider2D> mFinished;
	private Collider2D mCurrent;
	private Transform mOriginalParent;
	bool isHoldingHeart;
	/// <summary>
	/// Only SetDevice changes this, and nothing here resets it.
	/// </summary>
	private int mIndex;

	#endregion
}
