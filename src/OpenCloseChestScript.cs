using System;
using UnityEngine;

/// <summary>
/// The chest bone of surgeries 2 to 5 (the controller's CloseChestPart). The cutter cuts the part
/// loose and the first tweezer lifts it out; after the level's own steps StartClosing lets the
/// second tweezer put it back on ChestCollider2D and the fixator fix it there. OnOpenFinished and
/// OnCloseFinished are assigned by the controller before this object is first active and are never
/// reset here.
/// </summary>
public class OpenCloseChestScript : MonoBehaviour
{
    /// <summary>The whole bone with its cut line; the cutter's zone lies in it.</summary>
    public Transform BreakGapRoot;
    /// <summary>The cut-loose piece of bone; the first tweezer's zone is its collider.</summary>
    public Transform RemovePart;
    /// <summary>Where the piece goes back; the target of the second tweezer and the fixator.</summary>
    public Collider2D ChestCollider2D;

    [Header("Tools")] public CollisionEnterTool CutterTool;
    public CollisionEnterTool TweezerTool1;
    public CollisionEnterTool TweezerTool2;
    public CollisionEnterTool FixatorTool;

    public Action OnOpenFinished;
    public Action OnCloseFinished;

    private bool m_closing;
    private bool m_placed;

    void Awake()
    {
        CutterTool.OnEnterZone += OnCutterEnterZone;
        TweezerTool1.OnEnterZone += OnTweezer1EnterZone;
        TweezerTool2.OnEnterZone += OnTweezer2EnterZone;
        FixatorTool.OnEnterZone += OnFixatorEnterZone;
    }

    /// <summary>
    /// Arms the closing: the second tweezer and then the fixator aim at ChestCollider2D.
    /// </summary>
    public void StartClosing()
    {
        m_closing = true;
        m_placed = false;
        TweezerTool2.colliders = new[] { ChestCollider2D };
        FixatorTool.colliders = new[] { ChestCollider2D };
    }

    /// <summary>
    /// Each handler switches the tool's drag off first, so a step counts once.
    /// </summary>
    void OnCutterEnterZone(CollisionEnterTool tool, Collider2D col)
    {
        tool.drag.enabled = false;
        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_Saw);
        BreakGapRoot.gameObject.SetActive(false);
        RemovePart.gameObject.SetActive(true);
        tool.finishTool();
        if (OnOpenFinished != null)
        {
            OnOpenFinished();
        }
    }

    void OnTweezer1EnterZone(CollisionEnterTool tool, Collider2D col)
    {
        tool.drag.enabled = false;
        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_Tongs_Use);
        RemovePart.gameObject.SetActive(false);
        tool.finishTool();
    }

    void OnTweezer2EnterZone(CollisionEnterTool tool, Collider2D col)
    {
        if (!m_closing)
        {
            return;
        }

        m_closing = false;
        m_placed = true;
        tool.drag.enabled = false;
        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_Tongs_Use);
        RemovePart.gameObject.SetActive(true);
        tool.finishTool();
    }

    /// <summary>
    /// The fixed piece shows as the whole bone again.
    /// </summary>
    void OnFixatorEnterZone(CollisionEnterTool tool, Collider2D col)
    {
        if (!m_placed)
        {
            return;
        }

        m_placed = false;
        tool.drag.enabled = false;
        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_Fixator_Pick);
        RemovePart.gameObject.SetActive(false);
        BreakGapRoot.gameObject.SetActive(true);
        tool.finishTool();
        if (OnCloseFinished != null)
        {
            OnCloseFinished();
        }
    }
}
