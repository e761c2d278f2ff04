/*
 * Makes a placed tool play a Spine animation on the body part it touches. toolInPlace shows and
 * aligns the animation, snaps the tool onto the collider and stores a stay point that OnDragTool
 * uses to pin small drags. toolLeavePlace hides the animation, and toolDone hides it, locks input
 * and sends the tool back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Spine.Unity;
using DG.Tweening;

/*
    工具点击后，从原位置移动到指定位置，然后工具放置部位，产生帧动画
 */
public class AnimationTool : StayTool
{

    
    public Transform animationTrans;
    public Transform animFixPosition;
    
    public string animationName;
    public bool loop;
    private Vector3 toolStayPos;//工具的停止位置
    public float stayOffset = 0.3f;//停留偏移，工具在 stayOffset 范围内不会被拖动

    protected override void OnDragTool(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragTool(drag, eventData);
        // With stayOffset at 0.3, a gap of 0.2 between the target's position and
        // dragTargetWorldPos pins it to toolStayPos, while a gap of 0.5 lets the drag move it.
        if (isToolInPlace && Vector2.Distance(m_drag.dragTarget.position, this.m_drag.dragTargetWorldPos) < stayOffset)
        {
            m_drag.dragTargetWorldPos = toolStayPos;
        }
    }

    //当工具在某个部位的时候，调用
    protected override void toolInPlace(Vector3 colliderPos)
    {
        base.toolInPlace(colliderPos);
        showAnimation(colliderPos);

        //fixPosition 修正
        Vector3 fixOffset = colliderPos - m_drag.triggerPos.position;
        this.transform.position = new Vector3(this.transform.position.x + fixOffset.x, this.transform.position.y + fixOffset.y, this.transform.position.z);
        // Read after the shift, so the stay point comes from the corrected pose.
        toolStayPos = m_drag.dragTarget.position;
    }

    //当工具离开某个部位的时候，调用
    protected override void toolLeavePlace()
    {
        base.toolLeavePlace();
        hideAnimation();
    }

    void showAnimation(Vector3 colliderPos)
    {
        this.animationTrans.gameObject.SetActive(true);
        SkeletonAnimation anim = this.animationTrans.GetComponent<SkeletonAnimation>();
        // Resetting the pose and clearing tracks keeps an earlier run from carrying into the new
        // one on track 0.
        anim.skeleton.SetToSetupPose();
        anim.state.ClearTracks();
        anim.state.SetAnimation(0, this.animationName, this.loop);
        Vector3 pos = colliderPos;
        // This offset lines animFixPosition up with the collider only if animFixPosition moves
        // together with animationTrans.
        Vector3 fixOffset = pos - this.animFixPosition.position;
        this.animationTrans.position = new Vector3(this.animationTrans.position.x + fixOffset.x, this.animationTrans.position.y + fixOffset.y, this.animationTrans.position.z);
    }
    void hideAnimation()
    {
        this.animationTrans.gameObject.SetActive(false);
    }
    
    
    protected override void toolDone()
    {
        base.toolDone();
        removeIndicators();
        toolLeavePlace();
        SetDragEnable(false);
        SetTouchEnable(false);
        m_drag.BackPosition();
        finishTool();

    }
    protected override void OnDragToolTweenOver(UGUIDrag drag)
    {
        base.OnDragToolTweenOver(drag);
        SetDragEnable(true);
        SetTouchEnable(true);
    }
}
