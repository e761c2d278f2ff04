/*
 * Simulates a blood pressure cuff. Each tap on the pump plays a sound and a one-second pump
 * sprite, and only once ClickCount taps have been made does it count two readouts up on five digit
 * sprites. After the readout it moves BloodPressureDragTool onto the S3 digit, calls its
 * finishTool and deactivates itself. Earlier taps re-enable the pump and show a finger hint if
 * none is held.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityToolbag;
using Random = UnityEngine.Random;

public class BloodPressureTool : CacheBehaviour
{
    [HideInInspector] public SpriteTouch ClickPart;
    /// <summary>
    /// Number of taps needed before the readout; with the default of 5, taps one to four only
    /// animate the pump.
    /// </summary>
    public int ClickCount = 5;
    public SpriteRenderer S1;
    public SpriteRenderer S2;
    public SpriteRenderer S3;
    public SpriteRenderer S4;
    public SpriteRenderer S5;
    public CollisionEnterTool BloodPressureDragTool;
    public Action OnFinished;

    protected FingerTips m_finger;
    private int mTapCount;

    void Awake()
    {
        ClickPart = GetComponent<SpriteTouch>();
        ClickPart.onClick.AddListener(() =>
        {
            // Cancels any tap coroutine still running, so each tap restarts from the pump
            // animation.
            StopAllCoroutines();
            StartCoroutine(ClickProgressCorotine());
        });
    }

    IEnumerator ClickProgressCorotine()
    {
        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_InflateAirPump);
        mTapCount += 1;
        // The pump stays unclickable during the one-second animation and, on the final tap, until
        // the object is deactivated.
        ClickPart.enabled = false;

        ClickPart.GetComponent<SpriteRenderer>().sprite = SpriteManager.GetSprite("blood_pressure_meter_3");
        yield return new WaitForSeconds(1);
        ClickPart.GetComponent<SpriteRenderer>().sprite = SpriteManager.GetSprite("blood_pressure_meter_2");
        // The readout starts on the ClickCount-th tap and then gives exactly 112/80.
        if (mTapCount >= ClickCount)
        {
            var target1 = mTapCount == ClickCount ? 112 : Random.Range(100, 120);
            var target2 = mTapCount == ClickCount ? 80 : Random.Range(70, 90);

            var time = 2f;
            int index = 0;
            int ind = 0;

            // This systolic tween is not awaited; it runs alongside the diastolic one, and both
            // last two seconds, so they finish together. For 112, S1 to S3 show 1, 1 and 2.
            DOTween.To(() => index, t => { index = t; }, target1, time)
                .OnUpdate(() =>
                {
                    S1.sprite = SpriteManager.GetSprite("hemanalysis" + index / 100);
                    S2.sprite = SpriteManager.GetSprite("hemanalysis" + (index - (index / 100) * 100) / 10);
                    S3.sprite = SpriteManager.GetSprite("hemanalysis" + index % 10);
                });

            yield return DOTween.To(() => ind, t => { ind = t; }, target2, time)
                .OnUpdate(() =>
                {
                    // Only tens and ones are shown for the second value; for 80, S4 shows 8 and S5
                    // shows 0.
                    S4.sprite = SpriteManager.GetSprite("hemanalysis" + (ind - (ind / 100) * 100) / 10);
                    S5.sprite = SpriteManager.GetSprite("hemanalysis" + ind % 10);
                }).WaitForCompletion();

            yield return new WaitForSeconds(1);

            BloodPressureDragTool.transform.position = S3.transform.position;
            BloodPressureDragTool.finishTool();
            gameObject.SetActive(false);
        }
        else
        {
            ClickPart.enabled = true;
            if (m_finger == null)
            {
                m_finger = FingerTips.Create();
                m_finger.showScale(ClickPart.transform.position, Vector3.one, Vector3.one * 0.7f, 0.3f);
            }
        }
    }

    IEnumerator Start()
    {
        if (m_finger == null)
        {
            m_finger = FingerTips.Create();
            m_finger.showScale(ClickPart.transform.position, Vector3.one, Vector3.one * 0.7f, 0.3f);
        }

        yield return null;
    }
}
