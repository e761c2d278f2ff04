/*
 * Builds surgery 5 on top of NormalCheck and ChestParts, with the open-chest parts under a Vessels
 * object inside CloseChestPart. Each vessel i gets a zone, a hidden tube of color i and a tube
 * tool at VesselSpots[i]. The clamp tool, the scissor tool and the scissor cut all share the one
 * array of four zones. The bad heart and the hidden new-heart zone share one spot, and the bad
 * heart's tray is scaled down so its box can be sized in large units.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Local positions under Vessels; index i pairs with colors[i], so spot 0 belongs to the green
    /// tube.
    /// </summary>
    static readonly Vector2[] VesselSpots = { new Vector2(-0.67f, 2.93f), new Vector2(0.23f, 2.573f), new Vector2(1.183f, 1.731f), new Vector2(2.51f, 1.1f) };

    /// <summary>
    /// Surgery 5, the heart transplant: the normal check, the chest parts, and in the open chest four vessels (each
    /// with its hidden clamp sprite) at the scissor's cut spots, the bad heart, the tray its box slides into, the
    /// device screen, the four tubes and the new heart's place; the level's tools wait on the plate.
    /// </summary>
    static void BuildSurgery5()
    {
        Surgery5Controller c = NormalCheck<Surgery5Controller>();
        ChestParts(c);
        Transform vessels = Go("Vessels", c.CloseChestPart.transform, 0, -1.83f).transform;
        string[] colors = { "Green", "Yellow", "Red", "Blue" };
        BoxCollider2D[] zones = new BoxCollider2D[4];
        SpriteRenderer[] tubes = new SpriteRenderer[4];
        CollisionEnterTool[] tubeTools = new CollisionEnterTool[4];
        for (int i = 0; i < 4; i++)
        {
            zones[i] = ChestZone("Vessel" + (i + 1), vessels, VesselSpots[i].x, VesselSpots[i].y, 0.3f, 0.3f);
            tubes[i] = Add<SpriteRenderer>("Tube" + colors[i], vessels, VesselSpots[i].x, VesselSpots[i].y);
            tubes[i].gameObject.SetActive(false);
            tubeTools[i] = Tool<CollisionEnterTool>("Tube" + colors[i] + "Tool", c, zones[i]);
        }
        // Clamp i is the SpriteRenderer on zone i's own object, so the order follows the zones;
        // where a zone has none, GetComponent gives null.
        c.Clamps = System.Array.ConvertAll(zones, z => z.GetComponent<SpriteRenderer>());
        c.TubeGreen = tubes[0]; c.TubeYellow = tubes[1]; c.TubeRed = tubes[2]; c.TubeBlue = tubes[3];
        c.TubeGreenTool = tubeTools[0]; c.TubeYellowTool = tubeTools[1]; c.TubeRedTool = tubeTools[2]; c.TubeBlueTool = tubeTools[3];
        // Both tools and the scissor cut below hold the same zones array, not copies, so changing
        // one element changes it for all three.
        c.ClampTool = Tool<CollisionEnterTool>("ClampTool", c, zones);
        c.ScissorTool = Tool<CollisionEnterTool>("ScissorTool", c, zones);
        TubeScissorTool cut = c.ScissorCutTool = Add<TubeScissorTool>("ScissorCut", vessels);
        cut.SideA = Add<SpriteRenderer>("ScissorSideA", cut.transform);
        cut.SideB = Add<SpriteRenderer>("ScissorSideB", cut.transform);
        cut.Collider2Ds = zones;
        cut.gameObject.SetActive(false);

        c.HeartBad = ChestZone("HeartBad", vessels, 0.83f, 0.81f, 0.5f, 0.5f).GetComponent<SpriteRenderer>();
        c.HeartBad.transform.localScale = Vector3.one * 2.013758f;
        // Called with no colliders, so this tool's colliders array is empty.
        c.TweezerTool1 = Tool<CollisionEnterTool>("HeartTweezerTool", c);
        Transform tray = Go("BadHeartTray", c.GORoot.transform, -1.56f, -0.54f).transform;
        // At this scale, the 1000 by 1000 box below spans 1000 × 0.001 = 1 unit in GORoot's space.
        tray.localScale = Vector3.one * 0.001f;
        BoxCollider2D box = Go("BadHeartBox", tray, 0, 0, typeof(Image)).AddComponent<BoxCollider2D>();
        box.size = new Vector2(1000, 1000);
        box.gameObject.SetActive(false);
        c.BadHeartBox = box;

        c.DeviceScreen = Add<SpriteRenderer>("DeviceScreen", c.GORoot.transform, -5, 2);
        c.DeviceScreen.gameObject.SetActive(false);
        // Same spot as the bad heart but size 1; its sprite is hidden, so only its collider is
        // used, by the new-heart tool.
        BoxCollider2D newHeart = ChestZone("NewHeart", vessels, 0.83f, 0.81f, 1, 1);
        newHeart.GetComponent<SpriteRenderer>().enabled = false;
        c.NewHeartTool = Tool<CollisionEnterTool>("NewHeartTool", c, newHeart);
        // The heart box is an Image on the tools plate, 150 below its centre.
        c.HeartBox = Add<Image>("HeartBox", c.toolsPlate.transform, 0, -150).transform;
    }
}
