/*
 * Moves the scissors to two fixed local positions in turn, makes one cut at each, and then calls
 * OnFinished.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityToolbag;

public class ScissorTool : CacheBehaviour
{
    public SpriteRenderer SideA;
    public SpriteRenderer SideB;
    public Action OnFinished;

    /// <summary>
    /// Cut points in parent-local space, visited in order by Start.
    /// </summary>
    public static readonly Vector3[] positions = new[]
    {
        new Vector3(0.7f, 1.337f),
        new Vector3(1.561f, 1.821f),
    };

    IEnumerator Start()
    {
        yield return transform.DOLocalMove(positions[0], 0.5f).WaitForCompletion();
        yield return new WaitForSeconds(0.4f);
        yield return Cut();
        yield return transform.DOLocalMove(positions[1], 0.5f).WaitForCompletion();
        yield return new WaitForSeconds(0.4f);
        yield return Cut();

        if (OnFinished != null)
        {
            OnFinished();
        }
    }

    IEnumerator Cut()
    {
        AudioManager.Instance.PlaySoundEffect("UI/scissor");
        // The blades open together over 0.25 seconds, SideB to -20 degrees and SideA to 24; only
        // SideA is awaited because both tweens share one duration. They hold open for 0.4 seconds
        // before closing to zero.
        SideB.transform.DOLocalRotate(new Vector3(0, 0, -20), 0.25f);
        yield return SideA.transform.DOLocalRotate(new Vector3(0, 0, 24), 0.25f).WaitForCompletion();
        yield return new WaitForSeconds(0.4f);
        SideB.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.25f);
        yield return SideA.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.25f).WaitForCompletion();
    }
}
