/*
 * Runs a three-press pump minigame. Start slides CatheterSet and then ClickZone into place, and
 * only after that binds ClickZone's click to StartGame. Each accepted press runs
 * StartGameCoroutine, which cycles the pressurizer sprites and uses the shared count to pick a
 * stage that stretches CatheterGasbag and shrinks both cysts. After the third stage, a click on
 * CatheterSet runs OnClickCatheter, which slides the set back to its start position, deactivates
 * this object and invokes OnFinished. The isProcessing flag keeps presses from overlapping.
 */
using UnityEngine;
using System.Collections;
using UnityToolbag;
using DG.Tweening;

public class CatheterTool : CacheBehaviour 
{
	public SpriteRenderer Cyst0;
	public SpriteRenderer Cyst1;
	public Transform      CatheterSet;
	public SpriteRenderer CatheterGrid;
	public SpriteTouch    ClickZone;
	public SpriteRenderer CatheterGasbag;
	
	SpriteRenderer mClickZoneSprite;
	/// <summary>
	/// One cached WaitForSeconds is reused everywhere, and two consecutive yields on it make a
	/// half-second pause.
	/// </summary>
	WaitForSeconds quarterSecond;
	public System.Action OnFinished;
	
	bool isProcessing;
	/// <summary>
	/// Counts accepted presses and selects the stage in the switch below; values above 3 match no
	/// case.
	/// </summary>
	int count;
	FingerTips m_finger = null;
	
	void Awake()
	{
		mClickZoneSprite = ClickZone.GetComponent<SpriteRenderer>();
		quarterSecond = new WaitForSeconds(0.25f);
		
		// These start positions are the points Start tweens from, and OnClickCatheter returns
		// CatheterSet to this same point.
		CatheterSet.transform.localPosition = new Vector3(6.62f, -1.94f);
		ClickZone.transform.localPosition = new Vector3(-10.0f, -3.94f);
	}
	
	IEnumerator Start()
	{
		AudioManager.Instance.PlaySoundEffect("UI/RopeSwing", 1f, 0f, true);
		AudioManager.Instance.PlaySoundEffect("UI/tube_use", 1f, 0.5f, true);
		
		// The slide takes 2 s, then there is a 0.5 s pause, then a 0.5 s slide of the click zone;
		// the listener is added only after all three, so earlier clicks start nothing.
		yield return CatheterSet.DOLocalMove(new Vector3(0.17f, 0.08f), 2.0f).WaitForCompletion();
		yield return quarterSecond;
		yield return quarterSecond;
		
		yield return ClickZone.transform.DOLocalMove(new Vector3(-2.21f, -3.94f), 0.5f).WaitForCompletion();
		ClickZone.onClick.AddListener(StartGame);
		
		// A hint is created only when none is held; the same check guards the hint for
		// CatheterGrid after the third press.
		if(m_finger == null)
		{
			m_finger = FingerTips.Create();
			m_finger.showScale(ClickZone.transform.position, Vector3.one, Vector3.one * 0.7f, 0.3f, 4);
		}
	}
	
	void StartGame()
	{
		// Presses that arrive while a previous press sequence is still running are dropped.
		if(!isProcessing)
		{
			StartCoroutine(StartGameCoroutine());
		}
	}
	
	IEnumerator StartGameCoroutine()
	{
		// The count is raised before the switch, so the first press runs case 1. For example, the
		// third press rotates the gasbag to -1°, scales it to Y 1.0 and scales both cysts to Y 0.
		count ++;
		isProcessing = true;
		
		AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_InflateAirPump, 1f, 0f, true);
		mClickZoneSprite.sprite = SpriteManager.GetSprite("pressurizer1");
		
		yield return quarterSecond;
		
		mClickZoneSprite.sprite = SpriteManager.GetSprite("pressurizer2");
		
		switch(count)
		{
			case 1:
				CatheterGasbag.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -10.0f);
				CatheterGasbag.transform.DOScaleY(0.5f, 0.5f);
				Cyst0.transform.DOScaleY(0.75f, 0.5f);
				Cyst1.transform.DOScaleY(0.75f, 0.5f);
				break;
			case 2:
				CatheterGasbag.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -4.6f);
				CatheterGasbag.transform.DOScaleY(0.75f, 0.5f);
				Cyst0.transform.DOScaleY(0.5f, 0.5f);
				Cyst1.transform.DOScaleY(0.5f, 0.5f);
				break;
			case 3:
				CatheterGasbag.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -1.0f);
				CatheterGasbag.transform.DOScaleY(1.0f, 0.5f);
				Cyst0.transform.DOScaleY(0.0f, 0.5f);
				Cyst1.transform.DOScaleY(0.0f, 0.5f);
				break;
		}
		
		yield return quarterSecond;
		yield return quarterSecond;
		mClickZoneSprite.sprite = SpriteManager.GetSprite("pressurizer1");
		
		yield return quarterSecond;
		yield return quarterSecond;
		mClickZoneSprite.sprite = SpriteManager.GetSprite("pressurizer0");
		
		if(count >= 3)
		{
			if(m_finger == null)
			{
				m_finger = FingerTips.Create();
				m_finger.showScale(CatheterGrid.transform.position, Vector3.one, Vector3.one * 0.7f, 0.3f, 4);
			}

			ClickZone.enabled = false;
			CatheterSet.GetComponent<SpriteTouch>().onClick.AddListener(delegate(){
			
				StartCoroutine(OnClickCatheter());
			});
		}
		
		// Waiting one frame before clearing the flag keeps a click in the same frame from starting
		// another sequence.
		yield return null;
		isProcessing = false;
	}
	
	IEnumerator OnClickCatheter()
	{
		AudioManager.Instance.PlaySoundEffect("UI/Click", 1f, 0f, true);
		
		// SetParent keeps the grid's world position by default, so the grid stays where it is when
		// CatheterSet slides out, unless it sits under CatheterSet's parent's moving children.
		CatheterGrid.transform.SetParent(CatheterSet.parent);
		
		AudioManager.Instance.PlaySoundEffect("UI/tube_use", 1f, 0f, true);
		yield return CatheterSet.transform.DOLocalMove(new Vector3(6.62f, -1.94f), 1.0f).WaitForCompletion();
		yield return quarterSecond;
		yield return quarterSecond;
		
		AudioManager.Instance.PlaySoundEffect("UI/RopeSwing", 1f, 0f, true);
		// The object is deactivated before OnFinished runs, and the callback may deactivate it
		// again.
		gameObject.SetActive(false);
		
		if(OnFinished != null)
			OnFinished();
	}
}
