using UnityEngine;

/// <summary>
/// On a paint canvas: records which check points a stroke has passed near; the painting is
/// complete when every check point was painted.
/// </summary>
public class PaintCompleteChecker : MonoBehaviour
{
    public ScribbleCheckData checkData = new ScribbleCheckData();
    /// <summary>How near a stroke point must come to a check point, in the check points' units.</summary>
    public float paintRadius = 30f;

    private bool[] m_painted = new bool[0];

    /// <summary>True once every check point was painted (never with no check points).</summary>
    public bool isComplete
    {
        get
        {
            if (m_painted.Length == 0)
            {
                return false;
            }
            foreach (bool painted in m_painted)
            {
                if (!painted)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public void ClearPaint()
    {
        m_painted = new bool[checkData.checkPoints.Count];
    }

    public void Paint(Vector2 point)
    {
        if (m_painted.Length != checkData.checkPoints.Count)
        {
            ClearPaint();
        }
        for (int i = 0; i < m_painted.Length; i++)
        {
            if (!m_painted[i] && Vector2.Distance(point, checkData.checkPoints[i]) <= paintRadius)
            {
                m_painted[i] = true;
            }
        }
    }
}
