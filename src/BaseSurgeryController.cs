/*
 * Runs one patient's surgery scene from setup through failure or ending. Start loads the patient
 * armature by name, places the seven tool colliders from per-patient tables indexed by
 * CurrentPatientIndex, and may show a hint panel before starting the epinephrine tool. StartGame
 * starts a one-second coroutine that lowers heart rate, counts down time and offers retry or map
 * when either runs out. InitLevel chains respirator, echometer, thermometer, blood pressure and
 * blood analyzer, each finished tool sliding out as the next slides in. OnSurgeryFinished stops
 * that loop and plays the ending, where a click handler and WaitingForClick share mCurrentStep and
 * isPlaying to pace the dialogue.
 */
using Bones2D;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityToolbag;

public class BaseSurgeryController : UIController
{
    /// <summary>
    /// Parent of the spawned patient armature; StartGame disables this scaler component.
    /// </summary>
    public Native2DLayerScaler GORoot;
    public ProgressBar ProgressBar;

    [Header("Colliders")]
    public Collider2D RespiratorCollider2D;
    public Collider2D EchometerCollider2D;
    public Collider2D ThermometerCollider2D;
    public Collider2D BloodPressureCollider2D;
    public Collider2D BloodAnalyzerCollider2D;
    public Collider2D AntisepticCollider2D;
    public Collider2D EpinephrineCollider2D;

    [Header("Tools")]
    public RespiratorTool RespiratorTool;
    public EchometerTool EchometerTool;
    public ThermometerTool ThermometerTool;
    public CollisionEnterTool BloodPressureTool;
    public CollisionEnterTool BloodAnalyzerTool;

    [Header("Others")]
    public BloodPressureTool BloodPressureClickTool;
    public Text ThermometerText;
    public BloodAnalyzerTool BloodAnalyzerSetTool;
    public EpinephrineTool EpinephrineClickTool;
    public SpriteRenderer ClothOpen;
    public Text BpmText;
    public Text TimeText;
    public Image HintPanel;
    public Image HintClickBtn;
    
    public Image DialogPanel;
    public Text DialogText;
    
    /// <summary>
    /// Filled in Start by instantiating the prefab named by CurrentPatientName; the ending dialogue
    /// drives its animations.
    /// </summary>
    [HideInInspector] public Armature PatientAnim;

    /// <summary>
    /// Camera orthographic size and local position, recorded in StartGame.
    /// </summary>
    protected float mOriginalSize;
    protected Vector3 mOriginalPos;
    /// <summary>
    /// Row index into every per-patient collider table below; those tables hold four rows, so the
    /// index must be 0 to 3.
    /// </summary>
    protected int mPatientIndex;

    /// <summary>
    /// Seconds remaining, decremented once per heart-rate loop pass after its one-second wait and
    /// shown as mm:ss.
    /// </summary>
    protected int mLeftTime;

    private int tip;
    protected FingerTips m_finger;

    /// <summary>
    /// Multiplied by 100 to give local x 1000, where ShowTool starts and HideTool ends each tool
    /// slide.
    /// </summary>
    protected static readonly int HidePosX = 10;

    /// <summary>
    /// Dialogue click counter starting at 1; WaitingForClick(n) waits while it is at most n, so
    /// WaitingForClick(0) runs at once and WaitingForClick(1) needs one click to reach 2.
    /// </summary>
    private int mCurrentStep = 1;

    private static readonly float[] Scale =
    {
        1.4f,
        1.4f,
        1.4f,
        1.4f
    };

    private static readonly Vector3[] Position =
    {
    };

    /// <summary>
    /// Each collider table holds one row per patient index, applied to the matching collider
    /// transform in Start.
    /// </summary>
    private static readonly Vector3[] RespiratorColliderPosition =
    {
        new Vector3(0, 2.85f, 0),
        new Vector3(0, 2.428f, 0),
        new Vector3(0, 2.71f, 0),
        new Vector3(0, 2.428f, 0)
    };

    private static readonly Vector3[] RespiratorColliderScale =
    {
        new Vector3(0.135f, 0.135f, 0),
        new Vector3(0.135f, 0.135f, 0),
        new Vector3(0.135f, 0.135f, 0),
        new Vector3(0.135f, 0.135f, 0)
    };

