/*
 * Slides the tool tray in and out by tweening its local Y with DOTween. Start moves the tray 400
 * units below its scene position; PopTools tweens to Y 200 and HideTools to Y -400. During each
 * move a touch-blocking layer is active, and it is switched off together with the OnPopTools or
 * OnHideTools event only when the tween, including its delay, completes.
 */
using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 弹出和收回工具盘
/// </summary>
public class ToolsPlate : MonoBehaviour
{
    /// <summary>
    /// Used as a relative offset in Start but as an absolute Y in HideTools and hideImediately.
    /// </summary>
    const int HidePos = -400;

    public Transform touchBlockLayer;

    private int mOriginalPos = 200;

    void Start()
    {
        transform.localPosition = transform.localPosition + new Vector3(0, HidePos, 0);
    }

    /// <summary>
    /// 工具盘弹出完毕事件
    /// </summary>
    public event Action OnPopTools;
    /// <summary>
    /// 工具盘隐藏事件
    /// </summary>
    public event Action OnHideTools;

    /// <summary>
    /// 工具盘弹出动作
    /// </summary>
    /// <param name="delay"></param>
    public void PopTools(float delay = 0.5f)
    {
        touchBlockLayer.gameObject.SetActive(true);
        // OutBack overshoots past Y 200 and settles back, giving the pop a bounce.
        transform.DOLocalMoveY(mOriginalPos, 1).SetEase(DG.Tweening.Ease.OutBack).SetDelay(delay).OnComplete(() =>
        {
            touchBlockLayer.gameObject.SetActive(false);
            if (OnPopTools != null) OnPopTools();
        });
        AudioManager.Instance.PlaySoundEffect("UI/RopeSwing", 1, 0.5f);
    }
    /// <summary>
    /// 工具盘收回动作
    /// </summary>
    /// <param name="delay"></param>
    public void HideTools(float delay = 0)
    {
        touchBlockLayer.gameObject.SetActive(true);
        transform.DOLocalMoveY(HidePos, 1).SetDelay(delay).OnComplete(() =>
        {
            touchBlockLayer.gameObject.SetActive(false);
            if (OnHideTools != null) OnHideTools();
        });
        AudioManager.Instance.PlaySoundEffect("UI/RopeSwing", 1, delay);
    }

    public void hideImediately()
    {
        // Unlike the tweens, this also sets X to 200 and moves instantly, raising no event.
        transform.localPosition = new Vector3(mOriginalPos, HidePos, transform.localPosition.z);
    }

    public void SetBlock(bool canUse)
    {
        // Passing true hides the block layer so touches reach the tray; false shows it and blocks
        // them.
        touchBlockLayer.gameObject.SetActive(!canUse);
    }
}
