using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Shows the ToolTips arrows that point where a tool goes, and removes them all. Created on first
/// use in the current scene, so its arrows go away with the scene.
/// </summary>
public class Indicators : MonoBehaviour
{
    private static Indicators s_instance;

    private readonly List<ToolTips> m_arrows = new List<ToolTips>();

    public static Indicators Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new GameObject("[Indicators]").AddComponent<Indicators>();
            }
            return s_instance;
        }
    }

    /// <summary>True while an Indicators object exists (Instance would not create one).</summary>
    public static bool HasInstance
    {
        get { return s_instance != null; }
    }

    void Awake()
    {
        if (s_instance == null)
        {
            s_instance = this;
        }
    }

    /// <summary>
    /// An arrow at pos facing dir, named name; prefab null means the "ToolTips" arrow prefab.
    /// </summary>
    public void showIndicator(Vector3 pos, string name, ToolTips.Direction dir, ToolTips prefab)
    {
        CreateArrow(prefab).showIndicator(pos, dir, name);
    }

    /// <summary>
    /// An arrow beside pos whose direction ToolTips works out from the target's place on screen.
    /// </summary>
    public void showIndicator(Vector3 pos, string name, ToolTips prefab)
    {
        CreateArrow(prefab).showIndicator(pos, name);
    }

    public void removeIndicators()
    {
        foreach (ToolTips arrow in m_arrows)
        {
            if (arrow != null)
            {
                arrow.transform.DOKill();
                Destroy(arrow.gameObject);
            }
        }
        m_arrows.Clear();
    }

    private ToolTips CreateArrow(ToolTips prefab)
    {
        if (prefab == null)
        {
            prefab = Resources.Load<ToolTips>("ToolTips");
        }
        ToolTips arrow = prefab != null
            ? Instantiate(prefab)
            : new GameObject("ToolTips").AddComponent<ToolTips>();
        arrow.transform.SetParent(transform);
        m_arrows.Add(arrow);
        return arrow;
    }
}
