/*
 * Animates a blood analyzer: on start it slides in from the right, and on StartGame it lowers the
 * device, grows a blood drop, counts a three-digit readout from 0 to 180 over three seconds,
 * pulses the device, calls OnFinished and deactivates itself. Awake raises Device by the same
 * offset that StartGameCorotine later adds back, so the two steps stay paired.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityToolbag;

public class BloodAnalyzerTool : CacheBehaviour
{
    public SpriteRenderer BloodDrop;
    public Transform Device;
    public SpriteRenderer H;
    public SpriteRenderer T;
    public SpriteRenderer S;
    public Action OnFinished;

    /// <summary>
    /// Awake subtracts this, so Device starts one unit higher (y + 1); StartGameCorotine adds it
    /// back to return Device to its placed position.
    /// </summary>
    private static Vector3 offset = new Vector3(0, -1);

    void Awake()
    {
        BloodDrop.transform.localScale = Vector3.zero;
        Device.transform.localPosition -= offset;
    }

    IEnumerator Start()
    {
        var isFemale = GameData.Instance.CurrentPatientIndex % 2 == 0;

        GetComponent<SpriteRenderer>().sprite = SpriteManager.GetSprite(isFemale ? "hemanalysis_0" : "hemanalysis_1");

        var pos = transform.localPosition;
        // Starts 10 units to the right of its placed position and tweens back there over half a
        // second.
        transform.localPosition += new Vector3(10, 0);

        yield return transform.DOLocalMove(pos, 0.5f).SetEase(Ease.InOutCubic);
    }

    public void StartGame()
    {
        StartCoroutine(StartGameCorotine());
    }

    IEnumerator StartGameCorotine()
    {
        var halfSecond = new WaitForSeconds(0.5f);
        yield return halfSecond;

        yield return Device.transform.DOLocalMove(Device.transform.localPosition + offset, 0.6f).SetEase(Ease.InCubic)
            .WaitForCompletion();
        yield return halfSecond;
        yield return BloodDrop.transform.DOScale(Vector3.one, 0.8f).WaitForCompletion();
        yield return halfSecond;

        int index = 0;
        yield return DOTween.To(() => index, t => { index = t; }, 180, 3)
            .OnUpdate(() =>
            {
                // Digit split of the tweened value: for 137, H shows 1, T shows (137 - 100) / 10 =
                // 3, and S shows 7.
                H.sprite = SpriteManager.GetSprite("hemanalysis" + index / 100);
                T.sprite = SpriteManager.GetSprite("hemanalysis" + (index - (index / 100) * 100) / 10);
                S.sprite = SpriteManager.GetSprite("hemanalysis" + index % 10);
            })
            .WaitForCompletion();
        AudioManager.Instance.PlaySoundEffect("UI/thermometer_normally");
        // Not awaited; the rotation back to zero runs alongside the scale-up.
        Device.DOLocalRotate(Vector3.zero, 0.5f);
        yield return Device.DOScale(1.1f, 0.5f).WaitForCompletion();
        yield return new WaitForSeconds(0.5f);

        if (OnFinished != null)
        {
            OnFinished();
        }

        yield return halfSecond;

        gameObject.SetActive(false);
    }
}
