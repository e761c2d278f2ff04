/*
 * Runs the chest-opening surgery level as a fixed chain of tools. Each tool's finish handler hides
 * that tool and shows the next: blood analyzer, anesthetic, marker pen, scalpel, rib spreader,
 * then the chest-opening steps. After the chest is closed, it goes on to rib-spreader closing,
 * stitches, antiphlogistine and bandage. InitLevel wires this chain before calling base.InitLevel.
 * The heart-rate pause and camera zoom surround the open-chest part.
 * RipSpreaderClickTool.OnFinished is assigned, not added to, so its handler is replaced when the
 * chest closes, and the second finish runs the wound-closing path.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;
using UnityToolbag;
using UnityToolbag.Singleton;

public class OpenCloseChestSurgeryController : BaseSurgeryController
{
    [Header("Tools")] public CollisionEnterTool AnestheticTool;
    public CollisionEnterTool RipSpreaderTool;
    [Header("Colliders")] public Collider2D RipSpreaderCollider2D;
    [Header("Others")] public SpriteTouch AnestheticClickTool;
    public OpenCloseWoundScript WoundSet;
    public RipSpreaderTool RipSpreaderClickTool;
    public OpenCloseChestScript CloseChestPart;

    /// <summary>
    /// Indexed by patient index, so there must be an entry for each of the four patients.
    /// </summary>
    protected static readonly Vector3[] RipSpreaderColliderPosition = new[]
    {
        new Vector3(0.0f, 1.33f, 0.0f), new Vector3(0.0f, 1.33f, 0.0f),
        new Vector3(0.0f, 1.33f, 0.0f), new Vector3(0.0f, 1.33f, 0.0f)
    };

    protected static readonly Vector3[] RipSpreaderColliderScale = new[]
    {
        new Vector3(0.5f, 0.85f, 0f), new Vector3(0.5f, 0.85f, 0f),
        new Vector3(0.5f, 0.85f, 0f), new Vector3(0.5f, 0.85f, 0f)
    };

    /// <summary>
    /// Sets the rib-spreader collider's size and place for the patient before base.Start runs.
    /// </summary>
    protected override void Start()
    {
        mPatientIndex = Singleton<GameData>.Instance.CurrentPatientIndex;
        RipSpreaderCollider2D.transform.localScale = RipSpreaderColliderScale[mPatientIndex];
        RipSpreaderCollider2D.transform.localPosition = RipSpreaderColliderPosition[mPatientIndex];
        base.Start();
    }


    protected override void InitLevel()
    {
        CloseChestPart.BreakGapRoot.gameObject.SetActive(true);
        CloseChestPart.RemovePart.gameObject.SetActive(false);

        // The doctor voice line plays when the anesthetic step begins.
        BloodAnalyzerTool.OnFinished += delegate
        {
            HideTool(BloodAnalyzerTool);
            ShowTool(AnestheticTool);

            AudioManager.Instance.PlaySoundEffect(SoundConfig.GetDoctorVO(1));
        };

        AnestheticTool.OnEnterZone += OnAnestheticToolEnterZone;
        AnestheticTool.OnFinished += delegate
        {
            WoundSet.gameObject.SetActive(true);

            HideTool(AnestheticTool);
            ShowTool(WoundSet.MarkPenTool);
        };

        WoundSet.MarkPenTool.OnFinished += delegate
        {
            WoundSet.MarkPenToolSet.gameObject.SetActive(true);
            WoundSet.ScalpelToolSet.gameObject.SetActive(false);

            HideTool(WoundSet.MarkPenTool);
            ShowTool(WoundSet.ScalpelTool);
        };

        WoundSet.ScalpelTool.OnFinished += delegate
        {
            HideTool(WoundSet.ScalpelTool);

            ShowTool(RipSpreaderTool);
        };

        // Dropping the spreader into its zone hides the incision drawing and wound sprite and
        // swaps the drag tool for the click tool. Sorting order 6 draws the click tool above the
        // scene until it finishes.
        RipSpreaderTool.OnEnterZone += delegate(CollisionEnterTool tool, Collider2D d)
        {
            WoundSet.ScalpelDrawTool.painterCanvas.gameObject.SetActive(false);
            WoundSet.WoundSprite.gameObject.SetActive(false);
            tool.gameObject.SetActive(false);
            RipSpreaderClickTool.gameObject.SetActive(true);
            RipSpreaderClickTool.GetComponent<SpriteRenderer>().sortingOrder = 6;
        };

        RipSpreaderClickTool.OnFinished = delegate
        {
            // The heart rate stops falling during the zoomed-in chest work; it resumes only after
            // the close-chest zoom-out completes.
            isBPMPaused = true;
            RipSpreaderClickTool.GetComponent<SpriteRenderer>().sortingOrder = 0;
            // Zooms in to size 1.6 over 1.5 seconds, then switches to the open-chest part and
            // snaps the camera back to 5.
            Camera.main.DOOrthoSize(1.6f, 1.5f).OnComplete(() =>
            {
                RipSpreaderClickTool.gameObject.SetActive(false);
                CloseChestPart.gameObject.SetActive(true);
                ClothOpen.gameObject.SetActive(false);
                // While the chest is open, the epinephrine tool's collider 1 is active instead of
                // collider 0; OnCloseFinished swaps them back.
                EpinephrineClickTool.ToolIcon.colliders[1].gameObject.SetActive(true);
                EpinephrineClickTool.ToolIcon.colliders[0].gameObject.SetActive(false);
                Camera.main.orthographicSize = 5f;
                ShowTool(CloseChestPart.CutterTool);
            });
        };

        CloseChestPart.OnOpenFinished = delegate { HideTool(CloseChestPart.CutterTool); ShowTool(CloseChestPart.TweezerTool1); };

        CloseChestPart.OnCloseFinished = delegate
        {
            PlayFinishedEffect();
            HideTool(CloseChestPart.FixatorTool);
            EpinephrineClickTool.ToolIcon.colliders[1].gameObject.SetActive(false);
            EpinephrineClickTool.ToolIcon.colliders[0].gameObject.SetActive(true);
            ClothOpen.gameObject.SetActive(true);
            CloseChestPart.gameObject.SetActive(false);

            RipSpreaderClickTool.gameObject.SetActive(true);
            RipSpreaderClickTool.StartCloseChest();
            // Replaces the opening handler, so finishing the spreader now starts the wound
            // closing.
            RipSpreaderClickTool.OnFinished = delegate
                {
                    RipSpreaderClickTool.gameObject.SetActive(false);
                    WoundSet.StartCloseChestWound();
                    ShowTool(WoundSet.StitcheTool);
                };

            // Starts at the zoomed size, then tweens out to 5 over 1.5 seconds, mirroring the
            // zoom-in.
            Camera.main.orthographicSize = 1.6f;

            Camera.main.DOOrthoSize(5f, 1.5f).OnComplete(() =>
            {
                isBPMPaused = false;

                AudioManager.Instance.PlaySoundEffect(SoundConfig.GetDoctorVO(2));
            });
        };

        WoundSet.StitcheTool.OnFinished += delegate
         {
             HideTool(WoundSet.StitcheTool);

             ShowTool(WoundSet.AntiphlogistineTool);
         };

        WoundSet.AntiphlogistineTool.OnFinished += delegate
       {
           HideTool(WoundSet.AntiphlogistineTool);

           ShowTool(WoundSet.BandageTool);

       };

        WoundSet.BandageTool.OnFinished += delegate
       {
           WoundSet.BandageSpriteSet.Roll.gameObject.SetActive(false);
           HideTool(WoundSet.BandageTool);
           // The callback passed to OnSurgeryFinished hides the wound and bandage art.
           OnSurgeryFinished(() =>
           {
               WoundSet.gameObject.SetActive(false);
               WoundSet.BandageSpriteSet.gameObject.SetActive(false);
           });
       };


        base.InitLevel();
    }

    /// <summary>
    /// Swaps the dragged syringe for a clickable one. Its click disables the SpriteTouch component,
    /// then starts the injection coroutine.
    /// </summary>
    void OnAnestheticToolEnterZone(CollisionEnterTool tool, Collider2D collider)
    {
        tool.gameObject.SetActive(false);
        AnestheticClickTool.GetComponent<SpriteRenderer>().sprite = SpriteManager.GetSprite("anesthetic2");
        AnestheticClickTool.gameObject.SetActive(true);
        AnestheticClickTool.onClick.AddListener(() =>
        {
            AnestheticClickTool.enabled = false;
            StartCoroutine(OnInjectProcess());
        });
    }
    /// <summary>
    /// Plays the injection sound and shows the second syringe sprite, then waits one second. Next
    /// it slides the syringe to HidePosX over one second. Only then does it finish AnestheticTool,
    /// which shows the wound and marker pen.
    /// </summary>
    IEnumerator OnInjectProcess()
    {
        AudioManager.Instance.PlaySoundEffect("UI/inject");
        AnestheticClickTool.GetComponent<SpriteRenderer>().sprite = SpriteManager.GetSprite("anesthetic1");

        yield return new WaitForSeconds(1f);

        AnestheticClickTool.transform.DOMoveX(HidePosX, 1f).OnComplete(() =>
        {
            AnestheticClickTool.gameObject.SetActive(false);
            AnestheticTool.finishTool();
        });
    }
}
