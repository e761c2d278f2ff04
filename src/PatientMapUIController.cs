/*
 * Drives the per-patient level-select screen. Start reads GameData to show finish marks, binds
 * click handlers only for available levels and spawns the patient animation under AnimRoot. It
 * then preloads the patient's background and calls InitLevel, sometimes after a rate prompt. The
 * mode button flips GameData's hard-mode flag, and OnHardModeChange responds by spinning each
 * icon, swapping its sprites and rebinding its listener partway through the spin. GameData events
 * are subscribed in Start and released in OnDestroy, while Messenger unlock events are held only
 * while the component is enabled.
 */
using UnityEngine;
using UnityToolbag;
using UnityToolbag.Singleton;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Bones2D;

public class PatientMapUIController : UIController
{
	public SurgerySelectInfoScript[] selectIcons = null;
	public Transform AnimRoot = null;
	public Image BtnMode = null;
	public Image HardInfo = null;
	
	/// <summary>
	/// The sprite-name arrays are indexed by icon index and have five entries each, so selectIcons
	/// needs no more than five elements.
	/// </summary>
	public static readonly string[] normalLevels = new string[]{ "n_level1", "n_level2", "n_level3", "n_level4", "n_level5" };
	public static readonly string[] normalLevelsLocked = new string[]{ "n_level1_u", "n_level2_u", "n_level3_u", "n_level4_u", "n_level5_u" };
	
	public static readonly string[] hardLevels = new string[]{ "h_level1", "h_level2", "h_level3", "h_level4", "h_level5" };
	public static readonly string[] hardLevelsLocked = new string[]{ "h_level1_u", "h_level2_u", "h_level3_u", "h_level4_u", "h_level5_u" };
	
	/// <summary>
	/// Index 0 is the normal-mode mark and index 1 is the hard-mode mark.
	/// </summary>
	public static readonly string[] okIcons = new string[]{ "n_mark", "h_mark" };
	
	Armature mCurrentAnim = null;
	/// <summary>
	/// Cleared on the first level click so a second click cannot start another scene change.
	/// </summary>
	bool isIconEnable = true;
	Vector2 mOriginal;
	/// <summary>
	/// Blocks the mode button until the last icon's flip completes in OnHardModeChange.
	/// </summary>
	bool isClickEnable = true;
	/// <summary>
	/// Static, so the count of level launches persists across instances of this screen and feeds
	/// the rate-prompt check.
	/// </summary>
	static int mLevelTimes = 0;
	
