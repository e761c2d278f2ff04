/*
 * Moves a transform between a target position and an offset appear position with DOTween. Start
 * uses its own transform when effectTarget is unset, takes the target from the current position or
 * a screen anchor plus a parent-scaled offset, derives the appear point from it, snaps the object
 * there and shows it after the delay when autoShow is set. show tweens to the target, with an
 * optional small overshoot. disAppear tweens back to the appear point, or past the target on the
 * opposite side, and can then deactivate the object. Subclasses read both positions through
 * protected getters.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG;

public class UIEffect : Effect
{
    public enum AppearDirection
    {
        None,
        Left,
        Right,
        Center,
        Up
    }
    public enum DisAppearType
    {
        None,
        AppearPoint,
        OppositeAppearPoint
    }
    public enum TargetType
    {
        None,
        CURRENT,
        CENTER,
        TOP,
        BOTTOM,
        LEFT,
        RIGHT,
        TOP_LEFT,
        TOP_RIGHT,
        BOTTOM_LEFT,
        BOTTOM_RIGHT
    }
    public DisAppearType disAppearType = DisAppearType.AppearPoint;
    public AppearDirection appearDirection;
    public TargetType targetType;

    public Vector2 targetOffset = Vector2.zero;

    /// <summary>
    /// The distance in world units between the appear point and the target, measured along the
    /// chosen direction.
    /// </summary>
    public float appearOffset = 1;

    public Ease easeShow = Ease.InBack;
    public Ease easeDisappear;

    public float tweenTime = 0.5f;
    public float tweenTimeDisappear = 0.5f;
    public bool disAppearAffterEffect = true;
    public bool showMoveBackEffect = false;

    private Vector3 m_targetPos;
    private Vector3 m_appearPos;
    protected Vector3 targetPos { get { return m_targetPos; } }
    protected Vector3 appearPos { get { return m_appearPos; } }

    protected override void Start()
    {
        if (effectTarget == null)
        {
            effectTarget = transform;
        }
        m_targetPos = getTargetPosition();
        m_appearPos = getAppearPosition(m_targetPos);
        effectTarget.position = m_appearPos;
        if (autoShow)
        {
            delayShow(delay);
        }
    }

    Vector3 getAppearPosition(Vector3 targetPos)
    {
        // Example: with a target x of 2 and an offset of 1, Left appears at x 1 and Right at x 3.
        // Center zeroes x and y but keeps z, and None appears right on the target.
        Vector3 tempPos = targetPos;
        switch (appearDirection)
        {
            case AppearDirection.Left:
                tempPos.x = targetPos.x - appearOffset;
                break;
            case AppearDirection.Right:
                tempPos.x = targetPos.x + appearOffset;
                break;
            case AppearDirection.Center:
                tempPos.x = 0;
                tempPos.y = 0;
                break;
            case AppearDirection.Up:
                tempPos.y = targetPos.y + appearOffset;
                break;
        }
        return tempPos;
    }

    Vector3 getTargetPosition()
    {
        // Both None and CURRENT keep the object's present world position.
        Vector3 tempPos = effectTarget.position;
        switch (targetType)
        {
            case TargetType.CURRENT:
                tempPos = effectTarget.position;
                break;
            case TargetType.CENTER:
                tempPos = Native2dScreenUtil.GetScreenCenter();
                break;
            case TargetType.TOP:
                tempPos = Native2dScreenUtil.GetScreenTopCenter();
                break;
            case TargetType.BOTTOM:
                tempPos = Native2dScreenUtil.GetScreenBottomCenter();
                break;
            case TargetType.LEFT:
                tempPos = Native2dScreenUtil.GetScreenMiddleLeft();
                break;
            case TargetType.RIGHT:
                tempPos = Native2dScreenUtil.GetScreenMiddleRight();
                break;
            case TargetType.TOP_LEFT:
                tempPos = Native2dScreenUtil.GetScreenTopLeft();
                break;
            case TargetType.TOP_RIGHT:
                tempPos = Native2dScreenUtil.GetScreenTopRight();
                break;
            case TargetType.BOTTOM_LEFT:
                tempPos = Native2dScreenUtil.GetScreenBottomLeft();
                break;
            case TargetType.BOTTOM_RIGHT:
                tempPos = Native2dScreenUtil.GetScreenBottomRight();
                break;
        }

        float offsetScaleX = 1;
        float offsetScaleY = 1;
        // The offset is scaled by the parent's local scale; for example, a targetOffset x of 0.5
        // under a parent scaled 2 moves the target by 1. z always comes from effectTarget.
        if (transform.parent)
        {
            offsetScaleX = transform.parent.localScale.x;
            offsetScaleY = transform.parent.localScale.y;
        }
        tempPos.x = tempPos.x + targetOffset.x * offsetScaleX;
        tempPos.y = tempPos.y + targetOffset.y * offsetScaleY;
        tempPos.z = effectTarget.position.z;
        return tempPos;

    }


    public override void show()
    {
        effectTarget.gameObject.SetActive(true);
        showStart();
        if (showMoveBackEffect)
        {
            // The overshoot goes 10% of the travel past the target. With appear (0,9) and target
            // (0,0), diff is (0,-9), so the object dips to (0,-0.9) in 0.2 s and returns in 0.1 s.
            Vector3 diff = m_targetPos - m_appearPos;
            Vector3 secondPos = m_targetPos + new Vector3(diff.x * 0.1f, diff.y * 0.1f, 0);

            Sequence ss = DOTween.Sequence();
            ss.Append(effectTarget.DOMove(m_targetPos, tweenTime).SetEase(easeShow));
            ss.Append(effectTarget.DOMove(secondPos, 0.2f));
            ss.Append(effectTarget.DOMove(m_targetPos, 0.1f));
            ss.SetDelay(delay).Play().OnComplete(delegate () { showEnd(); });
        }
        else
        {
            effectTarget.DOMove(m_targetPos, tweenTime).SetEase(easeShow).SetDelay(delay).OnComplete(delegate ()
            {
                showEnd();
            });
        }
    }

    public override void disAppear()
    {
        disAppearStart();
        Vector3 disAppearPos = getDisAppearPosition(m_appearPos, m_targetPos);
        effectTarget.DOMove(disAppearPos, tweenTimeDisappear).SetEase(easeDisappear).
            OnComplete(delegate ()
            {
                // When this flag is false, neither disAppearEnd nor deactivation happens, and the
                // object stays visible at the disappear point.
                if (disAppearAffterEffect)
                {
                    disAppearEnd();
                    effectTarget.gameObject.SetActive(false);
                }
             });
    }

    Vector3 getDisAppearPosition(Vector3 appearPos, Vector3 targetPos)
    {
        // With None the object tweens to where it already is.
        Vector3 tempPos = effectTarget.position;
        switch (disAppearType)
        {
            case DisAppearType.AppearPoint:
                tempPos = appearPos;
                break;
            case DisAppearType.OppositeAppearPoint:
                // Mirrors the appear point across the target; appear x 1 and target x 2 give an
                // exit at x 3.
                Vector3 diff = targetPos - appearPos;
                tempPos = targetPos + diff;
                break;
        }
        return tempPos;
    }

}