    private static readonly Vector3[] EchometerColliderPosition =
    {
        new Vector3(0.4f, 1.15f, 0),
        new Vector3(0.4f, 1.05f, 0),
        new Vector3(0.4f, 1.15f, 0),
        new Vector3(0.4f, 0.987f, 0)
    };

    private static readonly Vector3[] EchometerColliderScale =
    {
        new Vector3(0.35f, 0.35f, 0),
        new Vector3(0.35f, 0.35f, 0),
        new Vector3(0.35f, 0.35f, 0),
        new Vector3(0.35f, 0.35f, 0)
    };

    private static readonly Vector3[] ThermometerColliderPosition =
    {
        new Vector3(0f, 3.8f, 0),
        new Vector3(0f, 3.45f, 0),
        new Vector3(0, 3.61f, 0),
        new Vector3(0f, 3.35f, 0)
    };

    private static readonly Vector3[] ThermometerColliderScale =
    {
        new Vector3(0.35f, 0.35f, 0),
        new Vector3(0.35f, 0.35f, 0),
        new Vector3(0.35f, 0.35f, 0),
        new Vector3(0.35f, 0.35f, 0)
    };

    private static readonly Vector3[] BloodPressureColliderPosition =
    {
        new Vector3(-1.13f, 1.07f, 0),
        new Vector3(-1.53f, 0.8f, 0),
        new Vector3(-1.13f, 0.45f, 0),
        new Vector3(-1.13f, 0.45f, 0)
    };

    /// <summary>
    /// Applied to the blood pressure click tool's own transform rather than to a collider; the
    /// two-argument Vector3 leaves z at 0.
    /// </summary>
    private static readonly Vector3[] BloodPressureClickSetPosition =
    {
        new Vector3(-1.75f, -1.51f),
        new Vector3(-2.07f, -1.299f),
        new Vector3(-1.818f, -1.61f),
        new Vector3(-1.75f, -1.83f),
    };

    private static readonly Vector3[] BloodPressureColliderScale =
    {
        new Vector3(0.5f, 0.5f, 0),
        new Vector3(0.5f, 0.5f, 0),
        new Vector3(0.5f, 0.5f, 0),
        new Vector3(0.5f, 0.5f, 0)
    };

    private static readonly Vector3[] BloodAnalyzerColliderPosition =
    {
        new Vector3(2.255f, -2.363f, 0),
        new Vector3(2.255f, -2.363f, 0),
        new Vector3(2.255f, -2.363f, 0),
        new Vector3(2.255f, -2.363f, 0),
    };

    private static readonly Vector3[] BloodAnalyzerColliderScale =
    {
        new Vector3(0.5f, 0.5f, 0),
        new Vector3(0.5f, 0.5f, 0),
        new Vector3(0.5f, 0.5f, 0),
        new Vector3(0.5f, 0.5f, 0)
    };

    protected static readonly Vector3[] AntisepticColliderPosition =
    {
        new Vector3(1.21f, 0.96f, 0),
        new Vector3(1.51f, 0.56f, 0),
        new Vector3(1.51f, 0.56f, 0),
        new Vector3(1.51f, 0.56f, 0),
    };

    protected static readonly Vector3[] AntisepticColliderScale =
    {
        new Vector3(0.85f, 0.85f, 0),
        new Vector3(0.85f, 0.85f, 0),
        new Vector3(0.85f, 0.85f, 0),
        new Vector3(0.85f, 0.85f, 0)
    };

    protected static readonly Vector3[] AntisepticEmitPosition =
    {
        new Vector3(216.8f, 404.7f, 0),
        new Vector3(216.8f, 404.7f, 0),
        new Vector3(216.8f, 404.7f, 0),
        new Vector3(216.8f, 404.7f, 0),
    };

    protected static readonly Vector3[] EpinephrineColliderPosition =
    {
        new Vector3(1.21f, 0.96f, 0),
        new Vector3(1.51f, 0.56f, 0),
        new Vector3(1.251f, 0.956f, 0),
        new Vector3(1.151f, 0.556f, 0),
    };

    protected static readonly Vector3[] EpinephrineColliderScale =
    {
        new Vector3(0.85f, 0.85f, 0),
        new Vector3(0.85f, 0.85f, 0),
        new Vector3(0.85f, 0.85f, 0),
        new Vector3(0.85f, 0.85f, 0)
    };
    
