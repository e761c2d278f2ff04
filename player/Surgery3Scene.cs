using UnityEngine;

public static partial class Scenes
{
    static void BuildSurgery3()
    {
        MainCamera();
    }
}
