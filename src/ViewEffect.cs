/*
 * Turns UIEffect into a popup. It drops in from 9 units above its current position with an OutBack
 * ease, while an optional mask fades from transparent to half opacity. Hiding fades the mask out,
 * shrinks the view to zero and destroys its GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG;

public class ViewEffect : UIEffect
{
    public Image mask;

    /// <summary>
    /// Awake runs before the base Start, so these forced settings are already in place when the
    /// positions are computed.
    /// </summary>
    void Awake()
    {
        autoShow = false;
        disAppearAffterEffect = false;
        appearDirection = AppearDirection.Up;
        targetType = TargetType.CURRENT;
        appearOffset = 9;
        tweenTime = 0.8f;
    }

    protected override void Start()
    {
        base.Start();
        if(mask != null)
        {
            var color = mask.color;
            color.a = 0;
            mask.color = color;
        }
    }

    public override void show()
    {
        if(mask != null)
        {
            mask.DOFade(0.5f, 0.25f);
        }
        // targetPos was computed in world space by the base class, so the move is in world space.
        effectTarget.DOMove(targetPos, tweenTime).SetEase(Ease.OutBack).SetDelay(delay).OnStart(delegate ()
        {
            showStart();
        }).OnComplete(delegate ()
        {
            showEnd();
        });
    }

    public override void disAppear()
    {
        disAppearStart();
        if (mask != null)
        {
            mask.DOFade(0, 0.25f);
        }
        effectTarget.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(delegate ()
        {
            disAppearEnd();
            Destroy(gameObject);
        });
    }
}