    /// <summary>
    /// Collider placement finishes before base.Start runs at the end.
    /// </summary>
    protected override void Start()
    {
        ClothOpen.gameObject.SetActive(false);
        DialogPanel.gameObject.SetActive(false);
        
        EventHelper.sendEventByScene("normalcheck");
        
        HintPanel.gameObject.SetActive(false);
        // All three hint paths below, auto-hide, panel click and button click, end by hiding the
        // panel and calling EpinephrineClickTool.Startup; without a hint it starts immediately.
        if (GameData.Instance.IsHintAgain)
        {
            HintPanel.gameObject.SetActive(true);
            HintPanel.rectTransform.localScale = Vector3.zero;

            EventTriggerListener.Get(HintPanel.gameObject).OnClick += (go, data) =>
            {
                AudioManager.Instance.PlaySoundEffect("UI/Click");
                AudioManager.Instance.PlaySoundEffect("UI/RopeSwing");
                // DOKill drops the pending grow and auto-shrink tweens without completing them, so
                // the scheduled auto-hide cannot run Startup a second time.
                HintPanel.rectTransform.DOKill();
                HintPanel.rectTransform.DOScale(Vector3.zero, 0.5f).OnComplete(() =>
                {
                    HintPanel.gameObject.SetActive(false);
                    EpinephrineClickTool.Startup();
                });
            };

            EventTriggerListener.Get(HintClickBtn.gameObject).OnClick += (go, data) =>
            {
                AudioManager.Instance.PlaySoundEffect("UI/Click");
                AudioManager.Instance.PlaySoundEffect("UI/RopeSwing");
                // Only the button clears IsHintAgain, so later scenes skip the hint; a click on
                // the panel hides it for this scene only.
                GameData.Instance.IsHintAgain = false;
                HintPanel.rectTransform.DOKill();
                HintPanel.rectTransform.DOScale(Vector3.zero, 0.5f).OnComplete(() =>
                {
                    HintPanel.gameObject.SetActive(false);
                    EpinephrineClickTool.Startup();
                });
            };
            
            // The panel grows to 1.5 over 0.5 s after a 1 s delay, reaching full size at 1.5 s,
            // then starts shrinking at 3.5 s, so it stays full size about 2 s.
            HintPanel.rectTransform.DOScale(Vector3.one * 1.5f, 0.5f).SetDelay(1f);
            AudioManager.Instance.PlaySoundEffect("UI/RopeSwing");
            HintPanel.rectTransform.DOScale(Vector3.zero, 0.5f).SetDelay(3.5f).OnComplete(() =>
            {
                HintPanel.gameObject.SetActive(false);
                EpinephrineClickTool.Startup();
            });
        }
        else
        {
            EpinephrineClickTool.Startup();
        }

        mPatientIndex = GameData.Instance.CurrentPatientIndex;
        // The patient prefab is loaded by patient name, while backgrounds and collider layout are
        // chosen by patient index.
        GameObject g = BKM1001.Resources.Load<GameObject>(GameData.Instance.CurrentPatientName);
        PatientAnim = Instantiate(g).GetComponent<Armature>();
        PatientAnim.animator.Play("pain");
        PatientAnim.transform.SetParent(GORoot.transform);
        PatientAnim.transform.localScale = Vector3.one * 1.5f;
        PatientAnim.transform.localPosition = Vector3.up * -1.86f;

        // Sets the path of preload entry 0 to this patient's background before base.Start runs.
        PreLoadResourcesManager.Instance.preLoadResources[0].path = GameData.BGs[mPatientIndex];

        RespiratorCollider2D.transform.localScale = RespiratorColliderScale[mPatientIndex];
        RespiratorCollider2D.transform.localPosition = RespiratorColliderPosition[mPatientIndex];

        EchometerCollider2D.transform.localScale = EchometerColliderScale[mPatientIndex];
        EchometerCollider2D.transform.localPosition = EchometerColliderPosition[mPatientIndex];

        ThermometerCollider2D.transform.localScale = ThermometerColliderScale[mPatientIndex];
        ThermometerCollider2D.transform.localPosition = ThermometerColliderPosition[mPatientIndex];

        BloodPressureClickTool.transform.localPosition = BloodPressureClickSetPosition[mPatientIndex];
        BloodPressureCollider2D.transform.localScale = BloodPressureColliderScale[mPatientIndex];
        BloodPressureCollider2D.transform.localPosition = BloodPressureColliderPosition[mPatientIndex];

        BloodAnalyzerCollider2D.transform.localScale = BloodAnalyzerColliderScale[mPatientIndex];
        BloodAnalyzerCollider2D.transform.localPosition = BloodAnalyzerColliderPosition[mPatientIndex];

        AntisepticCollider2D.transform.localScale = AntisepticColliderScale[mPatientIndex];
        AntisepticCollider2D.transform.localPosition = AntisepticColliderPosition[mPatientIndex];

        EpinephrineCollider2D.transform.localScale = EpinephrineColliderScale[mPatientIndex];
        EpinephrineCollider2D.transform.localPosition = EpinephrineColliderPosition[mPatientIndex];

        base.Start();
    }

