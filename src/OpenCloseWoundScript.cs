using UnityEngine;

/// <summary>
/// The skin wound of surgeries 2 to 5 (the controller's WoundSet). The controller chains the tools;
/// this set finishes the steps whose tools do not finish themselves: the scalpel through its draw
/// tool along the mark, and the bandage through its roll. The mark pen (DrawLineTool) and the
/// stitch and antiphlogistine tools (AnimationTool) finish by their own draw or hold.
/// </summary>
public class OpenCloseWoundScript : MonoBehaviour
{
    [Header("Opening")] public DrawLineTool MarkPenTool;
    /// <summary>The finished mark line; holds the collider the scalpel is dragged onto.</summary>
    public Transform MarkPenToolSet;
    public CollisionEnterTool ScalpelTool;
    /// <summary>The scalpel in place on the mark: the draw tool and its painter canvas.</summary>
    public Transform ScalpelToolSet;
    public ScribbleTool ScalpelDrawTool;
    public SpriteRenderer WoundSprite;

    [Header("Closing")] public AnimationTool StitcheTool;
    public AnimationTool AntiphlogistineTool;
    public CollisionEnterTool BandageTool;
    public TapeTool BandageSpriteSet;

    /// <summary>
    /// Runs when the controller first shows the set, after it has subscribed its own handlers.
    /// </summary>
    void Awake()
    {
        MarkPenToolSet.gameObject.SetActive(false);
        ScalpelToolSet.gameObject.SetActive(false);
        WoundSprite.gameObject.SetActive(false);
        BandageSpriteSet.gameObject.SetActive(false);

        MarkPenTool.OnFinished += OnMarkPenFinished;
        ScalpelTool.OnEnterZone += OnScalpelEnterZone;
        ScalpelDrawTool.OnFinished += OnScalpelDrawFinished;
        BandageTool.OnEnterZone += OnBandageEnterZone;
        BandageSpriteSet.OnFinished = OnBandageRolled;
    }

    /// <summary>
    /// Shows the incision again once the chest is closed, for the stitch, antiphlogistine and
    /// bandage tools.
    /// </summary>
    public void StartCloseChestWound()
    {
        WoundSprite.gameObject.SetActive(true);
    }

    /// <summary>
    /// The freehand stroke gives way to the clean mark line the controller shows.
    /// </summary>
    void OnMarkPenFinished(BaseTool tool)
    {
        MarkPenTool.painterCanvas.gameObject.SetActive(false);
    }

    /// <summary>
    /// The scalpel icon touching the mark is swapped for the scalpel in place at the top of the
    /// line, which the player then draws down.
    /// </summary>
    void OnScalpelEnterZone(CollisionEnterTool tool, Collider2D col)
    {
        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_Knife);
        tool.gameObject.SetActive(false);
        ScalpelToolSet.gameObject.SetActive(true);
    }

    /// <summary>
    /// The draw tool reports on every drag step past the line's end, so it is switched off at the
    /// first one. The cut line (its painter canvas) stays until the rib spreader goes in.
    /// </summary>
    void OnScalpelDrawFinished(BaseTool tool)
    {
        tool.drag.enabled = false;
        tool.gameObject.SetActive(false);
        MarkPenToolSet.gameObject.SetActive(false);
        WoundSprite.gameObject.SetActive(true);
        ScalpelTool.finishTool();
    }

    /// <summary>
    /// The bandage icon touching the wound lays the bandage set, whose roll the player pulls down.
    /// </summary>
    void OnBandageEnterZone(CollisionEnterTool tool, Collider2D col)
    {
        tool.gameObject.SetActive(false);
        BandageSpriteSet.gameObject.SetActive(true);
    }

    /// <summary>
    /// TapeTool calls this on every frame the roll stays at full length, so it clears itself and
    /// the bandage finishes once.
    /// </summary>
    void OnBandageRolled()
    {
        BandageSpriteSet.OnFinished = null;
        BandageTool.finishTool();
    }
}
