using UnityEngine;

public static partial class Scenes
{
    static void BuildSurgery4()
    {
        MainCamera();
    }
}
