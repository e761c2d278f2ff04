/*
 * Level button that stores a locked flag and shows the lock or unlock sprite on its UI Image to
 * match.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelInfo : MonoBehaviour {

	public int levelId;
	public Sprite lockSprite;
	public Sprite unlockSprite;
	private bool m_locked = true;
	public bool Locked{ get { return m_locked; } }

	// Use this for initialization
	void Start () {
        
    }
	/// <summary>
	/// Needs an Image on the same GameObject.
	/// </summary>
	public void showLocked(bool islock){
		m_locked = islock;
		GetComponent<UnityEngine.UI.Image> ().sprite = m_locked ? lockSprite : unlockSprite;
	}
}
