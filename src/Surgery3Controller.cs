/*
 * Runs the third surgery level. Once the chest is open, the scalpel makes the wound, the injector
 * set treats the cyst, and the stitching tool must reach three suture points before the chest
 * closes. Steps are chained through each tool's OnFinished handler, and mFinished records which
 * suture colliders have already been stitched.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Surgery3Controller : OpenCloseChestSurgeryController
{
    [Header("Surgery 3 Tools")] public CollisionEnterTool ScalpelTool;
    public CollisionEnterTool InjectorTool;
    public CollisionEnterTool StitcheTool;

    [Header("Others 3")] public InjectorTool InjectorToolSet;
    public SpriteRenderer Cyst;
    public SpriteRenderer Wound;
    /// <summary>
    /// Holds the suture colliders already stitched; its count picks the suture sprite and ends the
    /// step at 3.
    /// </summary>
    private List<Collider2D> mFinished;

    protected override void InitLevel()
    {
        mFinished = new List<Collider2D>();
        Wound.gameObject.SetActive(false);
        // The chest collider stays off during the inner steps and is turned back on when stitching
        // finishes.
        CloseChestPart.ChestCollider2D.gameObject.SetActive(false);
        CloseChestPart.TweezerTool1.OnFinished += delegate
        {
            HideTool(CloseChestPart.TweezerTool1);
            ShowTool(ScalpelTool);
        };
        ScalpelTool.OnFinished += delegate
        {
            HideTool(ScalpelTool);
            ShowTool(InjectorTool);
        };
        ScalpelTool.OnEnterZone += delegate(CollisionEnterTool tool, Collider2D d)
        {
            AudioManager.Instance.PlaySoundEffect("UI/Knife 1");
            ScalpelTool.drag.enabled = false;
            // The scalpel snaps to a fixed start point and tweens over 1 s to the end of the cut.
            // After that the wound sprite appears and the step finishes.
            ScalpelTool.GetComponent<RectTransform>().anchoredPosition = new Vector2(45, 310);
            ScalpelTool.GetComponent<RectTransform>().DOAnchorPos(new Vector2(56, 271), 1).OnComplete(delegate
            {
                Wound.sprite = SpriteManager.GetSprite("cut1");
                Wound.gameObject.SetActive(true);
                ScalpelTool.finishTool();
            });
        };
        InjectorTool.OnEnterZone += delegate(CollisionEnterTool tool, Collider2D d)
        {
            tool.gameObject.SetActive(false);
            InjectorToolSet.gameObject.SetActive(true);
        };
        InjectorTool.OnFinished += delegate
        {
            HideTool(InjectorTool);
            ShowTool(StitcheTool);
        };
        InjectorToolSet.OnFinished = delegate
        {
            Cyst.sprite = SpriteManager.GetSprite("cyst2");
            Wound.sprite = SpriteManager.GetSprite("cut2");
            InjectorToolSet.gameObject.SetActive(false);
            InjectorTool.finishTool();
        };

        // After each drag-back tween the tool becomes draggable and hit-testable again, because
        // OnEnterZone turns dragging off for every stitch.
        StitcheTool.drag.OnTweenOverAction += delegate(UGUIDrag drag)
        {
            drag.enabled = true;
            StitcheTool.GetComponent<Image>().raycastTarget = true;
        };
        StitcheTool.OnEnterZone += delegate(CollisionEnterTool tool, Collider2D d)
        {
            // A point that is already stitched is ignored, so touching it twice does not advance
            // the count.
            if (mFinished.Contains(d))
            {
                return;
            }

            d.enabled = false;
            tool.drag.enabled = false;
            tool.drag.BackPosition(UGUIDrag.DragBackEffect.TweenScale);
            mFinished.Add(d);
            AudioManager.Instance.PlaySoundEffect("UI/needle");
            // The sprite name follows the count: the first stitch gives "suture1" and the third
            // gives "suture3", which also finishes the tool.
            Wound.sprite = SpriteManager.GetSprite("suture" + mFinished.Count);
            if (mFinished.Count == 3)
            {
                tool.finishTool();
            }
        };
        StitcheTool.OnFinished += delegate
        {
            HideTool(StitcheTool);
            CloseChestPart.ChestCollider2D.gameObject.SetActive(true);
            ShowTool(CloseChestPart.TweezerTool2);
            CloseChestPart.StartClosing();
            CloseChestPart.TweezerTool2.OnFinished += delegate(BaseTool baseTool)
            {
                HideTool(CloseChestPart.TweezerTool2);
                ShowTool(CloseChestPart.FixatorTool);
            };
        };
        
        base.InitLevel();
    }
}
