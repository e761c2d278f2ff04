// Helpers: T NormalCheck<T>() (the parts of all five operations); T Tool<T>(string name, BaseSurgeryController c, params Collider2D[] colliders) (a tool under the plate); BoxCollider2D Zone(string name, Transform parent, float x = 0, float y = 0, float size = 2).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The normal check every operation opens with: camera, canvases (100 pixels a unit), patient layer, the five
    /// check tools on the plate, their colliders and readouts, epinephrine, heart rate, timer, hint, dialog and quit.
    /// Returns the controller T with its base fields wired; the caller adds its level's parts.
    /// </summary>
    public static T NormalCheck<T>() where T : BaseSurgeryController
    {
        MainCamera();
        Transform top = Canvases();
        // Level/CanvasUI must exist by now, or Find gives null and this line throws; top is the
        // transform that Canvases returns.
        Transform ui = GameObject.Find("Level/CanvasUI").transform;
        top.localScale = ui.localScale = Vector3.one * 0.01f;
        // A single preload entry: sprites from StreamingAssets.
        Add<PreLoadResourcesManager>("PreLoadResourcesManager").preLoadResources = new[]
        {
            new BasePageManager.Asset { folder = BasePageManager.AssetPath.StreamingAssets, type = BasePageManager.AssetType.Sprite }
        };

        T c = Add<T>("SurgeryController");
        c.isLockLevel = true;
        // GORoot is the parent of every world-space zone and sprite built here and by the level
        // builders.
        c.GORoot = Add<Native2DLayerScaler>("GORoot");
        Transform root = c.GORoot.transform;
        c.ProgressBar = Add<ProgressBar>("ProgressBar", ui, 0, 300);
        Add<Image>("Fill", c.ProgressBar.transform);
        // The bar is built with a Fill image child and starts hidden.
        c.ProgressBar.gameObject.SetActive(false);

        // All seven zones sit at GORoot's origin; the respirator's is 4 units square, and the rest
        // take Zone's default of 2.
        c.RespiratorCollider2D = Zone("RespiratorCollider2D", root, 0, 0, 4);
        c.EchometerCollider2D = Zone("EchometerCollider2D", root);
        c.ThermometerCollider2D = Zone("ThermometerCollider2D", root);
        c.BloodPressureCollider2D = Zone("BloodPressureCollider2D", root);
        c.BloodAnalyzerCollider2D = Zone("BloodAnalyzerCollider2D", root);
        c.AntisepticCollider2D = Zone("AntisepticCollider2D", root);
        c.EpinephrineCollider2D = Zone("EpinephrineCollider2D", root);

        // toolsPlate must be set before any Tool call, because Tool parents each new tool under
        // c.toolsPlate.transform.
        c.toolsPlate = Add<ToolsPlate>("ToolsPlate", ui, 560, 0);
        c.toolsPlate.touchBlockLayer = Add<Image>("TouchBlockLayer", ui).transform;
        c.toolsPlate.touchBlockLayer.gameObject.SetActive(false);
        c.RespiratorTool = Tool<RespiratorTool>("RespiratorTool", c, c.RespiratorCollider2D);
        c.EchometerTool = Tool<EchometerTool>("EchometerTool", c, c.EchometerCollider2D);
        c.ThermometerTool = Tool<ThermometerTool>("ThermometerTool", c, c.ThermometerCollider2D);
        // The three stay tools share a stayTime of 2; the other tools are plain collision tools.
        c.RespiratorTool.stayTime = c.EchometerTool.stayTime = c.ThermometerTool.stayTime = 2;
        c.ThermometerText = Add<Text>("ThermometerText", c.ThermometerTool.transform, 0, 60);
        c.BloodPressureTool = Tool<CollisionEnterTool>("BloodPressureTool", c, c.BloodPressureCollider2D);
        c.BloodAnalyzerTool = Tool<CollisionEnterTool>("BloodAnalyzerTool", c, c.BloodAnalyzerCollider2D);

        GameObject pump = Go("BloodPressureClickTool", root, 0, 0, typeof(SpriteRenderer), typeof(SpriteTouch), typeof(BoxCollider2D));
        BloodPressureTool bp = c.BloodPressureClickTool = pump.AddComponent<BloodPressureTool>();
        SpriteRenderer[] digits = new SpriteRenderer[5];
        for (int i = 0; i < digits.Length; i++)
        {
            // Digits step 0.2 apart with an extra 0.2 gap after the third: i = 0 to 4 gives x 0,
            // 0.2, 0.4, 0.8 and 1.0.
            digits[i] = Add<SpriteRenderer>("S" + (i + 1), pump.transform, 0.2f * i + (i > 2 ? 0.2f : 0), 0.6f);
        }
        bp.S1 = digits[0]; bp.S2 = digits[1]; bp.S3 = digits[2]; bp.S4 = digits[3]; bp.S5 = digits[4];
        // The click tool is tied to the drag tool made above, which must therefore exist before
        // this line.
        bp.BloodPressureDragTool = c.BloodPressureTool;
        // The pump and its digits start hidden.
        pump.SetActive(false);

        BloodAnalyzerTool analyzer = c.BloodAnalyzerSetTool = Go("BloodAnalyzerSetTool", root, 2.255f, -2.363f, typeof(SpriteRenderer)).AddComponent<BloodAnalyzerTool>();
        analyzer.BloodDrop = Add<SpriteRenderer>("BloodDrop", analyzer.transform, 0, -0.5f);
        analyzer.Device = Go("Device", analyzer.transform, 0, 0.5f).transform;
        // The device's three readout sprites sit 0.2 apart around its centre.
        analyzer.H = Add<SpriteRenderer>("H", analyzer.Device, -0.2f, 0);
        analyzer.T = Add<SpriteRenderer>("T", analyzer.Device, 0, 0);
        analyzer.S = Add<SpriteRenderer>("S", analyzer.Device, 0.2f, 0);
        analyzer.gameObject.SetActive(false);

        EpinephrineTool epi = c.EpinephrineClickTool = Add<EpinephrineTool>("Epinephrine", ui);
        epi.RedCover = Add<Image>("RedCover", epi.transform);
        epi.WarnIcon = Add<Image>("WarnIcon", epi.transform, 0, 200);
        // The tool gets two zones: index 0 is the shared epinephrine zone, and index 1 is a new
        // one at (0, 1.33) that starts switched off.
        epi.ToolIcon = Tool<CollisionEnterTool>("EpinephrineTool", c, c.EpinephrineCollider2D, Zone("EpinephrineOpenCollider2D", root, 0, 1.33f));
        epi.ToolIcon.colliders[1].gameObject.SetActive(false);
        // Tool first put the icon on the plate; here it moves under a new EpinephrineIcon holder
        // at (-560, -250), and false keeps its local offset at zero.
        epi.ToolIcon.transform.SetParent(Go("EpinephrineIcon", ui, -560, -250).transform, false);
        epi.IconCover = Add<Image>("IconCover", epi.ToolIcon.transform);
        // The tool set object is built with SpriteTouch and a collider, and AddComponent returns
        // the SpriteRenderer kept in ToolSet.
        epi.ToolSet = Go("EpinephrineToolSet", root, 0, 0, typeof(SpriteTouch), typeof(BoxCollider2D)).AddComponent<SpriteRenderer>();

        c.ClothOpen = Add<SpriteRenderer>("ClothOpen", root);
        c.BpmText = Add<Text>("BpmText", ui, -560, 320);
        c.TimeText = Add<Text>("TimeText", ui, -400, 320);
        c.HintPanel = Add<Image>("HintPanel", ui);
        c.HintClickBtn = Add<Image>("HintClickBtn", c.HintPanel.transform, 0, -150);
        c.DialogPanel = Add<Image>("DialogPanel", ui, 0, -250);
        c.DialogText = Add<Text>("DialogText", c.DialogPanel.transform);
        // Unlike in the map, this copy keeps the (Clone) name that Instantiate gives it.
        c.publicBtnListController = Object.Instantiate(Resources.Load<PublicBtnListController>("PublicBtnList"));
        c.publicBtnListController.transform.SetParent(ui, false);
        return c;
    }

    public static T Tool<T>(string name, BaseSurgeryController c, params Collider2D[] colliders) where T : BaseTool
    {
        // Each tool is an Image with UGUIDrag, placed at the centre of the plate.
        T tool = Go(name, c.toolsPlate.transform, 0, 0, typeof(Image), typeof(UGUIDrag)).AddComponent<T>();
        // colliders is the params array itself: empty when no colliders are passed, and the
        // caller's own array when one is passed, as surgery 5 does with its zones.
        tool.colliders = colliders;
        return tool;
    }

    public static BoxCollider2D Zone(string name, Transform parent, float x = 0, float y = 0, float size = 2)
    {
        BoxCollider2D zone = Add<BoxCollider2D>(name, parent, x, y);
        // Zones are square; the default size of 2 gives a 2 by 2 box centred at (x, y).
        zone.size = new Vector2(size, size);
        return zone;
    }
}
