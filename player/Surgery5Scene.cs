using UnityEngine;

public static partial class Scenes
{
    static void BuildSurgery5()
    {
        MainCamera();
    }
}
