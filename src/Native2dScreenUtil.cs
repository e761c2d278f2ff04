using UnityEngine;

/// <summary>
/// World points of the screen's corners, edge middles and centre, seen through Camera.main.
/// </summary>
public static class Native2dScreenUtil
{
    public static Vector3 GetScreenCenter()
    {
        return ScreenPoint(0.5f, 0.5f);
    }

    public static Vector3 GetScreenTopLeft()
    {
        return ScreenPoint(0, 1);
    }

    public static Vector3 GetScreenTopRight()
    {
        return ScreenPoint(1, 1);
    }

    public static Vector3 GetScreenTopCenter()
    {
        return ScreenPoint(0.5f, 1);
    }

    public static Vector3 GetScreenBottomLeft()
    {
        return ScreenPoint(0, 0);
    }

    public static Vector3 GetScreenBottomRight()
    {
        return ScreenPoint(1, 0);
    }

    public static Vector3 GetScreenBottomCenter()
    {
        return ScreenPoint(0.5f, 0);
    }

    public static Vector3 GetScreenMiddleLeft()
    {
        return ScreenPoint(0, 0.5f);
    }

    public static Vector3 GetScreenMiddleRight()
    {
        return ScreenPoint(1, 0.5f);
    }

    /// <summary>
    /// The point at a fraction of the screen's width and height; z is 0, as for a 2D point.
    /// </summary>
    private static Vector3 ScreenPoint(float fx, float fy)
    {
        Vector3 world = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * fx, Screen.height * fy, 0));
        return new Vector3(world.x, world.y, 0);
    }
}
