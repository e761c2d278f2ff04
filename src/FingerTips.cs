using DG.Tweening;
using UnityEngine;

/// <summary>
/// Hint finger that pulses its scale at a world point and removes itself after its pulses.
/// </summary>
public class FingerTips : MonoBehaviour
{
    /// <summary>
    /// Pulses of the four-argument showScale: about 2.4 s at the callers' 0.3 s, so a caller that
    /// checks for a missing finger after a tap shows it again.
    /// </summary>
    public const int DefaultCount = 4;

    public static FingerTips Create()
    {
        FingerTips prefab = Resources.Load<FingerTips>("FingerTips");
        if (prefab == null)
        {
            return new GameObject("FingerTips").AddComponent<FingerTips>();
        }
        return Instantiate(prefab);
    }

    public void showScale(Vector3 worldPos, Vector3 fromScale, Vector3 toScale, float time)
    {
        showScale(worldPos, fromScale, toScale, time, DefaultCount);
    }

    /// <summary>
    /// One pulse goes from fromScale to toScale and back, time each way; after count pulses the
    /// finger is destroyed.
    /// </summary>
    public void showScale(Vector3 worldPos, Vector3 fromScale, Vector3 toScale, float time, int count)
    {
        transform.DOKill();
        transform.position = worldPos;
        transform.localScale = fromScale;
        transform.DOScale(toScale, time).SetLoops(count * 2, LoopType.Yoyo).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }

    void OnDestroy()
    {
        transform.DOKill();
    }
}
