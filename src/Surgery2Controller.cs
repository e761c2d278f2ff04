/*
 * Runs the second surgery level inside the base open/close-chest flow. Once the chest is open, the
 * player places two clamps, cuts with the scissors, lifts out the aorta section with tweezers and
 * puts in the replacement. Each tool's OnEnterZone handler reacts when the tool reaches its zone,
 * and its OnFinished handler hides that tool and shows the next one, so these subscriptions fix
 * the order of the level.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Surgery2Controller : OpenCloseChestSurgeryController
{
    [Header("Surgery 2 Tools")] public CollisionEnterTool ClampTool1;
    public CollisionEnterTool ClampTool2;
    public CollisionEnterTool ScissorTool;
    public CollisionEnterTool TweezerTool;
    public CollisionEnterTool TweezerWithAortaTool;

    [Header("Others")] public SpriteRenderer Clamp1;
    public SpriteRenderer Clamp2;
    public ScissorTool ScissorCutTool;
    public SpriteRenderer AortaTweezerTool;
    public SpriteRenderer AortaPart;
    public SpriteRenderer ReplacedAorta;

    protected override void InitLevel()
    {
        // Opening the chest ends with TweezerTool1. The clamps start hidden here and appear one at
        // a time as each clamp tool reaches its zone.
        CloseChestPart.TweezerTool1.OnFinished += delegate
        {
            HideTool(CloseChestPart.TweezerTool1);
            ShowTool(ClampTool1);
            AortaPart.gameObject.SetActive(true);
            Clamp1.gameObject.SetActive(false);
            Clamp2.gameObject.SetActive(false);
        };
        ClampTool1.OnEnterZone += delegate(CollisionEnterTool tool, Collider2D d)
        {
            AudioManager.Instance.PlaySoundEffect("UI/acneneedle_pick");
            Clamp1.gameObject.SetActive(true);
            ClampTool1.finishTool();
        };
        ClampTool1.OnFinished += delegate
        {
            ClampTool1.gameObject.SetActive(false);
            ShowTool(ClampTool2);
        };
        ClampTool2.OnEnterZone += delegate(CollisionEnterTool tool, Collider2D d)
        {
            AudioManager.Instance.PlaySoundEffect("UI/acneneedle_pick");
            Clamp2.gameObject.SetActive(true);
            ClampTool2.finishTool();
        };
        ClampTool2.OnFinished += delegate
        {
            ClampTool2.gameObject.SetActive(false);
            ShowTool(ScissorTool);
        };
        // The drag tool is swapped for ScissorCutTool, which does the actual cut; its own
        // OnFinished handler, set below, brings ScissorTool back and finishes it.
        ScissorTool.OnEnterZone += delegate(CollisionEnterTool tool, Collider2D d)
        {
            tool.gameObject.SetActive(false);
            ScissorCutTool.gameObject.SetActive(true);
        };
        ScissorTool.OnFinished += delegate
        {
            HideTool(ScissorTool);
            ShowTool(TweezerTool);
        };
        // This is a plain assignment, so it replaces any handler already on
        // ScissorCutTool.OnFinished rather than adding one.
        ScissorCutTool.OnFinished = delegate
        {
            ScissorTool.gameObject.SetActive(true);
            ScissorCutTool.gameObject.SetActive(false);
            ScissorTool.finishTool();
        };
        TweezerTool.OnEnterZone += delegate(CollisionEnterTool tool, Collider2D d)
        {
            tool.gameObject.SetActive(false);
            AortaPart.sprite = SpriteManager.GetSprite("cut");
            AortaTweezerTool.gameObject.SetActive(true);
            AudioManager.Instance.PlaySoundEffect("UI/acneneedle_pick");
            // Waits 0.5 s and slides the held aorta out to HidePosX over 0.5 s; only then does the
            // tweezer step finish, so the next tool appears about 1 s after contact.
            AortaTweezerTool.transform.DOLocalMoveX(HidePosX, 0.5f).SetDelay(0.5f).OnComplete(delegate { TweezerTool.finishTool(); });
        };
        TweezerTool.OnFinished += delegate { ShowTool(TweezerWithAortaTool); };
        TweezerWithAortaTool.OnEnterZone += delegate(CollisionEnterTool tool, Collider2D d)
        {
            AudioManager.Instance.PlaySoundEffect("UI/arm_fixator_pick");
            Clamp1.gameObject.SetActive(false);
            Clamp2.gameObject.SetActive(false);
            ReplacedAorta.gameObject.SetActive(true);
            ReplacedAorta.GetComponent<SpriteRenderer>().sortingOrder = 3;
            // Dragging is turned off so the tool cannot be moved while it slides out to HidePosX.
            tool.drag.enabled = false;
            tool.GetComponent<Image>().sprite = SpriteManager.GetSprite("tweezers_icon");
            tool.transform.DOLocalMoveX(HidePosX, 0.5f).OnComplete(delegate
            {
                tool.gameObject.SetActive(false);
                ShowTool(CloseChestPart.TweezerTool2);
                CloseChestPart.StartClosing();
                // The handler that passes control to FixatorTool is attached only once the
                // replacement is in place and the chest has started closing.
                CloseChestPart.TweezerTool2.OnFinished += delegate(BaseTool baseTool)
                {
                    HideTool(CloseChestPart.TweezerTool2);
                    ShowTool(CloseChestPart.FixatorTool);
                };
            });
        };
        
        base.InitLevel();
    }
}
