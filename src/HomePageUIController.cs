/*
 * Runs the home screen. It scrolls the ground and wall textures in endless loops and waits for
 * resource preloading. When preloading is done it fades out the shade, reveals the logo and then
 * the play button, and wires every button to a single press handler that routes by GameObject
 * name. The music mute flag is kept in PlayerPrefs under "musicIsMute" and is reapplied to the
 * audio volume and the button sprite whenever it changes. While a home interstitial ad is showing,
 * game time is paused through Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using UnityToolbag;
using UnityToolbag.Singleton;
using DG.Tweening;


public class HomePageUIController : MonoBehaviour
{
    public Image Shade;

    [Header("Animation")]
    public SpriteRenderer Ground;
    public SpriteRenderer Wall;

    [Header("Buttons")]
    public Image Btn_Play;
    public Image Btn_Shop;
    public Image Btn_Logo;
    public Image Btn_Privacy;
    public Image Btn_Rateus;
    public Image Btn_Music;

    private float mGroundOffsetY;
    private float mWallOffset;
    /// <summary>
    /// Set to true when the play button appears and to false once play is pressed.
    /// </summary>
    private bool m_clickEnable;

    /// <summary>
    /// Subscribes to the ad events here and unsubscribes in OnDisable, so the handlers are attached
    /// only while the page is enabled.
    /// </summary>
    void OnEnable()
    {
        PluginManager.Instance.OnAdsShowHandler += OnAdsShow;
        PluginManager.Instance.OnAdsRemoveHandler += OnAdsRemove;
    }

    void OnDisable()
    {
        PluginManager.Instance.OnAdsShowHandler -= OnAdsShow;
        PluginManager.Instance.OnAdsRemoveHandler -= OnAdsRemove;
    }

    void OnDestroy()
    {
        // The scrolling texture loops are targeted at this page and end with it.
        DOTween.Kill(this);
    }

    void OnAdsShow(AdType adType)
    {
        // Only the home interstitial pauses time; other ad types leave Time.timeScale as it is.
        if (adType == AdType.INTER_HOME)
        {
            Time.timeScale = 0;
        }
    }


    void OnAdsRemove(AdType adType)
    {
        if (adType == AdType.INTER_HOME)
        {
            Time.timeScale = 1;
        }
    }

    void Start()
    {
        AudioManager.Instance.PlayBgMusic("BKM1001/Audios/BGM/1. Home/spying music 08a-old1", true, true);

        // Play and logo stay hidden until preloading finishes; the Show coroutine brings them in.
        Btn_Play.gameObject.SetActive(false);
        Btn_Logo.gameObject.SetActive(false);

        // Tweens the ground offset from 0 to 1 on y every second and restarts on each loop; on a
        // repeating texture an offset of 1 looks the same as 0, so the scroll has no visible jump.
        DOTween.To(() => this.mGroundOffsetY, t => {
            this.mGroundOffsetY = t;
            Ground.material.SetTextureOffset("_MainTex", new Vector2(0.0f, this.mGroundOffsetY));
        }, 1.0f, 1.0f).SetLoops(-1).SetEase(Ease.Linear).SetTarget(this);

        // The wall scrolls on x in the negative direction and finishes a cycle every 0.47 s,
        // faster than the ground; SetTarget(this) lets OnDestroy kill both loops.
        DOTween.To(() => this.mWallOffset, t => {
            this.mWallOffset = t;
            Wall.material.SetTextureOffset("_MainTex", new Vector2(-mWallOffset, 0.0f));
        }, 1.0f, 0.47f).SetLoops(-1).SetEase(Ease.Linear).SetTarget(this);

        // Init runs as soon as preloading completes, while the shade is still fading out over 0.2
        // s.
        PreLoadResourcesManager.Instance.StartPreLoad(() =>
        {
            Shade.DOFade(0, 0.2f). OnComplete(() => 
            {
                Shade.gameObject.SetActive(false);
            });
            Init();
        });
    }

    void InitButtons()
    {
        // All six buttons share OnClickButton, which dispatches on the GameObject name, so a
        // renamed button still bounces and plays the click sound but triggers no action.
        EventTriggerListener.Get(Btn_Shop.gameObject).OnDown += OnClickButton;
        EventTriggerListener.Get(Btn_Logo.gameObject).OnDown += OnClickButton;
        EventTriggerListener.Get(Btn_Play.gameObject).OnDown += OnClickButton;
        EventTriggerListener.Get(Btn_Privacy.gameObject).OnDown += OnClickButton;
        EventTriggerListener.Get(Btn_Rateus.gameObject).OnDown += OnClickButton;
        EventTriggerListener.Get(Btn_Music.gameObject).OnDown += OnClickButton;
    }

    void ShowPlayButton()
    {
        m_clickEnable = true;
        Btn_Play.gameObject.SetActive(true);
        // The button grows from zero to full size over 0.5 s.
        Btn_Play.transform.localScale = Vector3.zero;
        Btn_Play.transform.DOScale(1.0f, 0.5f);
    }

    void OnClickButton(GameObject go, PointerEventData eventData)
    {
        // A press is ignored completely while this component is disabled.
        if (!this.enabled)
            return;
        // Kills any running scale tween and resets the scale first, so rapid presses restart the
        // 1.1x pulse instead of stacking on top of it.
        go.transform.DOKill();
        go.transform.localScale = Vector3.one;
		go.transform.DOScale(1.1f, 0.3f).OnComplete(delegate {
			go.transform.localScale = Vector3.one;
        });
        AudioManager.Instance.PlaySoundEffect("UI/button", 1f, 0f, true);
        switch (go.name)
        {
            case "btn_shop":
                ClickShop();
                break;
            case "btn_rateus":
                ClickRateUs();
                break; 
            case "btn_privacy":
                ClickPrivacy();
                break;
            case "btn_music":
                ClickMusic();
                break;
            case "btn_play":
                ClickPlay(go, eventData);
                break;
            case "btn_logo":
                ClickLogo(go, eventData);
                break;

        }
    }

    void ClickShop()
    {
        ShopController.ShowShop(GameObject.Find("TopCanvas").transform);
    }

    void ClickRateUs()
    {
        RateUS.ShowRateUS(GameObject.Find("TopCanvas").transform, RateUS.RateUSType.ByAuto, null);
    }

    void ClickPrivacy()
    {
        Application.OpenURL("http://www.jaldavel.com/privacy-policy/");
    }

    void ClickMusic()
    {
        // Any stored value above 0 means muted, and a missing key defaults to unmuted; the flipped
        // value is saved at once and then applied.
        bool isMusicMute = PlayerPrefs.GetInt("musicIsMute", 0) > 0;
        isMusicMute = !isMusicMute;
        PlayerPrefs.SetInt("musicIsMute", isMusicMute ? 1 : 0);
        PlayerPrefs.Save();
        UpdateSound();
    }

    void ClickPlay(GameObject go, PointerEventData eventData)
    {
        m_clickEnable = false;
        // Turning off the play button's listener stops a second press from starting another scene
        // change.
        EventTriggerListener.Get(go).enabled = false;
        AudioManager.Instance.PlaySoundEffect("LvHome/femaleplaybutton", 1f, 0.1f, true);

        // The click effect prefab is parented under Level/CanvasUI with its local values kept,
        // then moved to the button's world position.
        GameObject btnEffect = MonoBehaviour.Instantiate(Resources.Load<GameObject>("5clickLevel"));
        btnEffect.transform.SetParent(GameObject.Find("Level/CanvasUI").transform,false);
        btnEffect.transform.position = go.transform.position;

        MySceneManager.Instance.replaceSceneNoAds("BKM1001_MapPage", true, 1.6f, false);
    }

    void ClickLogo(GameObject go, PointerEventData eventData)
    {
        AudioManager.Instance.PlaySoundEffect("BKM1001/Audios/VO/Heart Surgery - ER Doctor", 1f, 0f, true);
    }

    void Init()
    {
        // Applies the sound state before wiring the buttons and starting the reveal, then sends
        // the enter-game call.
        UpdateSound();
        InitButtons();
        StartCoroutine(Show());
        MyGlobalManager.Instance.SendEnterGame();
    }

    IEnumerator Show()
    {
        Btn_Logo.gameObject.SetActive(true);
        // Places the logo 800 units above its layout spot, then slides it down by 800 relative
        // over 0.5 s so it ends where it started; the coroutine waits for the slide to finish
        // before the voice clip and the play button.
        Btn_Logo.rectTransform.anchoredPosition += Vector2.up * 800f;
        yield return Btn_Logo.rectTransform.DOAnchorPosY(-800f, 0.5f).SetRelative().WaitForCompletion();
        AudioManager.Instance.PlaySoundEffect("BKM1001/Audios/VO/Heart Surgery - ER Doctor", 1f, 0f, true);
        ShowPlayButton();
    }

    void UpdateSound()
    {
        bool isMusicMute = PlayerPrefs.GetInt("musicIsMute", 0) > 0;
        // Volume is set to either 0 or 1, and the sprite is chosen to match.
        AudioManager.Instance.volume = isMusicMute ? 0 : 1;
        Btn_Music.sprite = isMusicMute ? SpriteManager.GetSprite("public_btn_music_off") : SpriteManager.GetSprite("public_btn_music_on");
    }
}
