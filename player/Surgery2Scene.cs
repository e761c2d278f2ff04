using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Surgery 2, the aorta replacement: the normal check, the chest parts, and in the open chest the aorta (the zone of
    /// the scissor and both tweezers) with its two clamp spots, the scissor's cut tool, the tweezer carrying the old
    /// segment away and the new aorta.
    /// </summary>
    static void BuildSurgery2()
    {
        Surgery2Controller c = NormalCheck<Surgery2Controller>();
        ChestParts(c);
        Transform chest = c.CloseChestPart.transform;
        BoxCollider2D aorta = ChestZone("Aorta", chest, 1.1f, 1.6f, 1.2f, 0.8f);
        c.AortaPart = aorta.GetComponent<SpriteRenderer>();
        c.Clamp1 = Add<SpriteRenderer>("Clamp1", aorta.transform, -0.6f, -0.4f);
        c.Clamp2 = Add<SpriteRenderer>("Clamp2", aorta.transform, 0.7f, 0.4f);
        c.ClampTool1 = Tool<CollisionEnterTool>("ClampTool1", c, Zone("Clamp1Zone", aorta.transform, -0.6f, -0.4f, 0.4f));
        c.ClampTool2 = Tool<CollisionEnterTool>("ClampTool2", c, Zone("Clamp2Zone", aorta.transform, 0.7f, 0.4f, 0.4f));
        c.ScissorTool = Tool<CollisionEnterTool>("ScissorTool", c, aorta);
        c.TweezerTool = Tool<CollisionEnterTool>("TweezerTool", c, aorta);
        c.TweezerWithAortaTool = Tool<CollisionEnterTool>("TweezerWithAortaTool", c, aorta);
        c.ScissorCutTool = Add<ScissorTool>("ScissorCut", chest, 0.2f, 1);
        c.ScissorCutTool.SideA = Add<SpriteRenderer>("ScissorSideA", c.ScissorCutTool.transform);
        c.ScissorCutTool.SideB = Add<SpriteRenderer>("ScissorSideB", c.ScissorCutTool.transform);
        c.AortaTweezerTool = Add<SpriteRenderer>("AortaTweezer", chest, 1.1f, 1.6f);
        c.ReplacedAorta = Add<SpriteRenderer>("NewAorta", chest, 1.1f, 1.6f);
        foreach (Component part in new Component[] { aorta, c.ScissorCutTool, c.AortaTweezerTool, c.ReplacedAorta })
        {
            part.gameObject.SetActive(false);
        }
    }
}
