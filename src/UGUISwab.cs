/*
 * Forwards the UI drag begin, move and end callbacks to subscribed events, passing itself and the
 * pointer data. For the length of a drag it turns off raycasting on the Graphic of the same object
 * and turns it back on after the end handlers run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UGUISwab : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    private void Start()
    {

    }

    public event Action<UGUISwab, PointerEventData> OnBeginDragAction;
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (OnBeginDragAction != null)
        {
            OnBeginDragAction(this, eventData);
        }

        // With raycasting off, pointer hits during the drag reach whatever lies under the swab;
        // begin handlers have already run by this point.
        GetComponent<UnityEngine.UI.Graphic>().raycastTarget = false;
    }

    public event Action<UGUISwab, PointerEventData> OnDragAction;
    public void OnDrag(PointerEventData eventData)
    {
        if (OnDragAction != null)
        {
            OnDragAction(this, eventData);
        }
    }

    public event Action<UGUISwab, PointerEventData> OnEndDragAction;
    public void OnEndDrag(PointerEventData eventData)
    {
        if (OnEndDragAction != null)
        {
            OnEndDragAction(this, eventData);
        }

        GetComponent<UnityEngine.UI.Graphic>().raycastTarget = true;
    }
}
