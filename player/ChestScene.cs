using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The OpenCloseChestSurgeryController parts of surgeries 2 to 5 (call after NormalCheck): the chest tools on the
    /// tools plate, and under GORoot the chest zone, the syringe and pliers, the WoundSet and the CloseChestPart, both
    /// dormant until the controller shows them. Drawn lines run 184 units down their 0.01-scaled canvas, from the tool
    /// to its "...Paint" object; the bandage roll lies 1.8 above the wound's centre.
    /// </summary>
    static void ChestParts(OpenCloseChestSurgeryController c)
    {
        Transform root = c.GORoot.transform;
        c.RipSpreaderCollider2D = Zone("ChestZone", root, 0, 1.33f);
        c.AnestheticTool = Tool<CollisionEnterTool>("AnestheticTool", c, c.RipSpreaderCollider2D);
        c.RipSpreaderTool = Tool<CollisionEnterTool>("RipSpreaderTool", c, c.RipSpreaderCollider2D);
        c.AnestheticClickTool = ChestZone("AnestheticSyringe", root, 0.5f, 1.33f, 1, 1).gameObject.AddComponent<SpriteTouch>();
        c.AnestheticClickTool.gameObject.SetActive(false);
        c.RipSpreaderClickTool = ChestZone("RipSpreader", root, 0, 1.33f, 1, 1).gameObject.AddComponent<RipSpreaderTool>();
        c.RipSpreaderClickTool.SpriteTouch = c.RipSpreaderClickTool.gameObject.AddComponent<SpriteTouch>();
        c.RipSpreaderClickTool.gameObject.SetActive(false);

        OpenCloseWoundScript w = c.WoundSet = Add<OpenCloseWoundScript>("WoundSet", root, 0, 1.33f);
        w.MarkPenTool = ChestLine(w.transform, "MarkPen");
        w.MarkPenToolSet = ChestZone("MarkLine", w.transform, 0, 0, 0.3f, 1.84f).transform;
        w.ScalpelTool = Tool<CollisionEnterTool>("ScalpelTool", c, w.MarkPenToolSet.GetComponent<Collider2D>());
        w.ScalpelDrawTool = ChestLine(w.transform, "Scalpel");
        w.ScalpelToolSet = w.ScalpelDrawTool.transform.parent;
        BoxCollider2D wound = ChestZone("Wound", w.transform, 0, 0, 0.4f, 1.84f);
        w.WoundSprite = wound.GetComponent<SpriteRenderer>();
        w.StitcheTool = ChestAnimTool(c, "StitcheTool", wound);
        w.AntiphlogistineTool = ChestAnimTool(c, "AntiphlogistineTool", wound);
        w.BandageTool = Tool<CollisionEnterTool>("BandageTool", c, wound);
        TapeTool tape = w.BandageSpriteSet = Add<TapeTool>("Bandage", w.transform, 0, 0.9f);
        tape.Top = Add<SpriteRenderer>("BandageTop", tape.transform, 0, 0.9f);
        tape.Bottom = Add<SpriteRenderer>("BandageBottom", tape.transform, 0, 0.9f);
        tape.Roll = Add<SpriteDrag>("BandageRoll", tape.transform, 0, 0.9f);
        tape.Roll.gameObject.AddComponent<SpriteRenderer>();
        w.gameObject.SetActive(false);

        OpenCloseChestScript chest = c.CloseChestPart = Add<OpenCloseChestScript>("ChestPart", root, 0, 1.33f);
        chest.BreakGapRoot = ChestZone("BreakGap", chest.transform, 0, 0, 0.6f, 1.8f).transform;
        chest.RemovePart = ChestZone("ChestBone", chest.transform, 0, 0, 0.6f, 1.8f).transform;
        chest.ChestCollider2D = Zone("ChestGap", chest.transform, 0, 0, 1);
        chest.CutterTool = Tool<CollisionEnterTool>("CutterTool", c, chest.BreakGapRoot.GetComponent<Collider2D>());
        chest.TweezerTool1 = Tool<CollisionEnterTool>("TweezerTool1", c, chest.RemovePart.GetComponent<Collider2D>());
        chest.TweezerTool2 = Tool<CollisionEnterTool>("TweezerTool2", c);
        chest.FixatorTool = Tool<CollisionEnterTool>("FixatorTool", c);
        chest.gameObject.SetActive(false);
    }

    /// <summary>
    /// A sprite with a box collider of the given world size (at scale 1).
    /// </summary>
    static BoxCollider2D ChestZone(string name, Transform parent, float x, float y, float w, float h)
    {
        GameObject go = Go(name, parent, x, y, typeof(SpriteRenderer), typeof(BoxCollider2D));
        BoxCollider2D box = go.GetComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        return box;
    }

    /// <summary>
    /// A drawing tool at the top of its line on a 0.01-scaled canvas, with its painter canvas at the line's end.
    /// </summary>
    static DrawLineTool ChestLine(Transform parent, string name)
    {
        Transform canvas = Go(name + "Canvas", parent).transform;
        canvas.localScale = Vector3.one * 0.01f;
        DrawLineTool tool = Go(name, canvas, 0, 92, typeof(Image)).AddComponent<DrawLineTool>();
        PaintCompleteChecker paint = Add<PaintCompleteChecker>(name + "Paint", canvas, 0, -92);
        paint.checkData.checkPoints.AddRange(new[] { new Vector2(0, 92), new Vector2(0, 0), new Vector2(0, -92) });
        tool.painterCanvas = paint;
        return tool;
    }

    static AnimationTool ChestAnimTool(BaseSurgeryController c, string name, Collider2D zone)
    {
        AnimationTool tool = Tool<AnimationTool>(name, c, zone);
        SkeletonAnimation anim = Add<SkeletonAnimation>(name + "Anim", zone.transform.parent);
        anim.gameObject.SetActive(false);
        tool.animationTrans = tool.animFixPosition = anim.transform;
        tool.animationName = "animation";
        return tool;
    }
}
