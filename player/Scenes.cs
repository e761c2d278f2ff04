// The scenes of the game as the host builds them: each builder makes the objects its scene holds, named as the
// scripts look them up, with the scripts' public fields wired as the scene would.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public const string Launch = "BKM1001_LaunchPage";
    public const string Home = "BKM1001_HomePage";
    public const string Map = "BKM1001_MapPage";
    public const string PatientMap = "BKM1001_PatientMapPage";

    public static void Register()
    {
        Host.RegisterScene(Launch, 0, BuildLaunch);
        Host.RegisterScene(Home, 1, BuildHome);
        Host.RegisterScene(Map, 2, BuildMap);
        Host.RegisterScene(PatientMap, 3, BuildPatientMap);
        Action[] surgeries = { BuildSurgery1, BuildSurgery2, BuildSurgery3, BuildSurgery4, BuildSurgery5 };
        for (int i = 0; i < GameData.SurgeryScenes.Length; i++)
        {
            Host.RegisterScene(GameData.SurgeryScenes[i], 4 + i, surgeries[i]);
        }
    }

    static void BuildLaunch()
    {
        MainCamera();
        Add<LaunchPageViewController>("LaunchPage");
    }

    /// <summary>
    /// A new object with the given components, under parent, at a local position.
    /// </summary>
    public static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
    {
        return Go(name, parent, x, y).AddComponent<T>();
    }

    public static Camera MainCamera()
    {
        Camera camera = Add<Camera>("MainCamera");
        camera.transform.localPosition = new Vector3(0, 0, -10);
        return camera;
    }

    /// <summary>
    /// The canvases the scripts find by name: "Level/CanvasUI" and "TopCanvas".
    /// </summary>
    public static Transform Canvases()
    {
        Go("CanvasUI", Go("Level").transform);
        return Go("TopCanvas").transform;
    }
}
