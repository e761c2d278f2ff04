/*
 * Drives an epinephrine injection step. A draggable icon is dropped on a zone, which shows a
 * syringe set; clicking the set plays three frames and raises OnInjected. Startup scales the icon
 * in and unlocks UpdateState, which pauses or resumes the tool when the bpm pause flag changes,
 * while StartWarning and StopWarning control a pulsing red overlay and a warn icon. After an
 * injection the icon returns to its slot, and a fill cover drains over two seconds before the icon
 * takes raycasts again. The isUsed flag links the click, the return tween and this cooldown.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityToolbag;

public class EpinephrineTool : CacheBehaviour
{
    public Image RedCover;
    public Image WarnIcon;
    public SpriteRenderer ToolSet;

    public CollisionEnterTool ToolIcon;
    public Image IconCover;
    public Action OnInjected;
    bool isWarning = false;
    bool isStarted = false;
    private FingerTips m_finger;

    bool isUsed = false;

    bool isWorking = true;

    private void Awake()
    {
        ToolIcon.OnEnterZone += OnEpinephrineToolEnterZone;
        // Dragging cancels the warning shake so the icon is held upright.
        ToolIcon.OnDragStart += () =>
        {
            ToolIcon.transform.DOKill();
            ToolIcon.transform.localRotation = Quaternion.identity;
        };
        RedCover.color = new Color(1, 1, 1, 0);
        WarnIcon.color = new Color(1, 1, 1, 0);
        RedCover.gameObject.SetActive(true);
        WarnIcon.gameObject.SetActive(true);

        ToolSet.gameObject.SetActive(false);
        IconCover.fillAmount = 0;
        // The icon group stays hidden at zero scale until Startup.
        ToolIcon.transform.parent.localScale = Vector3.zero;

        // Runs when the drag's return tween ends; only after an injection (isUsed) does it start
        // the two-second cooldown, and it clears isUsed so later returns skip it.
        ToolIcon.drag.OnTweenOverAction += drag =>
        {
            ToolIcon.drag.DOKill();
            ToolIcon.transform.localRotation = Quaternion.identity;
            if (isUsed)
            {
                IconCover.fillAmount = 1;
                IconCover.DOKill();
                DOTween.To(() => IconCover.fillAmount, t => IconCover.fillAmount = t, 0, 2).OnComplete(() =>
                {
                    ToolIcon.GetComponent<Image>().raycastTarget = true;
                    AudioManager.Instance.PlaySoundEffect("LV/cleansingmilk_pick");
                });
                isUsed = false;
            }
        };
    }

    public void Startup()
    {
        ToolIcon.transform.parent.DOScale(Vector3.one, 0.5f).OnComplete(() => { isStarted = true; });
    }

    public void StartWarning()
    {
        if (!isWarning)
        {
            isWarning = true;
            StartCoroutine(Warn());
            // An even patient index plays doctor voice 10, an odd one plays voice 9.
            var isFemale = GameData.Instance.CurrentPatientIndex % 2 == 0;
            var doctorSound = isFemale
                ? SoundConfig.GetDoctorVO(10)
                : SoundConfig.GetDoctorVO(9);
            AudioManager.Instance.PlaySoundEffect(doctorSound);
        }
    }

    IEnumerator Warn()
    {
        WarnIcon.DOFade(1, 0.25f);
        yield return RedCover.DOFade(1, 0.25f).WaitForCompletion();
        // StopWarning during the first fade ends the warning here.
        if (!isWarning)
            yield break;
        // Loops until StopWarning kills RedCover's tweens; each loop fades from full to half
        // opacity.
        RedCover.DOFade(0.5f, 0.5f).SetEase(Ease.InOutSine).SetLoops(-1);
        // The shake and the finger hint are shown only while the icon takes raycasts.
        if (ToolIcon.GetComponent<Image>().raycastTarget)
        {
            ToolIcon.transform.DOKill();
            ToolIcon.transform.DOShakeRotation(0.5f, new Vector3(0, 0, 20), 10).SetEase(Ease.InOutBack).SetLoops(-1)
                .SetDelay(1f);
            if (m_finger == null)
            {
                m_finger = FingerTips.Create();
                m_finger.showScale(ToolIcon.transform.position, Vector3.one, Vector3.one * 0.7f, 0.3f);
            }
        }
    }

    void OnEpinephrineToolEnterZone(CollisionEnterTool tool, Collider2D col)
    {
        tool.GetComponent<Image>().enabled = false;
        ToolSet.gameObject.SetActive(true);
        ToolSet.transform.localScale = Vector3.one;

        ToolSet.sprite = SpriteManager.GetSprite("adrenaline_ tartrate0");
        ToolSet.transform.position = col.transform.position;
        // Clearing first keeps repeated drops from stacking several click handlers.
        ToolSet.GetComponent<SpriteTouch>().onClick.RemoveAllListeners();
        ToolSet.GetComponent<SpriteTouch>().onClick.AddListener(OnClickToolSet);
        if (m_finger == null)
        {
            m_finger = FingerTips.Create();
            m_finger.showScale(ToolSet.transform.position + new Vector3(0.5f, 0.5f), Vector3.one, Vector3.one * 0.7f,
                0.3f);
        }

        isUsed = false;
    }

    void OnClickToolSet()
    {
        // Blocks repeat clicks until isUsed is cleared again.
        if (isUsed)
            return;

        isUsed = true;
        // This also halts Warn if it is still in its first fade, so the looping pulse and shake
        // that Warn would start are skipped.
        StopAllCoroutines();

        StartCoroutine(ClickedProcess());
    }

    IEnumerator ClickedProcess()
    {
        AudioManager.Instance.PlaySoundEffect("UI/Click");
        yield return new WaitForSeconds(0.125f);
        ToolSet.sprite = SpriteManager.GetSprite("adrenaline_ tartrate1");
        yield return new WaitForSeconds(0.125f);
        ToolSet.sprite = SpriteManager.GetSprite("adrenaline_ tartrate2");
        yield return new WaitForSeconds(0.125f);
        ToolSet.sprite = SpriteManager.GetSprite("adrenaline_ tartrate3");

        if (OnInjected != null)
        {
            OnInjected();
        }

        yield return new WaitForSeconds(1.5f);

        ToolIcon.GetComponent<Image>().enabled = true;
        ToolIcon.drag.BackPosition();
        ToolSet.gameObject.SetActive(false);
    }

    void ResetToolIcon()
    {
        ToolIcon.transform.parent.gameObject.SetActive(true);
        ToolIcon.GetComponent<Image>().raycastTarget = true;
        ToolIcon.transform.localRotation = Quaternion.identity;
        ToolIcon.transform.localScale = Vector3.one;
        ToolIcon.GetComponent<Image>().enabled = true;
        ToolIcon.transform.localPosition = Vector3.zero;
        ToolIcon.drag.canDrag = true;
    }

    void ResetToolSet()
    {
        ToolSet.gameObject.SetActive(false);
        ToolSet.transform.localScale = Vector3.one;

        ToolSet.sprite = SpriteManager.GetSprite("adrenaline_ tartrate0");
    }

    public void StopWarning()
    {
        if (!isWarning)
            return;

        // Killing the tweens also ends RedCover's endless loop; the alphas are then set to zero
        // because killed fades stay where they stopped.
        RedCover.DOKill();
        WarnIcon.DOKill();
        RedCover.color = new Color(1, 1, 1, 0);
        WarnIcon.color = new Color(1, 1, 1, 0);
        isWarning = false;
    }

    public void PauseWorking()
    {
        // Only the warn icon is hidden; the red overlay keeps pulsing while paused.
        if (isWarning)
        {
            WarnIcon.DOKill();
            WarnIcon.color = new Color(1, 1, 1, 0);
        }

        isUsed = false;
        ToolSet.gameObject.SetActive(false);

        ToolIcon.transform.parent.gameObject.SetActive(false);

        isWorking = false;
    }

    public void StartWorking()
    {
        isWorking = true;
        isUsed = false;
        ResetToolSet();
        ResetToolIcon();
        if (isWarning)
        {
            WarnIcon.DOKill();
            // Restored at full opacity at once rather than faded in.
            WarnIcon.color = new Color(1, 1, 1, 1);
        }
    }

    public void UpdateState(bool isBpmPaused)
    {
        if (!isStarted)
            return;

        // Acts only on a change: it pauses when the flag turns on while working, and resumes when
        // the flag turns off while paused.
        if (isBpmPaused && isWorking)
        {
            PauseWorking();
        }

        if (!isBpmPaused && !isWorking)
        {
            StartWorking();
        }
    }

    public void Stop()
    {
        // StopWarning runs first and clears isWarning, so PauseWorking skips its warn-icon branch.
        StopWarning();
        PauseWorking();
    }
}