	protected override void Start()
	{
		Singleton<GameData>.Instance.OnHardModeChange += OnHardModeChange;
		Singleton<GameData>.Instance.OnHardModeUnlock += OnHardModeUnlock;
		mOriginal = BtnMode.rectTransform.anchoredPosition;
		// The button starts 400 units right of its stored position; OnHardModeUnlock slides it
		// back by a relative -400.
		BtnMode.rectTransform.anchoredPosition = Vector2.right * 400.0f + mOriginal;
		
		// 播放背景音
		AudioManager.Instance.PlayBgMusic("BKM1001/Audios/BGM/2. Map/111", true, true);
		
		bool isHard = Singleton<GameData>.Instance.IsInHardMode;
		// Treated as a count: icons with index below it get handlers. For example, 2 makes icons 0
		// and 1 clickable.
		int levelAvailable = Singleton<GameData>.Instance.GetLevelAvailable(Singleton<GameData>.Instance.CurrentPatientIndex, isHard);
		Debug.Log(Singleton<GameData>.Instance.CurrentPatientName + "  --->  " + levelAvailable);
		for(int i = 0; i < selectIcons.Length; i++)
		{
			SurgerySelectInfoScript script = selectIcons[i];
			// Copying the loop variable gives each closure its own index.
			int index = i;
			bool isOkFinished = Singleton<GameData>.Instance.GetIsCurrentPatientCurrentHardModeLevelFinished(index + 1);
			
			script.OkImage.gameObject.SetActive(isOkFinished);
			if(index < levelAvailable)
			{
				script.Button.onClick.RemoveAllListeners();
				script.Button.onClick.AddListener(delegate(){
					Debug.Log("click level:" + index + "   icon enable:" + isIconEnable);
					if(!isIconEnable) return; 
					
					if(index == 0)
						AudioManager.Instance.PlaySoundEffect(SoundConfig.GetDoctorVO(3), 1f, 0f, true);
					else if(index == 1)
						AudioManager.Instance.PlaySoundEffect(SoundConfig.GetDoctorVO(4), 1f, 0f, true);
					else if(index == 2)
						AudioManager.Instance.PlaySoundEffect(SoundConfig.GetDoctorVO(5), 1f, 0f, true);
					else if(index == 3)
						AudioManager.Instance.PlaySoundEffect(SoundConfig.GetDoctorVO(6), 1f, 0f, true);
					else if(index == 4)
						AudioManager.Instance.PlaySoundEffect(SoundConfig.GetDoctorVO(7), 1f, 0f, true);	

					isIconEnable = false;
					// Level numbers are stored 1-based, so icon 0 is level 1.
					Singleton<GameData>.Instance.CurrentPlayingLevel = index + 1;
					AudioManager.Instance.PlaySoundEffect("UI/button", 1f, 0f, true);
					MySceneManager.Instance.replaceSceneNoAds(MySceneManager.LevelScenes[index], true, 0f, false);
					mLevelTimes ++;
				});
			}
			
			// The icon of the level stored as current pulses between scale 1 and 1.1 forever.
			if(Singleton<GameData>.Instance.CurrentPlayingLevel == index + 1)
			{
				script.Image.rectTransform.DOScale(1.1f, 1.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);
			}
		}
		
		GameObject patient = BKM1001.Resources.Load<GameObject>(Singleton<GameData>.Instance.CurrentPatientName);
		GameObject anim = Instantiate(patient);
		mCurrentAnim = anim.GetComponent<Armature>();
		anim.transform.SetParent(AnimRoot);
		anim.transform.localScale = Vector3.one * 1.5f;
		anim.transform.localPosition = Vector3.down * 1.83f;
		anim.transform.localRotation = Quaternion.identity;
		mCurrentAnim.animator.Play("pain");
		
		// 资源预加载
		PreLoadResourcesManager.Instance.preLoadResources[0].path = GameData.BGs[Singleton<GameData>.Instance.CurrentPatientIndex];
		// The first preload entry's path is replaced with the current patient's background before
		// preloading starts.
		PreLoadResourcesManager.Instance.StartPreLoad(
			delegate(){

				// The prompt appears when the launch count is a nonzero multiple of 3, such as 3
				// or 6, and "ClickRate" is not 1. InitLevel runs in both branches, after the
				// prompt's callback in the first.
				if(mLevelTimes % 3 == 0 && mLevelTimes != 0 && PlayerPrefs.GetInt("ClickRate") != 1)
				{
					RateUS.ShowRateUS(GameObject.Find("TopCanvas").transform, RateUS.RateUSType.ByAuto, 
					    delegate()
					    {
							InitLevel();
					    }
					);
				}
				else
				{
					InitLevel();
				}
			}
		);

		// Only flips the flag, then locks the button until isClickEnable is restored by the last
		// icon's OnComplete.
		EventTriggerListener.Get(BtnMode.gameObject).OnClick += delegate(GameObject obj, PointerEventData data)
		{
			if(!isClickEnable) return;
			
			isClickEnable = false;
			Singleton<GameData>.Instance.IsInHardMode = !Singleton<GameData>.Instance.IsInHardMode;
		};

		// Finishing all easy levels unlocks hard mode and switches to it; otherwise the mode read
		// at the top is written back.
		if(Singleton<GameData>.Instance.IsAllEasyLevelFinished)
		{
			Singleton<GameData>.Instance.IsHardModeUnlocked = true;
			Singleton<GameData>.Instance.IsInHardMode = true;
		}
		else
			Singleton<GameData>.Instance.IsInHardMode = isHard;
	}
	
	public void OnHardModeUnlock()
	{
		BtnMode.rectTransform.DOKill();
		// After the relative slide, the button is placed exactly at mOriginal and the
		// "5clickLevel" prefab is spawned on TopCanvas at its position.
		BtnMode.rectTransform.DOAnchorPosX(-400.0f, 0.5f).SetRelative(true).OnComplete(delegate(){
			BtnMode.rectTransform.anchoredPosition = mOriginal;
			
			GameObject click = GameObject.Instantiate(Resources.Load<GameObject>("5clickLevel"));
			click.transform.SetParent(GameObject.Find("TopCanvas").transform, false);
			click.transform.position = BtnMode.transform.position;
		});
	}
	
