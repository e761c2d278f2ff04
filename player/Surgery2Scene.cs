using UnityEngine;

public static partial class Scenes
{
    static void BuildSurgery2()
    {
        MainCamera();
    }
}
