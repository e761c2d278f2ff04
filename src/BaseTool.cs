using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A surgery tool on the tools plate: a uGUI image dragged by its UGUIDrag onto its colliders.
/// The drag's events come here as the virtual OnDragTool... hooks; finishTool reports the tool done.
/// </summary>
public class BaseTool : MonoBehaviour
{
    private const string EVENT_TOOL_DONE = "event_tool_done";

    /// <summary>Key of the tool in the level's check list; the object's name when empty.</summary>
    public string toolName;
    /// <summary>Where the tool goes; read at each check, so it may be replaced at any time.</summary>
    public Collider2D[] colliders = new Collider2D[0];
    /// <summary>Arrow prefab for the indicators; null means the default "ToolTips" prefab.</summary>
    public ToolTips toolTipsPrefab;

    public event Action<BaseTool> OnFinished;
    /// <summary>Asked at begin drag; any false answer refuses the drag.</summary>
    public event Func<BaseTool, bool> toolEnableCheckHandler;

    protected UGUIDrag m_drag;

    private bool m_isFinished;
    private bool m_isShowingIndicators;

    /// <summary>The tool's UGUIDrag, found (or added) on first use, so it is there before Awake.</summary>
    public UGUIDrag drag
    {
        get
        {
            if (m_drag == null)
            {
                m_drag = GetComponent<UGUIDrag>();
                if (m_drag == null)
                {
                    m_drag = gameObject.AddComponent<UGUIDrag>();
                }
                m_drag.dragEnableCheck = CanDrag;
                m_drag.OnBeginDragAction += OnDragBegin;
                m_drag.OnDragAction += OnDragTool;
                m_drag.OnDragMovedAction += OnDragToolMoved;
                m_drag.OnEndDragAction += OnDragEnd;
                m_drag.OnTweenOverAction += OnDragToolTweenOver;
            }
            return m_drag;
        }
    }

    protected virtual void Awake()
    {
        if (string.IsNullOrEmpty(toolName))
        {
            toolName = gameObject.name;
        }
        m_drag = drag;
    }

    protected virtual void Start()
    {
    }

    protected virtual void OnDisable()
    {
        // A tool hidden in the middle of a drag takes its arrows with it.
        if (m_isShowingIndicators && Indicators.HasInstance)
        {
            removeIndicators();
        }
        m_isShowingIndicators = false;
    }

    /// <summary>
    /// Reports the tool done: OnFinished at once, then "event_tool_done". Works on an inactive
    /// tool. A finished tool ignores further calls until ResetStatus.
    /// </summary>
    public void finishTool()
    {
        if (m_isFinished)
        {
            return;
        }
        m_isFinished = true;
        if (m_isShowingIndicators && Indicators.HasInstance)
        {
            removeIndicators();
        }
        m_isShowingIndicators = false;
        if (OnFinished != null)
        {
            OnFinished(this);
        }
        Messenger.DispatchEvent<BaseTool>(EVENT_TOOL_DONE, this);
    }

    /// <summary>An arrow at each enabled, active collider, its direction chosen by ToolTips.</summary>
    public virtual void showIndicators()
    {
        foreach (Collider2D col in colliders)
        {
            if (col != null && col.enabled && col.gameObject.activeInHierarchy)
            {
                Indicators.Instance.showIndicator(col.bounds.center, col.gameObject.name, toolTipsPrefab);
            }
        }
    }

    public void removeIndicators()
    {
        m_isShowingIndicators = false;
        Indicators.Instance.removeIndicators();
    }

    /// <summary>
    /// Tools are not sold one by one (the level lock gates them), so a tool stays usable.
    /// </summary>
    public void lockTool(MiniShopController.ShopType shopType)
    {
    }

    /// <summary>For a replay: the tool can be finished again and is draggable and touchable.</summary>
    public void ResetStatus()
    {
        m_isFinished = false;
        drag.canDrag = true;
        SetDragEnable(true);
        SetTouchEnable(true);
    }

    /// <summary>The level is over: no more dragging, no arrows left.</summary>
    public void OnLevelDone()
    {
        SetDragEnable(false);
        if (m_isShowingIndicators && Indicators.HasInstance)
        {
            removeIndicators();
        }
        m_isShowingIndicators = false;
    }

    protected void SetDragEnable(bool enable)
    {
        drag.enabled = enable;
    }

    /// <summary>Whether the tool's image takes touches (its raycastTarget).</summary>
    protected void SetTouchEnable(bool enable)
    {
        Graphic graphic = GetComponent<Graphic>();
        if (graphic != null)
        {
            graphic.raycastTarget = enable;
        }
    }

    /// <summary>Called at begin drag after the arrows are shown.</summary>
    protected virtual void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
    }

    /// <summary>Called at each drag step before dragTarget moves to drag.dragTargetWorldPos.</summary>
    protected virtual void OnDragTool(UGUIDrag drag, PointerEventData eventData)
    {
    }

    /// <summary>Called at each drag step after dragTarget has moved.</summary>
    protected virtual void OnDragToolMoved(UGUIDrag drag, PointerEventData eventData)
    {
    }

    protected virtual void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
    }

    protected virtual void OnDragToolTweenOver(UGUIDrag drag)
    {
    }

    /// <summary>The enabled, active colliders (in array order) that contain the point.</summary>
    protected Collider2D[] OverlapColliders(Vector3 point)
    {
        List<Collider2D> hits = new List<Collider2D>();
        if (colliders != null)
        {
            foreach (Collider2D col in colliders)
            {
                if (col != null && col.enabled && col.gameObject.activeInHierarchy && col.OverlapPoint(point))
                {
                    hits.Add(col);
                }
            }
        }
        return hits.ToArray();
    }

    private bool CanDrag(UGUIDrag drag)
    {
        if (toolEnableCheckHandler != null)
        {
            foreach (Func<BaseTool, bool> check in toolEnableCheckHandler.GetInvocationList())
            {
                if (!check(this))
                {
                    return false;
                }
            }
        }
        return true;
    }

    private void OnDragBegin(UGUIDrag drag, PointerEventData eventData)
    {
        showIndicators();
        m_isShowingIndicators = true;
        OnDragToolBegin(drag, eventData);
    }

    private void OnDragEnd(UGUIDrag drag, PointerEventData eventData)
    {
        OnDragToolEnd(drag, eventData);
        if (m_isShowingIndicators)
        {
            removeIndicators();
        }
    }
}
