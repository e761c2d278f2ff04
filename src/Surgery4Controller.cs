/*
 * Runs the fourth surgery level. Once the chest is open, a finger hint points at ClickOpenWindow,
 * and clicking it opens the vein view and the cleaner tool. The cleaner reports progress that
 * fades and shrinks Cyst1. Then a dropper is dragged to each target in Collider2Ds and tapped to
 * dissolve it. The drag handler chooses the target and the click handler treats it, and the two
 * share mFinished and mCurrent. After three targets are treated, the chest starts closing.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class Surgery4Controller : OpenCloseChestSurgeryController
{
    [Header("Surgery 4 Tools")] public VeinsCleanerTool CleanerTool;
    public CollisionEnterTool DropTool;

    [Header("Others 4")] public SpriteTouch ClickOpenWindow;
    public VeinsBlockWindowScript VeinsBlockWindow;
    public SpriteTouch DropToolSet;
    public Collider2D[] Collider2Ds;
    public SpriteRenderer Cyst1;

    private System.Collections.Generic.List<Collider2D> mFinished;
    /// <summary>
    /// Holds the target the dropper last moved to. It stays set after treatment, so the click
    /// handler also checks mFinished.
    /// </summary>
    private Collider2D mCurrent;

    protected override void InitLevel()
    {
        mFinished = new System.Collections.Generic.List<Collider2D>();
        DropToolSet.gameObject.SetActive(false);
        CloseChestPart.ChestCollider2D.gameObject.SetActive(false);
        ClickOpenWindow.onClick.AddListener(() =>
        {
            Destroy(m_finger.gameObject);
            m_finger = null;
            AudioManager.Instance.PlaySoundEffect("UI/scrubcream_pick");
            VeinsBlockWindow.gameObject.SetActive(true);
            ShowTool(CleanerTool);
            // Removing all listeners means the window opens only once.
            ClickOpenWindow.onClick.RemoveAllListeners();
        });
        CloseChestPart.TweezerTool1.OnFinished += delegate
        {
            HideTool(CloseChestPart.TweezerTool1);
            if (m_finger == null)
            {
                m_finger = FingerTips.Create();
                m_finger.showScale(ClickOpenWindow.transform.position, Vector3.one, Vector3.one * 0.7f, 0.3f, 4000);
            }
        };
        // f is progress from 0 to 1. At f = 0.25 the cyst fades to alpha 0.75 and scales to 0.75;
        // at f >= 1 it is hidden and the step finishes.
        CleanerTool.OnTimeProcessAction = f =>
        {
            ShowProgressBar(f);
            AudioManager.Instance.PlaySoundEffect("UI/inject");
            Cyst1.DOFade(1 - f, 0.05f);
            Cyst1.transform.DOScale(1 - f, 0.1f);
            if (f >= 1f)
            {
                CleanerTool.finishTool();
                Cyst1.gameObject.SetActive(false);
                Indicators.Instance.removeIndicators();
            }
        };
        CleanerTool.OnFinished += delegate
        {
            HideTool(CleanerTool);
            ShowTool(DropTool);
        };
        // Starts with every target; after each treatment the list shrinks to the targets still
        // left.
        DropTool.colliders = Collider2Ds;
        DropTool.OnEnterZone += (tool, d) =>
        {
            if (mFinished.Contains(d))
            {
                return;
            }

            tool.gameObject.SetActive(false);
            DropToolSet.gameObject.SetActive(true);
            DropToolSet.transform.position = DropTool.transform.position;
            // The dropper set appears where the drag tool was and moves to 0.5 units above the
            // target. It then shows a finger hint if none is showing.
            DropToolSet.transform.DOMove(d.transform.position + new Vector3(0, 0.5f), 0.5f).OnComplete(delegate
            {
                if (m_finger == null)
                {
                    m_finger = FingerTips.Create();
                    m_finger.showScale(DropToolSet.transform.position, Vector3.one, Vector3.one * 0.7f, 0.3f, 4);
                }
            });
            mCurrent = d;
        };
        DropTool.OnFinished += delegate
        {
            HideTool(DropTool);
            CloseChestPart.ChestCollider2D.gameObject.SetActive(true);
            VeinsBlockWindow.gameObject.SetActive(false);
            ShowTool(CloseChestPart.TweezerTool2);
            CloseChestPart.StartClosing();
            CloseChestPart.TweezerTool2.OnFinished += delegate(BaseTool baseTool)
            {
                HideTool(CloseChestPart.TweezerTool2);
                ShowTool(CloseChestPart.FixatorTool);
            };
        };
        DropToolSet.onClick.AddListener(() =>
        {
            // Ignores clicks made before a target is chosen or on a target already treated.
            if (mCurrent == null || mFinished.Contains(mCurrent))
            {
                return;
            }

            mFinished.Add(mCurrent);
            AudioManager.Instance.PlaySoundEffect("UI/tongs_use");
            DropToolSet.GetComponent<SpriteRenderer>().sprite = SpriteManager.GetSprite("pipet2");
            Debug.Log(mCurrent.name);
            // The target's first child is revealed and faded out while the target itself shrinks
            // and fades over 1.5 s.
            var d = mCurrent.transform.GetChild(0).gameObject;
            d.SetActive(true);
            d.GetComponent<SpriteRenderer>().DOFade(0, 1.5f);
            mCurrent.transform.DOScale(0, 1.5f);
            mCurrent.GetComponent<SpriteRenderer>().DOFade(0, 1.5f).OnComplete(delegate
            {
                // Three treated targets end the step: the window fades, the dropper set hides and
                // the drop tool finishes.
                if (mFinished.Count >= 3)
                {
                    ClickOpenWindow.GetComponent<SpriteRenderer>().DOFade(0, 0.8f).SetDelay(0.5f).OnComplete(
                        delegate
                        {
                            AudioManager.Instance.PlaySoundEffect("UI/scar_ointment_pick");
                            DropToolSet.gameObject.SetActive(false);
                            DropTool.finishTool();
                        });
                    return;
                }

                // Otherwise, with targets A, B and C where A is treated, colliders becomes B and
                // C, and the drag tool is sent back through BackPosition for the next target.
                DropTool.colliders = Collider2Ds.Where(t => !mFinished.Contains(t)).ToArray();
                DropToolSet.gameObject.SetActive(false);
                DropTool.gameObject.SetActive(true);
                DropTool.drag.enabled = true;
                DropTool.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
                DropTool.drag.BackPosition();
                DropToolSet.GetComponent<SpriteRenderer>().sprite = SpriteManager.GetSprite("pipet1");
            });
        });
        
        base.InitLevel();
    }
}
