using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Drags a uGUI tool: dragTarget follows the pointer, and BackPosition tweens it home.
/// Each drag step puts the pointer's world point into dragTargetWorldPos, raises OnDragAction
/// (where the tool may change that point), then moves dragTarget there and raises
/// OnDragMovedAction (where the tool checks its trigger point against its colliders).
/// </summary>
public class UGUIDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public enum DragBackEffect
    {
        /// <summary>Slides back home.</summary>
        TweenPosition,
        /// <summary>Shrinks away, jumps home and grows back.</summary>
        TweenScale,
    }

    private const float BackMoveTime = 0.3f;
    private const float BackScaleTime = 0.15f;

    public bool canDrag = true;
    /// <summary>Releasing the tool sends it home (BackPosition).</summary>
    public bool releaseAutoBack = true;
    /// <summary>The pointer's world point for the current drag step; dragTarget moves there.</summary>
    [HideInInspector] public Vector3 dragTargetWorldPos;

    [SerializeField] private Transform m_dragTarget;
    [SerializeField] private Transform m_triggerPos;

    /// <summary>Asked at begin drag; a false answer refuses the drag.</summary>
    public Func<UGUIDrag, bool> dragEnableCheck;

    public event Action<UGUIDrag, PointerEventData> OnBeginDragAction;
    public event Action<UGUIDrag, PointerEventData> OnDragAction;
    public event Action<UGUIDrag, PointerEventData> OnDragMovedAction;
    public event Action<UGUIDrag, PointerEventData> OnEndDragAction;
    public event Action<UGUIDrag> OnTweenOverAction;

    private bool m_isDragging;
    private bool m_isBacking;
    private bool m_hasHome;
    private Vector3 m_homeLocalPos;
    private Vector3 m_homeScale;

    /// <summary>The object that moves; this object's transform when not set.</summary>
    public Transform dragTarget
    {
        get
        {
            if (m_dragTarget == null)
            {
                m_dragTarget = transform;
            }
            return m_dragTarget;
        }
        set { m_dragTarget = value; }
    }

    /// <summary>The tool's tip, tested against colliders; this object's transform when not set.</summary>
    public Transform triggerPos
    {
        get
        {
            if (m_triggerPos == null)
            {
                m_triggerPos = transform;
            }
            return m_triggerPos;
        }
        set { m_triggerPos = value; }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_isDragging = false;
        if (!enabled || !canDrag || (dragEnableCheck != null && !dragEnableCheck(this)))
        {
            return;
        }
        if (m_isBacking)
        {
            // Picked up again while flying home: the way back is dropped.
            m_isBacking = false;
            dragTarget.DOKill();
            dragTarget.localScale = m_homeScale;
        }
        RememberHome();
        m_isDragging = true;

        // Raycasts are off while dragging, so drop targets under the pointer get the events.
        SetRaycast(false);
        if (OnBeginDragAction != null)
        {
            OnBeginDragAction(this, eventData);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!m_isDragging || !enabled)
        {
            return;
        }
        Vector3 world = Camera.main.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y, 0));
        world.z = dragTarget.position.z;
        dragTargetWorldPos = world;
        if (OnDragAction != null)
        {
            OnDragAction(this, eventData);
        }

        // The tool may have ended the drag inside its callback (disabled, hidden or finished).
        if (!m_isDragging || !enabled || !gameObject.activeInHierarchy)
        {
            return;
        }
        dragTarget.position = dragTargetWorldPos;
        if (OnDragMovedAction != null)
        {
            OnDragMovedAction(this, eventData);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!m_isDragging)
        {
            return;
        }
        m_isDragging = false;
        if (OnEndDragAction != null)
        {
            OnEndDragAction(this, eventData);
        }
        // An image hidden during the drag (a used tool) takes touches again only when its owner
        // turns them back on.
        Graphic graphic = GetComponent<Graphic>();
        if (graphic == null || graphic.enabled)
        {
            SetRaycast(true);
        }
        if (releaseAutoBack && enabled && gameObject.activeInHierarchy)
        {
            BackPosition();
        }
    }

    /// <summary>
    /// Tweens dragTarget home (its place when first dragged), then raises OnTweenOverAction.
    /// The tweens are on dragTarget, so dragTarget.DOKill() stops them (and the event).
    /// </summary>
    public void BackPosition(DragBackEffect effect = DragBackEffect.TweenPosition)
    {
        RememberHome();
        Transform target = dragTarget;
        target.DOKill();
        m_isBacking = true;
        if (effect == DragBackEffect.TweenScale)
        {
            target.DOScale(Vector3.zero, BackScaleTime).OnComplete(() =>
            {
                target.localPosition = m_homeLocalPos;
                target.DOScale(m_homeScale, BackScaleTime).OnComplete(OnBackOver);
            });
        }
        else
        {
            target.DOLocalMove(m_homeLocalPos, BackMoveTime).OnComplete(OnBackOver);
        }
    }

    void OnDisable()
    {
        // A drag cut short by disabling ends here, without the end-drag event. The raycast stays
        // off until the tool's owner turns it on again.
        m_isDragging = false;
    }

    private void OnBackOver()
    {
        m_isBacking = false;
        if (OnTweenOverAction != null)
        {
            OnTweenOverAction(this);
        }
    }

    private void RememberHome()
    {
        if (!m_hasHome)
        {
            m_hasHome = true;
            m_homeLocalPos = dragTarget.localPosition;
            m_homeScale = dragTarget.localScale;
        }
    }

    private void SetRaycast(bool on)
    {
        Graphic graphic = GetComponent<Graphic>();
        if (graphic != null)
        {
            graphic.raycastTarget = on;
        }
    }
}
