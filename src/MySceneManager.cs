using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes. A load never happens in the frame it is asked for: without a delay the engine
/// loads at the start of the next frame, with one a coroutine on the persistent
/// "[MySceneManager]" object waits first, so the change survives the current scene.
/// </summary>
public class MySceneManager : MonoBehaviour
{
    private static MySceneManager m_instance;

    /// <summary>
    /// The five surgery scenes in level order (GameData keeps the names).
    /// </summary>
    public static string[] LevelScenes
    {
        get { return GameData.SurgeryScenes; }
    }

    public static MySceneManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                GameObject obj = new GameObject("[MySceneManager]");
                DontDestroyOnLoad(obj);
                m_instance = obj.AddComponent<MySceneManager>();
            }
            return m_instance;
        }
    }

    private void Awake()
    {
        if (m_instance != null && m_instance != this)
        {
            Destroy(gameObject);
            return;
        }
        m_instance = this;
    }

    /// <summary>
    /// Loads scene after delay seconds (scaled time). No ad is shown on the way; the transition
    /// and back flags are kept for the callers and do not change the load.
    /// </summary>
    public void replaceSceneNoAds(string scene, bool transition = true, float delay = 0f, bool isBack = false)
    {
        if (string.IsNullOrEmpty(scene))
        {
            return;
        }
        if (delay > 0f)
        {
            StartCoroutine(LoadSceneLater(scene, delay));
        }
        else
        {
            SceneManager.LoadScene(scene);
        }
    }

    private IEnumerator LoadSceneLater(string scene, float delay)
    {
        yield return new WaitForSeconds(delay);
        SceneManager.LoadScene(scene);
    }
}