    public override void StartGame()
    {
        base.StartGame();
        // The countdown and the starting heart rate of 90 are reset here, so each StartGame begins
        // a fresh run.
        mLeftTime = GameData.Instance.MAX_LEFT_TIME;
        GORoot.enabled = false;
        mOriginalSize = Camera.main.orthographicSize;
        mOriginalPos = Camera.main.transform.localPosition;

        GameData.Instance.CurrentHeartRate = 90;

        StartCoroutine(UpdateHeartRate());
        
        AudioManager.Instance.PlayBgMusic("BKM1001/Audios/BGM/4. Operation/Emergency Room");
    }

    bool isFinishedSurgery = false;

    protected bool isBPMPaused = false;

    private bool isPlaying;

    /// <summary>
    /// Each pass drops the heart rate unless paused, redraws both readouts, checks for failure,
    /// toggles the epinephrine warning, then waits one second before counting time down and
    /// updating the epinephrine tool.
    /// </summary>
    private System.Collections.IEnumerator UpdateHeartRate()
    {
        while (!isFinishedSurgery)
        {
            if (!isBPMPaused)
            {
                GameData.Instance.CurrentHeartRate -= GameData.Instance.CurretHeartRateDrop;
                // The integer Random.Range excludes its maximum, so this adds -1 or 0; with a drop
                // of 1 the rate falls 1 or 2 per second, from 90 to about 60 in 20 to 30 seconds.
                GameData.Instance.CurrentHeartRate += Random.Range(-1, 1);
            }

            BpmText.text = GameData.Instance.CurrentHeartRate + "";
            // Integer division and modulo split the seconds, so 125 shows as 02:05.
            TimeText.text = $"{mLeftTime / 60:00}" + ":" + $"{mLeftTime % 60:00}";
            
            // Either a stopped heart or an expired clock fails the run.
            if (GameData.Instance.CurrentHeartRate <= 0 || mLeftTime <= 0)
            {
                AudioManager.Instance.PlaySoundEffect("UI/fail");
                ConfirmPopUpController confirmPopUpController = ConfirmPopUpController.CreateAlert();
                confirmPopUpController.Show("You couldn't save your patient. Try again?", result =>
                {
                    if (result)
                    {
                        // Retry reloads the active scene by build index, rerunning Start from
                        // scratch.
                        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                    }
                    else
                    {
                        backToMap();
                    }
                });

                // Ending the coroutine here skips the Stop call below, leaving the epinephrine
                // tool in its current state.
                yield break;
            }

            // At 20 or lower the epinephrine tool warns; above that it stops warning, on every
            // pass.
            if (GameData.Instance.CurrentHeartRate <= 20)
            {
                EpinephrineClickTool.StartWarning();
            }
            else
            {
                EpinephrineClickTool.StopWarning();
            }

            yield return new WaitForSeconds(1);
            mLeftTime--;
            EpinephrineClickTool.UpdateState(isBPMPaused);
        }

        // Reached only after OnSurgeryFinished sets the flag; the loop notices it on its next
        // check, up to a second later.
        if (isFinishedSurgery)
        {
            EpinephrineClickTool.Stop();
        }
    }

