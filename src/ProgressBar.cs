using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar from 0 to 1: fills its Image (fillAmount), or scales its bar transform along x.
/// </summary>
public class ProgressBar : MonoBehaviour
{
    /// <summary>A filled Image; when not set, the first child's Image is used if it has one.</summary>
    public Image fill;
    /// <summary>Used when there is no Image: its local x scale is the progress.</summary>
    public Transform bar;

    private float m_progress;

    public float progress
    {
        get { return m_progress; }
        set
        {
            m_progress = value < 0 ? 0 : (value > 1 ? 1 : value);
            if (fill == null && transform.childCount > 0)
            {
                fill = transform.GetChild(0).GetComponent<Image>();
            }
            if (fill != null)
            {
                fill.fillAmount = m_progress;
            }
            else if (bar != null)
            {
                Vector3 scale = bar.localScale;
                scale.x = m_progress;
                bar.localScale = scale;
            }
        }
    }
}
