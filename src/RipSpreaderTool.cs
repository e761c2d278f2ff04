/*
 * Runs a rib spreader through the sprite stages "stretching-pliers" 1 to 3: clicks step the stage
 * up while opening and, after StartCloseChest, down while closing. Each click plays a sound and a
 * star effect, shows the new stage and locks clicks for a second. It then either raises OnFinished
 * at stage 3 or 1, or unlocks clicks again.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class RipSpreaderTool : MonoBehaviour
{
    public Action OnFinished;
    public SpriteTouch SpriteTouch;
    private SpriteRenderer mSpriteRenderer;
    /// <summary>
    /// Opening starts at stage 1, so the first click shows stage 2 and re-enables clicks, and the
    /// second shows stage 3 and finishes.
    /// </summary>
    private int mCount = 1;
    private FingerTips m_finger;

    private void Awake()
    {
        mSpriteRenderer = GetComponent<SpriteRenderer>();
        mSpriteRenderer.sprite = SpriteManager.GetSprite("stretching-pliers" + 1);
        SpriteTouch.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlaySoundEffect("UI/button");
            mCount++;
            StartCoroutine(RipSpreaderControll(SpriteTouch, mCount));
        });

        if (m_finger == null)
        {
            m_finger = FingerTips.Create();
            m_finger.showScale(SpriteTouch.transform.position, Vector3.one, Vector3.one * 0.7f, 0.3f);
        }
    }

    IEnumerator RipSpreaderControll(SpriteTouch tool, int tip)
    {
        PlayFinishedEffect();

        tool.enabled = false;
        mSpriteRenderer.sprite = SpriteManager.GetSprite("stretching-pliers" + tip);
        yield return new WaitForSeconds(1);
        // Both ends finish: stage 3 when opening, and stage 1 when closing from 3 through 2.
        if (tip >= 3 || tip <= 1)
        {
            if (OnFinished != null)
            {
                OnFinished();
            }
        }
        else
        {
            tool.enabled = true;
            if (m_finger == null)
            {
                m_finger = FingerTips.Create();
                m_finger.showScale(SpriteTouch.transform.position, Vector3.one, Vector3.one * 0.7f, 0.3f);
            }
        }
    }

    protected void PlayFinishedEffect()
    {
        AudioManager.Instance.PlaySoundEffect("UI/shiny");
        // Loads the "1toolstar" prefab from Resources on every click and places a new copy at the
        // tool.
        var efffect = Instantiate(Resources.Load("1toolstar")) as GameObject;
        efffect.transform.position = transform.position;
    }

    public void StartCloseChest()
    {
        mCount = 3;
        mSpriteRenderer.sprite = SpriteManager.GetSprite("stretching-pliers" + mCount);

        SpriteTouch.enabled = true;
        // Replaces the opening handler, so clicks now count down from 3.
        SpriteTouch.onClick.RemoveAllListeners();
        SpriteTouch.onClick.AddListener(() =>
        {
            mCount--;
            StartCoroutine(RipSpreaderControll(SpriteTouch, mCount));
        });

        if (m_finger == null)
        {
            m_finger = FingerTips.Create();
            m_finger.showScale(SpriteTouch.transform.position, Vector3.one, Vector3.one * 0.7f, 0.3f);
        }
    }
}