    protected override void InitLevel()
    {
        // Each timed tool reports progress f; at 1 or more the bar hides, indicators are cleared
        // and finishTool fires the OnFinished handler that hands over to the next tool.
        RespiratorTool.OnTimeProcessAction = f =>
        {
            ShowProgressBar(f);

            if (f >= 1)
            {
                Indicators.Instance.removeIndicators();
                RespiratorTool.finishTool();
            }
        };

        RespiratorTool.OnFinished += tool =>
        {
            HideTool(RespiratorTool);
            ShowTool(EchometerTool);
        };

        EchometerTool.OnTimeProcessAction = f =>
        {
            ShowProgressBar(f);

            if (f >= 1)
            {
                Indicators.Instance.removeIndicators();
                EchometerTool.finishTool();
            }
        };

        EchometerTool.OnFinished += tool =>
        {
            HideTool(EchometerTool);
            ShowTool(ThermometerTool);
        };


        ThermometerTool.OnTimeProcessAction = f =>
        {
            ShowProgressBar(f);

            // Recomputed on each progress report, so the reading varies; Range(100, 110) gives 100
            // to 109, so f = 0.5 shows 50 to 54 F.
            ThermometerText.text = (int) (f * UnityEngine.Random.Range(100, 110)) + " F";
            
            if (f >= 1)
            {
                // At full progress the tool is disabled, then scales to 1.2 over 0.6 s, pulses to
                // 1.1 and back over 1.2 s, and only then finishes, about 1.8 s later.
                ThermometerTool.enabled = false;
                Sequence seq = DOTween.Sequence();
                seq.Append(ThermometerTool.transform.DOScale(1.2f, 0.6f));
                seq.Append(ThermometerTool.transform.DOScale(1.1f, 0.6f).SetEase(Ease.OutQuad).SetLoops(2, LoopType.Yoyo))
                    .OnComplete(() =>
                    {
                        Indicators.Instance.removeIndicators();
                        ThermometerTool.finishTool();
                    });
            }
        };

        ThermometerTool.OnFinished += tool =>
        {
            HideTool(ThermometerTool);
            ShowTool(BloodPressureTool);
        };

        // Blood pressure has no timed progress: entering its zone swaps the drag tool for the
        // click tool, and OnFinished handles the rest.
        BloodPressureTool.OnEnterZone += OnBloodPressureToolEnterZone;
        BloodPressureTool.OnFinished += tool =>
        {
            Indicators.Instance.removeIndicators();
            tool.drag.enabled = false;
            HideTool(BloodPressureTool);
            ShowTool(BloodAnalyzerTool);
        };

        // Entering the analyzer zone pauses the heart-rate drop; BloodAnalyzerSetTool finishing
        // snaps the analyzer onto its device, finishes it and resumes the drop.
        BloodAnalyzerTool.OnEnterZone += OnBloodAnalyzerToolEnterZone;

        // Assigned with =, so this replaces any handler already set on OnFinished, unlike the +=
        // subscriptions above.
        BloodAnalyzerSetTool.OnFinished = () =>
        {
            BloodAnalyzerTool.transform.position = BloodAnalyzerSetTool.Device.transform.position;
            BloodAnalyzerTool.finishTool();
            isBPMPaused = false;
        };

        EpinephrineClickTool.OnInjected = () =>
        {
            // Five yoyo loops is an odd count, so the tween ends at scale 1.4; OnComplete resets
            // the scale to 1.
            BpmText.rectTransform.DOScale(1.4f, 0.5f).SetEase(Ease.OutQuad).SetLoops(5, LoopType.Yoyo).OnComplete(() =>
            {
                BpmText.rectTransform.localScale = Vector3.one;
            });
            GameData.Instance.CurrentHeartRate += GameData.INJECT_RECOVERY_HEART_BEATS;
        };

        // Handlers are wired before base.InitLevel, and every tool in the toolsList groups is
        // hidden afterward, so only the respirator slides in.
        base.InitLevel();

        HideAllTool();
        ShowTool(RespiratorTool);

        AudioManager.Instance.PlaySoundEffect(SoundConfig.GetDoctorVO(0));
    }