	void OnHardModeChange(bool isHard)
	{
		if(isHard)
		{
			BtnMode.sprite = SpriteManager.GetSprite("btn_emode");
			
			// The banner jumps to -800, slides to 0 in 0.5 s, waits 1.5 s and slides to 800; the
			// exit sound's 2 s delay equals 0.5 + 1.5.
			HardInfo.rectTransform.SetAnchoredPosX(-800.0f);
			HardInfo.rectTransform.DOKill();
			Sequence downSeq = DOTween.Sequence();
			AudioManager.Instance.PlaySoundEffect("UI/hardmode_in", 1f, 0f, true);
			downSeq.Append(HardInfo.rectTransform.DOAnchorPosX(0.0f, 0.5f));
			
			AudioManager.Instance.PlaySoundEffect("UI/hardmode_out", 1f, 2f, true);
			downSeq.Append(HardInfo.rectTransform.DOAnchorPosX(800.0f, 0.5f).SetDelay(1.5f));
			downSeq.Play();
		}
		else
		{
			BtnMode.sprite = SpriteManager.GetSprite("btn_hmode");
		}
		
		// Recomputed for the new mode, since availability differs between modes.
		int levelAvailable = Singleton<GameData>.Instance.GetLevelAvailable(Singleton<GameData>.Instance.CurrentPatientIndex, isHard);
		for(int i = 0; i < selectIcons.Length; i++)
		{
			SurgerySelectInfoScript script = selectIcons[i];
			int index = i;
			bool isOkFinished = Singleton<GameData>.Instance.GetIsCurrentPatientCurrentHardModeLevelFinished(index + 1);
			
			script.OkImage.gameObject.SetActive(isOkFinished);
			
			script.Image.rectTransform.DOKill();
			// Icon i starts after i × 0.25 s and spins a relative 360° around Y in 0.5 s; for
			// example, icon 4 starts at 1.0 s.
			AudioManager.Instance.PlaySoundEffect("UI/woundplast_use", 1f, i * 0.25f, true);
			script.Image.rectTransform.DOLocalRotate(new Vector3(0, 360, 0), 2 * 0.25f)
				   .SetDelay(i * 0.25f)
				   .SetRelative(true)
				   .OnUpdate(delegate(){
				   	// OnUpdate fires every frame, so once the angle is 70 or more this block runs
				   	// repeatedly; RemoveAllListeners first keeps exactly one listener bound.
				   	int angleY = (int)script.Image.rectTransform.localRotation.eulerAngles.y;
				   	if(angleY >= 70)
				   	{
				   		script.Button.onClick.RemoveAllListeners();
						if(index < levelAvailable)
						{
							script.Image.sprite = SpriteManager.GetSprite(isHard ? hardLevels[index] : normalLevels[index]);
							script.OkImage.sprite = SpriteManager.GetSprite(isHard ? okIcons[1] : okIcons[0]);
							script.Button.onClick.AddListener(delegate(){
								Debug.Log("click level:" + index + "   icon enable:" + isIconEnable);
								if(!isIconEnable) return; 

								if(index == 0)
									AudioManager.Instance.PlaySoundEffect(SoundConfig.GetDoctorVO(3), 1f, 0f, true);
								else if(index == 1)
									AudioManager.Instance.PlaySoundEffect(SoundConfig.GetDoctorVO(4), 1f, 0f, true);
								else if(index == 2)
									AudioManager.Instance.PlaySoundEffect(SoundConfig.GetDoctorVO(5), 1f, 0f, true);
								else if(index == 3)
									AudioManager.Instance.PlaySoundEffect(SoundConfig.GetDoctorVO(6), 1f, 0f, true);
								else if(index == 4)
									AudioManager.Instance.PlaySoundEffect(SoundConfig.GetDoctorVO(7), 1f, 0f, true);	

								isIconEnable = false;
								Singleton<GameData>.Instance.CurrentPlayingLevel = index + 1;
								AudioManager.Instance.PlaySoundEffect("UI/button", 1f, 0f, true);
								MySceneManager.Instance.replaceSceneNoAds(MySceneManager.LevelScenes[index], true, 0f, false);
								mLevelTimes ++;
							});
						}
						else
						{
							// Locked icons get their sprites but no listener, so clicking them
							// does nothing.
							script.Image.sprite = SpriteManager.GetSprite(isHard ? hardLevelsLocked[index] : normalLevelsLocked[index]);
							script.OkImage.sprite = SpriteManager.GetSprite(isHard ? okIcons[1] : okIcons[0]);
						}
				   	}
				   })
				   .OnComplete(delegate() {
				   	// The last icon has the longest delay and the same duration, so its completion
				   	// ends the whole flip.
				   	if(index == selectIcons.Length - 1) 
				   	{
						isClickEnable = true;
				   	}
				   });
		}
	}
	
	// 退出当前场景 
	protected override void quitPage()
	{
		ConfirmPopUpController.CreateAlert().Show("Are you sure you want to return?", 
		                                          delegate(bool result) 
		                                          { 
		                                              if(result) 
		                                              {
		                                                  // Disabling the component before the scene change
		                                                  // stops its own updates while the confirmed return
		                                                  // loads.
		                                                  enabled = false;
		                                                  MySceneManager.Instance.replaceSceneNoAds("BKM1001_MapPage", true, 1.0f, true); 
		                                              }
		                                          });
	}
	
	void OnDestroy()
	{
		// Unsubscribing keeps the GameData singleton from calling into a destroyed controller.
		Singleton<GameData>.Instance.OnHardModeChange -= OnHardModeChange;
		Singleton<GameData>.Instance.OnHardModeUnlock -= OnHardModeUnlock;
	}
	
	void UnLockLevels()
	{
		Singleton<GameData>.Instance.SetAllLevelAvailable();
		
		// Rerunning the mode handler refreshes every icon against the new availability, and in
		// hard mode it replays the banner.
		OnHardModeChange(Singleton<GameData>.Instance.IsInHardMode);
	}
	
	void UnLockTools()
	{
	}
	
	void UnLockFull()
	{
		UnLockTools();
		UnLockLevels();
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		// Listeners added here are removed in OnDisable, so each enable and disable pair stays
		// balanced.
		Messenger.AddListener("event_unlock_levels", UnLockLevels);
		Messenger.AddListener("event_unlock_full", UnLockFull);
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
		Messenger.RemoveListener("event_unlock_levels", UnLockLevels);
		Messenger.RemoveListener("event_unlock_full", UnLockFull);
	}
}
