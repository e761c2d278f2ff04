/*
 * Animates drawing fluid into an injector: after setup, the first click plays a sound, fills
 * Content while pulling Bar down, pulses Bar, and then calls OnFinished.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityToolbag;

public class InjectorTool : MonoBehaviour
{
    public SpriteRenderer Bar;
    public SpriteRenderer Content;

    SpriteTouch mClickArea;
    public Action OnFinished;

    IEnumerator Start()
    {
        mClickArea = GetComponent<SpriteTouch>();
        // Start pose: Bar raised at -0.16, and Content collapsed to zero height at 0.154.
        Bar.transform.SetLocalPosY(-0.16f);
        Content.transform.SetLocalPosY(0.154f);
        Content.transform.SetLocalScaleY(0);

        yield return new WaitForSeconds(0.5f);

        // Clicks are wired only after half a second; the first click starts Extract and turns the
        // area off.
        mClickArea.onClick.AddListener(ClickArea);
    }

    void ClickArea()
    {
        mClickArea.enabled = false;
        StartCoroutine(Extract());
    }

    IEnumerator Extract()
    {
        AudioManager.Instance.PlaySoundEffect("UI/tongs_use");
        // Not awaited; the fill and the bar's half-second move run together.
        Content.transform.DOScaleY(1.55f, 0.5f);
        yield return Bar.transform.DOLocalMoveY(-0.535f, 0.5f).WaitForCompletion();
        yield return Bar.transform.DOScale(1.1f, 0.5f).WaitForCompletion();

        yield return new WaitForSeconds(0.5f);

        if (OnFinished != null)
        {
            OnFinished();
        }
    }
}
