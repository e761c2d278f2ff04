/*
 * Each method copies the vector out, changes one field and writes it back, because these
 * properties return struct copies and the compiler rejects setting, for example, localPosition.x
 * directly.
 */
using UnityEngine;

/// <summary>
/// Sets one component of a transform's local position, scale or anchored position.
/// </summary>
public static class TransformExtensions
{
    public static void SetLocalPosX(this Transform trans, float x)
    {
        Vector3 pos = trans.localPosition;
        pos.x = x;
        trans.localPosition = pos;
    }

    public static void SetLocalPosY(this Transform trans, float y)
    {
        Vector3 pos = trans.localPosition;
        pos.y = y;
        trans.localPosition = pos;
    }

    public static void SetLocalScaleY(this Transform trans, float y)
    {
        Vector3 scale = trans.localScale;
        scale.y = y;
        trans.localScale = scale;
    }

    public static void SetAnchoredPosX(this RectTransform trans, float x)
    {
        Vector2 pos = trans.anchoredPosition;
        pos.x = x;
        trans.anchoredPosition = pos;
    }
}