    private void HideAllTool()
    {
        for (var i = 0; i < toolsList.Count; i++)
        {
            foreach (BaseTool tool in toolsList[i])
            {
                tool.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reads the current x as the resting target, jumps to x 1000, activates, then slides back over
    /// 0.5 s after a 0.5 s delay; the tool must be at rest when called or the target is wrong.
    /// </summary>
    protected void ShowTool(BaseTool tool)
    {
        float origin = tool.transform.localPosition.x;
        tool.transform.SetLocalPosX(HidePosX * 100);
        tool.gameObject.SetActive(true);
        tool.transform.DOLocalMoveX(origin, 0.5f).SetDelay(0.5f).OnComplete(() =>
        {
            AudioManager.Instance.PlaySoundEffect("UI/endoscope_nose_pick");
        });
    }

    /// <summary>
    /// Turns off dragging and kills tweens on the drag target, then slides out to x 1000 and
    /// restores the recorded x before deactivating, so a later ShowTool reads the resting position.
    /// </summary>
    protected void HideTool(BaseTool tool)
    {
        tool.drag.enabled = false;
        tool.drag.dragTarget.DOKill();
        float originX = tool.transform.localPosition.x;
        AudioManager.Instance.PlaySoundEffect("UI/RopeSwing");
        tool.transform.DOLocalMoveX((HidePosX * 100), 0.5f).OnComplete(() =>
        {
            tool.transform.SetLocalPosX(originX);
            tool.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Hands the blood pressure step from the dragged tool to the click tool placed in Start.
    /// </summary>
    private void OnBloodPressureToolEnterZone(CollisionEnterTool tool, Collider2D col)
    {
        tool.gameObject.SetActive(false);
        BloodPressureClickTool.gameObject.SetActive(true);
    }


    private void OnBloodAnalyzerToolEnterZone(CollisionEnterTool tool, Collider2D col)
    {
        tool.gameObject.SetActive(false);
        BloodAnalyzerSetTool.gameObject.SetActive(true);

        isBPMPaused = true;
        BloodAnalyzerSetTool.StartGame();
        AudioManager.Instance.PlaySoundEffect("UI/Click");
    }

    /// <summary>
    /// Shows the bar while progress is below 1 and hides it as soon as f reaches 1 or more.
    /// </summary>
    protected void ShowProgressBar(float f)
    {
        ProgressBar.gameObject.SetActive(true);
        ProgressBar.progress = f;
        if (f >= 1)
        {
            ProgressBar.gameObject.SetActive(false);
        }
    }

// Level clear
    protected void OnSurgeryFinished(System.Action onStartFinish = null)
    {
        isFinishedSurgery = true;
        
        AudioManager.Instance.PlaySoundEffect(SoundConfig.GetDoctorVO(8));
        StartCoroutine(PlayStory(onStartFinish));
    }

    /// <summary>
    /// Waits until mCurrentStep passes steps, plays one voiced, typed line, and holds isPlaying
    /// true until typing ends so clicks during a line are ignored.
    /// </summary>
    private System.Collections.IEnumerator WaitingForClick(int steps, string soundPath, string animName, float duration, string text, bool toIdle = true)
    {
        DialogPanel.gameObject.SetActive(true);

        while (mCurrentStep <= steps)
        {
            yield return null;
        }
        
        DialogText.raycastTarget = true;
        isPlaying = true;
        AudioManager.Instance.PlaySoundEffect(soundPath);
        PatientAnim.animator.Play(animName);
        // Clearing the text and yielding one frame makes DOText type from an empty string.
        DialogText.text = string.Empty;

        yield return null;

        yield return DialogText.DOText(text, duration).WaitForCompletion();
        if (toIdle)
        {
            // toIdle false leaves the talk animation playing; every call in this class uses the
            // default true.
            PatientAnim.animator.Play("talk_breath");
        }

        isPlaying = false;
    }
        
    private System.Collections.IEnumerator PlayStory(System.Action onStartFinish)
    {
        yield return new WaitForSeconds(2);
        ClothOpen.gameObject.SetActive(false);
        EpinephrineClickTool.PauseWorking();

        if (onStartFinish != null) onStartFinish();

        // Read before this level is recorded, so the map guide appears only when this finish turns
        // IsAllHardLevelFinished from false to true.
        bool isAllHardFinished = GameData.Instance.IsAllHardLevelFinished;
        
        GameData.Instance.SetCurrentPatientAvailableLevel();
        GameData.Instance.SetIsCurrentPatientLevelFinished(GameData.Instance.CurrentPlayingLevel);

        AudioManager.Instance.PlayBgMusic("BKM1001/Audios/BGM/5. Ending Animation/Uplifting Acoustic Folk - loop");

        int steps = 1;
        // Only the last level, whose number equals the SurgeryScenes count, plays the patient
        // dialogue.
        if (GameData.Instance.CurrentPlayingLevel == GameData.SurgeryScenes.Length)
        {
            // A click advances mCurrentStep only when no line is playing, then sets isPlaying so
            // further clicks wait for the next line; each click releases exactly one line.
            EventTriggerListener.Get(DialogText.gameObject).OnClick += (go, data) =>
            {
                if (!isPlaying)
                {
                    AudioManager.Instance.PlaySoundEffect("UI/button");
                    mCurrentStep++;
                }

                isPlaying = true;
            };
            
            PatientAnim.animator.Play("wake");
            yield return new WaitForSeconds(3.75f);
            const string BKM = "BKM1001/Audios/VO/";
            var soundsRoot = BKM + GameData.Instance.CurrentPatientName + "/";
            switch (GameData.Instance.CurrentPatientName)
            {
                case "lady":
                {
                    // For the lady, steps 0, 1 and 2 play three lines; a fourth click lifts
                    // mCurrentStep to 4, past steps 3, ending the wait below.
                    steps = 3;
                    yield return WaitingForClick(0, soundsRoot + SoundConfig.ladySounds[7], "talk", 2.5f, SoundConfig.ladySoundTexts[7]);
                    yield return WaitingForClick(1, soundsRoot + SoundConfig.ladySounds[8], "talk", 2.5f, SoundConfig.ladySoundTexts[8]);
                    yield return WaitingForClick(2, soundsRoot + SoundConfig.ladySounds[9], "talk", 2.5f, SoundConfig.ladySoundTexts[9]);
                    break;
                }
                
                // One-line patients keep steps at 1, so after their line a single click raising
                // mCurrentStep to 2 ends the wait; any other name plays no line but still waits.
                case "uncle":
                {
                    yield return WaitingForClick(0, soundsRoot + SoundConfig.uncleSounds[5], "talk", 6.08f, SoundConfig.uncleSoundTexts[5]);
                    break;
                }
                
                case "girl":
                {
                    yield return WaitingForClick(0, soundsRoot + SoundConfig.girlSounds[4], "talk", 3.6f, SoundConfig.girlSoundTexts[4]);
                    break;
                }
                
                case "boy":
                {
                    yield return WaitingForClick(0, soundsRoot + SoundConfig.boySounds[4], "talk1", 5.49f, SoundConfig.boySoundTexts[4]);
                    break;
                }
            }

            while (mCurrentStep <= steps)
            {
                yield return null;
            }

            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
        }

        AudioManager.Instance.PlaySoundEffect("UI/magicfinish", 1f, 1f);
        // The level-finish particle is parented to the TopCanvas object without keeping world
        // position, then centred.
        GameObject particle = Instantiate(Resources.Load<GameObject>("2levefinish"));
        particle.transform.SetParent(GameObject.Find("TopCanvas").transform, false);
        particle.transform.localPosition = Vector3.zero;
        
        bool isShowGuide = !isAllHardFinished && GameData.Instance.IsAllHardLevelFinished;
        if (isShowGuide)
        {
            // NeedGuide is set after the map scene switch is requested.
            MySceneManager.Instance.replaceSceneNoAds("BKM1001_MapPage");
            MapUIController.NeedGuide = true;
        }
        else
        {
            backToMap();
        }
    }

    /// <summary>
    /// Spawns the star effect at world origin.
    /// </summary>
    protected void PlayFinishedEffect()
    {
        AudioManager.Instance.PlaySoundEffect("UI/shiny");
        GameObject obj = (GameObject) Instantiate(Resources.Load("1toolstar"));
        obj.transform.position = Vector3.zero;
    }


    void UnlockFull()
    {
        UnlockLevels();
    }


    /// <summary>
    /// Removes the scene lock only when its controller instance exists.
    /// </summary>
    void UnlockLevels()
    {
        if (SceneLockedController.Instance)
        {
            SceneLockedController.Instance.Remove();
        }
    }


    /// <summary>
    /// Listeners are added here and removed in OnDisable with the same method groups, so each
    /// enable and disable pair stays balanced.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        Messenger.AddListener("event_unlock_levels", UnlockLevels);
        Messenger.AddListener("event_unlock_full", UnlockFull);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Messenger.RemoveListener("event_unlock_levels", UnlockLevels);
        Messenger.RemoveListener("event_unlock_full", UnlockFull);
    }
}
