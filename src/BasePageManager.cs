using System;
using UnityEngine;

/// <summary>
/// The asset description that pages and pop-ups preload (BasePopUp.preLoadTextures,
/// PreLoadResourcesManager.preLoadResources).
/// </summary>
public static class BasePageManager
{
    /// <summary>
    /// Where an asset is loaded from: the Resources folder, or StreamingAssets through WWW (a
    /// path with its file extension).
    /// </summary>
    public enum AssetPath
    {
        Resources,
        StreamingAssets,
    }

    public enum AssetType
    {
        Texture2D,
        Sprite,
        Sprites,
    }

    public enum TextureWrapMode
    {
        Clamp,
        Repeat,
    }

    /// <summary>
    /// A class, so an entry of an array can be changed in place (preLoadResources[0].path = …).
    /// </summary>
    [Serializable]
    public class Asset
    {
        public AssetPath folder;
        public AssetType type;
        public string path;
        /// <summary>
        /// Keep the pixels on the CPU side (streamed textures only).
        /// </summary>
        public bool readable;
        public TextureWrapMode warpMode;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public SpriteMeshType meshType = SpriteMeshType.FullRect;
    }
}
