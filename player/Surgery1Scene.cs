/*
 * Builds surgery 1 on top of NormalCheck: one extra zone for the catheter, two drag tools on the
 * plate, and a hidden catheter window whose sprites, click zones and child parts the controller
 * receives through its fields.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Surgery 1, cardiac catheterisation: the normal check, then the antiseptic spray and the catheter window.
    /// </summary>
    static void BuildSurgery1()
    {
        Surgery1Controller c = NormalCheck<Surgery1Controller>();
        Transform root = c.GORoot.transform;
        c.CatheterCollider2D = Zone("CatheterCollider2D", root);
        // The antiseptic tool hits the AntisepticCollider2D that NormalCheck made; its object also
        // gets the AntisepticTool script with its two smoke images.
        c.AntisepticTool = Tool<CollisionEnterTool>("AntisepticTool", c, c.AntisepticCollider2D);
        AntisepticTool spray = c.AntisepticTool.gameObject.AddComponent<AntisepticTool>();
        spray.Smoke1 = Add<Image>("Smoke1", spray.transform, -60, 60);
        spray.Smoke2 = Add<Image>("Smoke2", spray.transform, -120, 120);
        c.CatheterTool = Tool<CollisionEnterTool>("CatheterTool", c, c.CatheterCollider2D);

        // The window sits at GORoot's origin and is switched off at the end, which also hides its
        // cysts, catheter set and pump.
        CatheterTool window = c.CatheterWindowTool = Go("CatheterWindow", root, 0, 0, typeof(SpriteRenderer)).AddComponent<CatheterTool>();
        window.Cyst0 = Add<SpriteRenderer>("Cyst0", window.transform, -0.5f, 1);
        window.Cyst1 = Add<SpriteRenderer>("Cyst1", window.transform, 0.5f, 1);
        window.CatheterSet = Go("CatheterSet", window.transform, 0, 0, typeof(SpriteRenderer), typeof(SpriteTouch), typeof(BoxCollider2D)).transform;
        window.CatheterGrid = Add<SpriteRenderer>("CatheterGrid", window.CatheterSet, 0, 0.5f);
        window.CatheterGasbag = Add<SpriteRenderer>("CatheterGasbag", window.CatheterSet, 0, 1);
        window.ClickZone = Go("CatheterPump", window.transform, 0, 0, typeof(SpriteRenderer), typeof(BoxCollider2D)).AddComponent<SpriteTouch>();
        window.gameObject.SetActive(false);
    }
}
