using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sprites by bare name, served at once (no preload needed) and kept once loaded.
/// </summary>
public static class SpriteManager
{
    private static Dictionary<string, Sprite> m_sprites = new Dictionary<string, Sprite>();

    public static Sprite GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        Sprite sprite;
        if (m_sprites.TryGetValue(name, out sprite) && sprite != null)
        {
            return sprite;
        }
        sprite = UnityEngine.Resources.Load<Sprite>(name);
        if (sprite != null)
        {
            m_sprites[name] = sprite;
        }
        return sprite;
    }
}
