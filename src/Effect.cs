/*
 * Base for UI effects with overridable show and disappear steps, optional delays, and four events
 * that subclasses raise. While enabled, each instance listens for the global message broadcast by
 * DisAppearUI. Unless showDisAppearEffect is off, it then runs disAppear after disappearDelay.
 */
using System.Collections;
using UnityEngine;
using System;

public class Effect:MonoBehaviour
{
    public const string EVENT_UI_DISAPPEAR_EFFECT = "event_ui_disappear_effect";
    public Transform effectTarget;
    public float delay = 0f;
    public float disappearDelay;
    public bool autoShow = true;
    public bool showDisAppearEffect = true;
    public event Action OnShowStart;
    public event Action OnShowEnd;
    public event Action OnDisAppearStart;
    public event Action OnDisAppearEnd;

    /// <summary>
    /// Listening only while enabled means disabled effects ignore the broadcast.
    /// </summary>
    protected virtual void OnEnable()
    {
        Messenger.AddListener(EVENT_UI_DISAPPEAR_EFFECT, OnDisAppear);
    }
    protected virtual void OnDisable()
    {
        Messenger.RemoveListener(EVENT_UI_DISAPPEAR_EFFECT, OnDisAppear);
    }

    public static void DisAppearUI()
    {
        Messenger.DispatchEvent(EVENT_UI_DISAPPEAR_EFFECT);
    }

    void OnDisAppear()
    {
        if (!showDisAppearEffect)
        {
            return;
        }
        delayDisAppear(disappearDelay);
    }

    protected virtual void Start()
    {

    }


    /// <summary>
    /// The base versions of show and disAppear do nothing; subclasses supply the behaviour.
    /// </summary>
    public virtual void show()
    {

    }

    /// <summary>
    /// Delays of 0.01 s or less run show immediately within this call; longer delays wait in a
    /// coroutine.
    /// </summary>
    public void delayShow(float time)
    {
        if (time>0.01)
            StartCoroutine(doDelayShow(time));
        else
            show();
    }

    private IEnumerator doDelayShow(float time)
    {
        yield return new WaitForSeconds(time);
        show();
    }


    public virtual void disAppear()
    {

    }

    public void delayDisAppear(float time)
    {
        if (time > 0.01)
            StartCoroutine(doDelayDisAppear(time));
        else
            disAppear();
    }

    private IEnumerator doDelayDisAppear(float time)
    {
        yield return new WaitForSeconds(time);
        disAppear();
    }

    /// <summary>
    /// Each raiser checks for subscribers before invoking, so a call with none attached does
    /// nothing.
    /// </summary>
    protected void showStart()
    {
        if (OnShowStart !=null)
        {
            OnShowStart();
        }
    }

    protected void showEnd()
    {
        if (OnShowEnd != null)
        {
            OnShowEnd();
        }
    }

    protected void disAppearStart()
    {
        if (OnDisAppearStart != null)
        {
            OnDisAppearStart();
        }
    }

    protected void disAppearEnd()
    {
        if (OnDisAppearEnd != null)
        {
            OnDisAppearEnd();
        }
    }
}
