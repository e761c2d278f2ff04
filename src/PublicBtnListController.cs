using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The buttons every page shares: quit (raises OnQuit), skip (raises OnSkip) and the check list
/// of the level's tools, one item a tool with a mark shown once the tool is done.
/// </summary>
public class PublicBtnListController : MonoBehaviour
{
    public Button quitButton;
    public Button skipButton;
    public Transform checkList;

    public event Action OnQuit;
    public event Action OnSkip;

    private Dictionary<string, GameObject> m_checkMarks = new Dictionary<string, GameObject>();

    void Awake()
    {
        quitButton.onClick.RemoveAllListeners();
        quitButton.onClick.AddListener(OnClickQuit);
        if (skipButton != null)
        {
            skipButton.onClick.RemoveAllListeners();
            skipButton.onClick.AddListener(OnClickSkip);
            skipButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the list from all tool groups. Each item is named after its tool and holds a
    /// "done" mark, hidden until the tool is done.
    /// </summary>
    public void InitCheckList(List<BaseTool[]> toolsList)
    {
        foreach (GameObject mark in m_checkMarks.Values)
        {
            if (mark != null)
            {
                Destroy(mark.transform.parent.gameObject);
            }
        }
        m_checkMarks.Clear();
        if (checkList == null)
        {
            return;
        }
        foreach (BaseTool[] tools in toolsList)
        {
            foreach (BaseTool tool in tools)
            {
                if (tool == null || string.IsNullOrEmpty(tool.toolName) || m_checkMarks.ContainsKey(tool.toolName))
                {
                    continue;
                }
                GameObject item = new GameObject("check_" + tool.toolName);
                item.transform.SetParent(checkList, false);
                item.AddComponent<Image>();
                GameObject mark = new GameObject("done");
                mark.transform.SetParent(item.transform, false);
                mark.AddComponent<Image>();
                mark.SetActive(false);
                m_checkMarks[tool.toolName] = mark;
            }
        }
    }

    public void UpdateCheckList(string toolName, bool done)
    {
        GameObject mark;
        if (m_checkMarks.TryGetValue(toolName, out mark) && mark != null)
        {
            mark.SetActive(done);
        }
    }

    public void ShowSkip()
    {
        if (skipButton != null)
        {
            skipButton.gameObject.SetActive(true);
        }
    }

    public void HideSkip()
    {
        if (skipButton != null)
        {
            skipButton.gameObject.SetActive(false);
        }
    }

    public void ClearSkipAction()
    {
        OnSkip = null;
    }

    private void OnClickQuit()
    {
        AudioManager.Instance.PlaySoundEffect("UI/button");
        if (OnQuit != null)
        {
            OnQuit();
        }
    }

    private void OnClickSkip()
    {
        AudioManager.Instance.PlaySoundEffect("UI/button");
        if (OnSkip != null)
        {
            OnSkip();
        }
    }
}
