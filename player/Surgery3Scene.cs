using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Surgery 3, the pericardial cyst: the normal check, the chest parts, and in the open chest the cyst with its cut
    /// (the wound sprite), the injector set that draws the fluid out and three stitch points.
    /// </summary>
    static void BuildSurgery3()
    {
        Surgery3Controller c = NormalCheck<Surgery3Controller>();
        ChestParts(c);
        Transform chest = c.CloseChestPart.transform;
        BoxCollider2D cyst = ChestZone("Cyst", chest, -1.2f, 1.2f, 1, 1);
        c.Cyst = cyst.GetComponent<SpriteRenderer>();
        c.Wound = Add<SpriteRenderer>("CystWound", cyst.transform);
        c.ScalpelTool = Tool<CollisionEnterTool>("CystScalpelTool", c, cyst);
        c.InjectorTool = Tool<CollisionEnterTool>("InjectorTool", c, cyst);
        Collider2D[] stitches = new Collider2D[3];
        for (int i = 0; i < stitches.Length; i++)
        {
            stitches[i] = ChestZone("Stitch" + (i + 1), cyst.transform, 0, 0.5f * (i - 1), 0.4f, 0.4f);
        }
        c.StitcheTool = Tool<CollisionEnterTool>("SutureTool", c, stitches);

        InjectorTool set = c.InjectorToolSet = ChestZone("InjectorSet", cyst.transform, 0, 0, 1, 1).gameObject.AddComponent<InjectorTool>();
        set.gameObject.AddComponent<SpriteTouch>();
        set.Bar = Add<SpriteRenderer>("InjectorBar", set.transform);
        set.Content = Add<SpriteRenderer>("InjectorContent", set.transform);
        set.gameObject.SetActive(false);
    }
}
