/*
 * Accumulates time while the tool rests on an enabled hovered collider and raises completion after
 * a set number of full stays. Hovering snaps the tool onto that collider, turns off dragging and
 * starts an optional looping sound. Each frame, Update adds elapsed time and reports progress
 * through OnTimeProcess while the tool is in place and not done. Hover-out or the end of a drag
 * clears the collider, resets all progress and stops the looping sound, so every stay must be
 * continuous.
 */
using System;
using UnityEngine;

/// <summary>
/// 这个是类似于听诊器
/// 必须放在场景中，且不能离开指定collider
/// 累计停留时间，并有完成事件
/// </summary>
public class StayTool : CollisionTriggerTool
{
    /// <summary>
    /// Receives fractional progress from 0 up to 1 on each tracked frame; exactly 1 is sent on the
    /// frame a stay completes.
    /// </summary>
    public Action<float> OnTimeProcessAction;

    public int stayCount = 1;
    public float stayTime = 1;
    public string toolInSoundPath = string.Empty;
    public bool toolInSoundLoop = true;
    public string toolDoneSoundPath = string.Empty;

    private bool m_isToolInPlace;
    private bool m_isToolDone;
    private int m_stayCount;
    private float m_stayTime;
    private Collider2D m_currentCollider;
    private string m_toolInSoundId = string.Empty;

    public bool isToolInPlace
    {
        get { return m_isToolInPlace; }
    }
    public Collider2D currentCollider
    {
        get
        {
            return m_currentCollider;
        }
        set
        {
            m_currentCollider = value;
        }
    }
    /// <summary>
    /// Example with stayTime 1 and stayCount 2: after about 1s the timer resets, the count becomes
    /// 1 and progress 1 is sent; after about 2s the count reaches 2, toolDone sets the done flag
    /// and ticking stops. Any overshoot past stayTime is dropped because the timer is set to 0
    /// rather than reduced.
    /// </summary>
    protected virtual void Update()
    {
        if (!m_isToolDone && m_isToolInPlace)
        {
            m_stayTime += Time.deltaTime;
            if (m_stayTime >= stayTime)
            {
                m_stayTime = 0;
                m_stayCount++;
                OnTimeProcess(1);
                oneTimeDone();
                if (m_stayCount == stayCount)
                {
                    toolDone();
                }
            }
            else
            {
                OnTimeProcess(m_stayTime / stayTime);
            }
        }
    }

    protected override void Start()
    {
        base.Start();
        resetTool();
    }

    /// <summary>
    /// Only the first enabled collider in the array is considered; if the tool is already in place
    /// the loop still stops there, so the current collider is kept.
    /// </summary>
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (Collider2D col in hoverObjs)
        {
            if (col.enabled)
            {
                if (canToolInPlace())
                {
                    m_currentCollider = col;
                    toolInPlace(col.transform.position);
                }
                break;
            }
        }
    }
    protected override void OnToolHoverOut()
    {
        toolLeavePlace();
    }
    protected override void OnDragToolEnd(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        toolLeavePlace();
    }
    protected virtual bool canToolInPlace()
    {
        if (!m_isToolInPlace)
        {
            return true;
        }
        return false;
    }
    protected virtual void toolInPlace(Vector3 colliderPos)
    {
        m_isToolInPlace = true;
        // The sound starts only when no id is held, so repeated hovers do not stack loops; the
        // returned id is kept so toolLeavePlace can stop it.
        if (m_toolInSoundId.Equals(string.Empty) && !toolInSoundPath.Equals(string.Empty))
        {
            m_toolInSoundId = AudioManager.Instance.PlayMusic(toolInSoundPath, 1, toolInSoundLoop, false, true);
        }

        transform.position = colliderPos;

        // With dragging off and auto-return off, the tool stays on the collider while time
        // accumulates.
        drag.enabled = false;
        drag.releaseAutoBack = false;
    }
    protected virtual void toolLeavePlace()
    {
        m_isToolInPlace = false;
        m_currentCollider = null;
        // Clearing progress here also clears the done flag, so after leaving, the tool can
        // complete again from zero.
        resetTool();
        if (!m_toolInSoundId.Equals(string.Empty))
        {
            AudioManager.Instance.StopMusicByGUID(m_toolInSoundId);
            m_toolInSoundId = string.Empty;
        }
    }
    protected virtual void oneTimeDone()
    {

    }
    protected virtual void OnTimeProcess(float percent)
    {
        if (OnTimeProcessAction != null)
        {
            OnTimeProcessAction(percent);
        }
    }
    /// <summary>
    /// The done sound plays once per completion because Update stops calling in once the flag is
    /// set.
    /// </summary>
    protected virtual void toolDone()
    {
        m_isToolDone = true;
        AudioManager.Instance.PlaySoundEffect(toolDoneSoundPath);
    }
    protected void resetTool()
    {
        m_isToolDone = false;
        m_stayTime = 0;
        m_stayCount = 0;
    }
}
