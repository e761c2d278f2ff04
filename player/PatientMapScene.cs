using UnityEngine;
using UnityEngine.UI;
using UnityToolbag.UI;

public static partial class Scenes
{
    /// <summary>
    /// The patient map: the patient's armature, five operation icons "level1".."level5" (each with its finished
    /// mark "mark1".."mark5" as child 0), the mode button, the hard banner and the quit bar.
    /// </summary>
    static void BuildPatientMap()
    {
        MainCamera();
        Transform top = Canvases();
        Transform canvas = GameObject.Find("Level/CanvasUI").transform;
        PreLoadResourcesManager preload = Add<PreLoadResourcesManager>("PreLoad");
        preload.preLoadResources = new[] { new BasePageManager.Asset { folder = BasePageManager.AssetPath.StreamingAssets, type = BasePageManager.AssetType.Sprite } };
        PatientMapUIController map = Add<PatientMapUIController>("PatientMap");
        map.AnimRoot = Go("AnimRoot", canvas, -4, 0).transform;
        map.selectIcons = new SurgerySelectInfoScript[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject icon = Go("level" + (i + 1), canvas, -1 + i * 1.5f, 0, typeof(ExtendImage), typeof(Button));
            Go("mark" + (i + 1), icon.transform, 0.5f, 0.5f, typeof(ExtendImage)).SetActive(false);
            map.selectIcons[i] = icon.AddComponent<SurgerySelectInfoScript>();
        }
        map.BtnMode = Add<Image>("btn_mode", canvas, 5, 3);
        map.HardInfo = Add<Image>("hard_info", top, -8, 0);
        PublicBtnListController list = Object.Instantiate(Resources.Load<PublicBtnListController>("PublicBtnList"));
        list.transform.SetParent(canvas, false);
        map.publicBtnListController = list;
    }
}
