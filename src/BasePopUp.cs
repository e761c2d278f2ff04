/*
 * Drives a pop-up panel's lifecycle: it waits for an optional view to finish preloading, loads
 * listed textures and sprites into two dictionaries keyed by asset path, plays an open animation,
 * and later plays a close animation before destroying itself. Start records the container position
 * and waits, then StartPreLoad launches one LoadAsset coroutine per asset. A shared completion
 * counter lets whichever load finishes last start PreLoadComplete, which fires the start hook,
 * animates in, re-enables input and fires the show hook. Close reverses the animation, fades the
 * mask and destroys the object; OnDestroy then releases cached assets and unsubscribes from both
 * unlock messages.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System;
public class BasePopUp : MonoBehaviour
{
    public enum AnimType
    {
        TopToCenter,
        Scale,
    }
    [Header("预加载的资源")]
    public BaseView checkViewLoaded;//检测该View是否加载完毕
    /// <summary>
    /// Assets loaded before the pop-up opens; a null or empty array skips straight to the open
    /// sequence.
    /// </summary>
    public BasePageManager.Asset[] preLoadTextures;
    /// <summary>
    /// Incremented once per finished LoadAsset call and never reset here; completion fires only
    /// when it equals m_loadTotal exactly.
    /// </summary>
    private int m_loadIndex;//正在加载index
    private int m_loadTotal;//加载资源总数量
    public UnityEngine.UI.Graphic mask;
    public RectTransform container;
    public AnimType animType;
    /// <summary>
    /// These graphics ignore raycasts from Start until the open animation finishes, so they cannot
    /// be clicked while the pop-up is still moving in.
    /// </summary>
    public UnityEngine.UI.Graphic[] animDisables;
    public UnityEngine.Events.UnityEvent onStartEvent;// 开始时执行的
    public UnityEngine.Events.UnityEvent onShowEvent;// 打开时执行的
    public UnityEngine.Events.UnityEvent onCloseEvent;// 关闭时执行的
    /// <summary>
    /// Set by Show before Start runs; when present in Scale mode, the container flies out from and
    /// back to this transform's position.
    /// </summary>
    [HideInInspector]
    public Transform scaleCenter;
    /// <summary>
    /// Cache keyed by asset path; slices of a Sprites sheet are keyed path/spriteName. Sprites
    /// covering their whole texture and every texture here are destroyed in OnDestroy.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, Sprite> loadedSprite = new System.Collections.Generic.Dictionary<string, Sprite>();
    public System.Collections.Generic.Dictionary<string, Texture2D> loadedTexture2D = new System.Collections.Generic.Dictionary<string, Texture2D>();
    /// <summary>
    /// Container world position captured in Start, which the Scale open animation tweens back to
    /// after jumping to scaleCenter.
    /// </summary>
    private Vector3 m_ContainerPos;
    protected virtual IEnumerator Start()
    {
        // Captured before any yield, so the jump to scaleCenter during opening does not change the
        // stored target.
        m_ContainerPos = container.position;
        foreach (var g in animDisables)
        {
            if (g != null)
            {
                g.raycastTarget = false;
            }
        }
        // The Unity null check lets this field stay empty; otherwise Start polls once per frame
        // until the other view reports isPreloaded.
        if (checkViewLoaded)
        {
            while (!checkViewLoaded.isPreloaded)
            {
                yield return new WaitForEndOfFrame();
            }
        }
        StartPreLoad();
        // Subscribed only after the wait; the matching removals are in OnDestroy.
        Messenger.AddListener("event_unlock_content", OnUnlockContents);
        Messenger.AddListener("event_unlock_level", OnUnlockLevels);
    }
    protected virtual void OnUnlockContents()
    {

    }
    protected virtual void OnUnlockLevels()
    {

    }
    /// <summary>
    /// The total is set before any coroutine starts because StartCoroutine runs each LoadAsset
    /// synchronously up to its first yield, so a cached or LoadAll asset can increment m_loadIndex
    /// during this loop.
    /// </summary>
    public virtual void StartPreLoad()
    {
        if (preLoadTextures != null && preLoadTextures.Length > 0)
        {
            m_loadTotal = preLoadTextures.Length;
            for (int i = 0; i < preLoadTextures.Length; i++)
            {
                StartCoroutine(LoadAsset(preLoadTextures[i]));
            }
        }
        else
        {
            StartCoroutine(PreLoadComplete());
        }
    }
    /// <summary>
    /// Loads one asset into the caches and then counts itself done. Resources assets use LoadAsync
    /// or LoadAll; other assets download from ResManager.streamingAssetPath plus the path. The call
    /// that raises m_loadIndex to m_loadTotal waits 0.1 seconds and starts PreLoadComplete; with
    /// three assets, the third to finish triggers it.
    /// </summary>
    private IEnumerator LoadAsset(BasePageManager.Asset asset)
    {
        if (asset.folder == BasePageManager.AssetPath.Resources)
        {
            switch (asset.type)
            {
                case (BasePageManager.AssetType.Texture2D)://如果不readble 只能从资源包加载
                    if (!loadedTexture2D.ContainsKey(asset.path))
                    {
                        ResourceRequest rr = Resources.LoadAsync<Texture2D>(asset.path);
                        yield return rr;
                        if (rr.isDone)
                        {
                            loadedTexture2D[asset.path] = rr.asset as Texture2D;
                        }
                    }
                    break;
                case (BasePageManager.AssetType.Sprite)://如果不readble 只能从资源包加载
                    if (!loadedSprite.ContainsKey(asset.path))
                    {
                        ResourceRequest rr = Resources.LoadAsync<Sprite>(asset.path);
                        yield return rr;
                        if (rr.isDone)
                        {
                            loadedSprite[asset.path] = rr.asset as Sprite;
                        }
                    }
                    break;
                // Loads a sliced sheet synchronously: each slice goes into loadedSprite as
                // path/name, and the sheet texture is stored under the bare path, or null for an
                // empty sheet. That texture key doubles as the already-loaded marker.
                case (BasePageManager.AssetType.Sprites):
                    if (!loadedTexture2D.ContainsKey(asset.path))
                    {
                        Sprite[] allsprites = Resources.LoadAll<Sprite>(asset.path);
                        for (int i = 0; i < allsprites.Length; i++)
                        {
                            loadedSprite[asset.path + "/" + allsprites[i].name] = allsprites[i];
                        }
                        loadedTexture2D[asset.path] = allsprites.Length > 0 ? allsprites[0].texture : null;
                    }
                    break;
            }
            m_loadIndex++;
        }
        else
        {
            // Only Texture2D and Sprite are checked against the cache; any other type downloads
            // without a check.
            bool check = true;
            switch (asset.type)
            {
                case (BasePageManager.AssetType.Texture2D):
                    if (loadedTexture2D.ContainsKey(asset.path))
                    {
                        check = false;
                    }
                    break;
                case (BasePageManager.AssetType.Sprite):
                    if (loadedSprite.ContainsKey(asset.path))
                    {
                        check = false;
                    }
                    break;
            }
            if (check)
            {
                WWW www = new WWW(ResManager.streamingAssetPath + asset.path);
                yield return www;
                // A null or empty error string counts as success; on failure the error is printed
                // and nothing is cached, but the asset still counts toward completion.
                if (www.error == null || www.error.Length == 0)
                {
                    switch (asset.type)
                    {
                        case (BasePageManager.AssetType.Sprite):
                        case (BasePageManager.AssetType.Texture2D):
                            Texture2D t2d = null;
                            // readable keeps a CPU-side copy of the pixels, while the non-readable
                            // texture keeps only the GPU copy.
                            if (asset.readable)
                            {
                                t2d = www.texture;
                            }
                            else
                            {
                                t2d = www.textureNonReadable;
                            }
                            t2d.wrapMode = (asset.warpMode == BasePageManager.TextureWrapMode.Clamp) ? TextureWrapMode.Clamp : TextureWrapMode.Repeat;
                            t2d.filterMode = FilterMode.Bilinear;
                            loadedTexture2D[asset.path] = t2d;
                            if (asset.type == BasePageManager.AssetType.Sprite)
                            {
                                // The sprite spans the full texture with the asset's pivot at 100
                                // pixels per unit, so its rect matches the texture size and
                                // OnDestroy will destroy it.
                                Sprite sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), asset.pivot, 100, 0, asset.meshType);
                                loadedSprite[asset.path] = sprite;
                            }
                            break;
                    }
                }
                else
                {
                    print(www.error);
                }
                // Reached on both the success and the failure path.
                www.Dispose();
            }
            m_loadIndex++;
        }
        if (m_loadIndex == m_loadTotal)
        {
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(PreLoadComplete());
        }
        else
        {
            // This is not the last asset, so the coroutine simply ends after one frame.
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Hook order is OnStart, a 0.05 s pause and the open sound, the animation, then raycasts
    /// restored and OnShow. TopToCenter slides the anchored Y to 0 over 0.6 s; Scale scales to 1
    /// over 0.8 s.
    /// </summary>
    private IEnumerator PreLoadComplete()
    {
        OnStart();
        yield return new WaitForSeconds(0.05f);
        AudioManager.Instance.PlaySoundEffect("UI/pop_up_open");
        if (animType == AnimType.TopToCenter)
        {
            yield return container.DOAnchorPosY(0, 0.6f).SetEase(Ease.OutBack).WaitForCompletion();
        }
        else
        {
            if (scaleCenter)
            {
                // Jumps to scaleCenter, then tweens back to the stored position alongside the
                // scale tween; only the scale tween is awaited, and both last 0.8 s.
                container.position = scaleCenter.position;
                container.DOMove(m_ContainerPos, 0.8f).SetEase(Ease.OutQuart);
            }
            yield return container.DOScale(1, 0.8f).SetEase(Ease.OutQuart).WaitForCompletion();
        }
        foreach (var g in animDisables)
        {
            if (g != null)
            {
                g.raycastTarget = true;
            }
        }
        OnShow();
    }

    /// <summary>
    /// Downloads an image from streaming assets and puts it on the renderer. The previous sprite
    /// and its texture are destroyed first when it is unpacked; a packed sprite is only detached.
    /// The callback gets the new texture, named after url, or null on a download error. If sr is
    /// null, only the callback receives the texture.
    /// </summary>
    protected IEnumerator LoadSpriteAndReplace(string url, SpriteRenderer sr, System.Action<Texture2D> callBack = null)
    {
        WWW www = new WWW(ResManager.streamingAssetPath + url);
        yield return www;
        if (www.isDone)
        {
            if (sr)
            {
                if (sr.sprite && !sr.sprite.packed && sr.sprite.texture)
                {
                    DestroyImmediate(sr.sprite.texture, false);
                    DestroyImmediate(sr.sprite, false);
                }
                else
                {
                    sr.sprite = null;
                }
            }
            if (www.error == null || www.error.Length == 0)
            {
                Texture2D tex = www.textureNonReadable;
                tex.wrapMode = TextureWrapMode.Clamp;
                if (sr)
                {
                    sr.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.one * 0.5f, 100, 0, SpriteMeshType.FullRect);
                }
                tex.name = url;
                if (callBack != null)
                {
                    callBack(tex);
                }
            }
            else
            {
                if (callBack != null)
                {
                    callBack(null);
                }
            }
        }
        www.Dispose();
    }

    /// <summary>
    /// Same flow as the SpriteRenderer overload, but it also resizes the Image to the texture's
    /// pixel size and logs an error on failure.
    /// </summary>
    protected IEnumerator LoadSpriteAndReplace(string url, Image sr, System.Action<Texture2D> callBack = null)
    {
        WWW www = new WWW(ResManager.streamingAssetPath + url);
        yield return www;
        if (www.isDone)
        {
            if (sr)
            {
                if (sr.sprite && !sr.sprite.packed && sr.sprite.texture)
                {
                    DestroyImmediate(sr.sprite.texture, false);
                    DestroyImmediate(sr.sprite, false);
                }
                else
                {
                    sr.sprite = null;
                }
            }
            if (www.error == null || www.error.Length == 0)
            {
                Texture2D tex = www.textureNonReadable;
                tex.wrapMode = TextureWrapMode.Clamp;
                if (sr)
                {
                    sr.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.one * 0.5f, 100, 0, SpriteMeshType.FullRect);
                    sr.SetNativeSize();
                }
                tex.name = url;
                if (callBack != null)
                {
                    callBack(tex);
                }
            }
            else {
                Debug.LogError("Loading image error" + url);
                if (callBack != null)
                {
                    callBack(null);
                }
            }
        }
        www.Dispose();
    }

    /// <summary>
    /// RawImage variant: any current texture is destroyed once the download finishes, whether or
    /// not it succeeded, before the new texture is assigned.
    /// </summary>
    protected IEnumerator LoadSpriteAndReplace(string url, RawImage sr, System.Action<Texture2D> callBack = null)
    {
        WWW www = new WWW(ResManager.streamingAssetPath + url);
        yield return www;
        if (www.isDone)
        {
            if (sr && sr.texture)
            {
                DestroyImmediate(sr.texture, false);
            }
            if (www.error == null || www.error.Length == 0)
            {
                Texture2D tex = www.textureNonReadable;
                tex.wrapMode = TextureWrapMode.Clamp;
                if (sr)
                {
                    sr.texture = tex;
                }
                tex.name = url;
                if (callBack != null)
                {
                    callBack(tex);
                }
            }
            else
            {
                if (callBack != null)
                {
                    callBack(null);
                }
            }
        }
        www.Dispose();
    }

    /// <summary>
    /// Downloads a texture without assigning it anywhere; the callback receives it, or null for a
    /// failed download.
    /// </summary>
    protected IEnumerator LoadTexture(string url, System.Action<Texture2D> callBack = null)
    {
        WWW www = new WWW(ResManager.streamingAssetPath + url);
        yield return www;
        if (www.isDone)
        {
            if (www.error == null || www.error.Length == 0)
            {
                Texture2D tex = www.textureNonReadable;
                tex.wrapMode = TextureWrapMode.Clamp;
                tex.name = url;
                if (callBack != null)
                {
                    callBack(tex);
                }
            }
            else
            {
                if (callBack != null)
                {
                    callBack(null);
                }
            }
        }
        www.Dispose();
    }
    protected virtual void OnStart()
    {
        onStartEvent.Invoke();
    }

    protected virtual void OnShow()
    {
        onShowEvent.Invoke();
    }

    public virtual void Close()
    {
        StartCoroutine(_Close());
    }

    /// <summary>
    /// Blocks input first, waits 0.5 s, plays the close sound, then reverses the open animation:
    /// TopToCenter moves the anchored Y to 1200, and Scale shrinks to 0 while drifting to
    /// scaleCenter. The mask fades over 0.35 s before the block is removed, then OnClose fires and
    /// the object is destroyed, which triggers OnDestroy.
    /// </summary>
    private IEnumerator _Close()
    {
        BlockLayer.Show();
        yield return new WaitForSeconds(0.5f);
        AudioManager.Instance.PlaySoundEffect("UI/pop_up_close");
        if (animType == AnimType.TopToCenter)
        {
            yield return container.DOAnchorPosY(1200, 0.6f).SetEase(Ease.InBack).WaitForCompletion();
        }
        else
        {
            if (scaleCenter)
            {
                container.DOMove(scaleCenter.position, 0.6f).SetEase(Ease.OutQuart);
            }
            yield return container.DOScale(0, 0.6f).SetEase(Ease.OutQuart).WaitForCompletion();
        }
        yield return mask.DOFade(0, 0.35f).WaitForCompletion();
        BlockLayer.Remove(0f);
        OnClose();
        Destroy(gameObject);
    }

    protected virtual void OnClose()
    {
        onCloseEvent.Invoke();
    }

    /// <summary>
    /// Only sprites whose textureRect equals the full texture size are destroyed; sheet slices are
    /// skipped, and their shared texture goes in the texture loop below. Example: a 256x256
    /// downloaded sprite is destroyed, but a 64x64 slice of a 256x256 sheet is not.
    /// </summary>
    protected virtual void OnDestroy()
    {
        foreach (var s in loadedSprite.Values)
        {
            if (s != null)
            {
                if (s.textureRect.width == s.texture.width)
                {
                    if (s.textureRect.height == s.texture.height)
                    {
                        DestroyImmediate(s);
                    }
                }
            }
        }
        foreach (var t in loadedTexture2D.Values)
        {
            if (t != null)
            {
                DestroyImmediate(t);
            }
        }
        loadedSprite.Clear();
        loadedTexture2D.Clear();
        Messenger.RemoveListener("event_unlock_content", OnUnlockContents);
        Messenger.RemoveListener("event_unlock_level", OnUnlockLevels);
    }

    /// <summary>
    /// Instantiates the prefab at Resources path name under the Level/CanvasUI object and resets
    /// its local scale and position. scaleCenter is assigned here, before Start, since Start is not
    /// called during Instantiate. Returns the requested component from the root, or null if it is
    /// absent.
    /// </summary>
    public static T Show<T>(string name, Transform scaleCenter = null)
    {
        var popUp = Instantiate<Transform>(Resources.Load<Transform>(name));
        var canvas = GameObject.Find("Level/CanvasUI");
        popUp.SetParent(canvas.transform);
        popUp.transform.localScale = Vector3.one;
        popUp.transform.localPosition = Vector3.zero;
        BasePopUp pop = popUp.GetComponent<BasePopUp>();
        if (pop)
        {
            pop.scaleCenter = scaleCenter;
        }
        return popUp.GetComponent<T>();
    }
}
