using UnityEngine;

public static partial class Scenes
{
    static void BuildSurgery(int level)
    {
        MainCamera();
    }
}
