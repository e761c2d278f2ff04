using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads a scene's assets before the page starts: one per scene, reached through Instance, which
/// is set in Awake. Entries load as BasePopUp loads its assets (Resources.LoadAsync / LoadAll,
/// or WWW from ResManager.streamingAssetPath); loaded assets are kept by path, so a second
/// StartPreLoad only waits for what is missing.
/// </summary>
public class PreLoadResourcesManager : MonoBehaviour
{
    public static PreLoadResourcesManager Instance;

    public BasePageManager.Asset[] preLoadResources;

    private Dictionary<string, Sprite> m_loadedSprite = new Dictionary<string, Sprite>();
    private Dictionary<string, Texture2D> m_loadedTexture2D = new Dictionary<string, Texture2D>();

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Loads every entry in turn and then calls onDone once. With no entries onDone runs at once.
    /// The entries are read when loading starts, so paths must be set before the call.
    /// </summary>
    public void StartPreLoad(Action onDone)
    {
        if (preLoadResources == null || preLoadResources.Length == 0)
        {
            if (onDone != null)
            {
                onDone();
            }
            return;
        }
        StartCoroutine(PreLoad((BasePageManager.Asset[])preLoadResources.Clone(), onDone));
    }

    private IEnumerator PreLoad(BasePageManager.Asset[] assets, Action onDone)
    {
        foreach (BasePageManager.Asset asset in assets)
        {
            if (asset != null && !string.IsNullOrEmpty(asset.path))
            {
                yield return LoadAsset(asset);
            }
        }
        if (onDone != null)
        {
            onDone();
        }
    }

    /// <summary>
    /// Every branch ends, even on a load error (which is printed), so the callback always comes.
    /// </summary>
    private IEnumerator LoadAsset(BasePageManager.Asset asset)
    {
        if (asset.folder == BasePageManager.AssetPath.Resources)
        {
            switch (asset.type)
            {
                case BasePageManager.AssetType.Texture2D:
                    if (!m_loadedTexture2D.ContainsKey(asset.path))
                    {
                        ResourceRequest rr = Resources.LoadAsync<Texture2D>(asset.path);
                        yield return rr;
                        m_loadedTexture2D[asset.path] = rr.asset as Texture2D;
                    }
                    break;
                case BasePageManager.AssetType.Sprite:
                    if (!m_loadedSprite.ContainsKey(asset.path))
                    {
                        ResourceRequest rr = Resources.LoadAsync<Sprite>(asset.path);
                        yield return rr;
                        m_loadedSprite[asset.path] = rr.asset as Sprite;
                    }
                    break;
                case BasePageManager.AssetType.Sprites:
                    // A sheet's sprites are kept as path + "/" + name, its texture under the path.
                    if (!m_loadedTexture2D.ContainsKey(asset.path))
                    {
                        Sprite[] sprites = Resources.LoadAll<Sprite>(asset.path);
                        for (int i = 0; i < sprites.Length; i++)
                        {
                            m_loadedSprite[asset.path + "/" + sprites[i].name] = sprites[i];
                        }
                        m_loadedTexture2D[asset.path] = sprites.Length > 0 ? sprites[0].texture : null;
                    }
                    break;
            }
        }
        else
        {
            bool loaded = asset.type == BasePageManager.AssetType.Sprite ? m_loadedSprite.ContainsKey(asset.path) : m_loadedTexture2D.ContainsKey(asset.path);
            if (!loaded)
            {
                WWW www = new WWW(ResManager.streamingAssetPath + asset.path);
                yield return www;
                if (www.error == null || www.error.Length == 0)
                {
                    Texture2D t2d = asset.readable ? www.texture : www.textureNonReadable;
                    if (t2d != null)
                    {
                        t2d.wrapMode = (asset.warpMode == BasePageManager.TextureWrapMode.Clamp) ? TextureWrapMode.Clamp : TextureWrapMode.Repeat;
                        t2d.filterMode = FilterMode.Bilinear;
                        m_loadedTexture2D[asset.path] = t2d;
                        if (asset.type == BasePageManager.AssetType.Sprite)
                        {
                            m_loadedSprite[asset.path] = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), asset.pivot, 100, 0, asset.meshType);
                        }
                    }
                }
                else
                {
                    print(www.error);
                }
                www.Dispose();
            }
        }
    }
}
