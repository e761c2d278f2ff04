using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Surgery 4, the vein blockage: the normal check, the chest parts, and in the open chest the window to tap open,
    /// holding the blockage cyst for the cleaner and a column of three veins (each with its drop sprite as child 0)
    /// for the dropper and its click set.
    /// </summary>
    static void BuildSurgery4()
    {
        Surgery4Controller c = NormalCheck<Surgery4Controller>();
        ChestParts(c);
        Transform chest = c.CloseChestPart.transform;
        c.ClickOpenWindow = ChestZone("VeinsDoor", chest, -1.2f, -0.3f, 1, 1.8f).gameObject.AddComponent<SpriteTouch>();
        c.VeinsBlockWindow = Add<VeinsBlockWindowScript>("VeinsWindow", chest, -1.2f, -0.3f);
        Transform window = c.VeinsBlockWindow.transform;
        BoxCollider2D cyst = ChestZone("Cyst", window, 0.6f, 0, 0.5f, 0.5f);
        c.Cyst1 = cyst.GetComponent<SpriteRenderer>();
        c.CleanerTool = Tool<VeinsCleanerTool>("CleanerTool", c, cyst);
        c.CleanerTool.stayTime = 2;
        c.Collider2Ds = new Collider2D[3];
        for (int i = 0; i < c.Collider2Ds.Length; i++)
        {
            Collider2D vein = c.Collider2Ds[i] = ChestZone("Vein" + (i + 1), window, 0, 0.6f - 0.6f * i, 0.3f, 0.3f);
            Add<SpriteRenderer>("VeinDrop" + (i + 1), vein.transform).gameObject.SetActive(false);
        }
        c.DropTool = Tool<CollisionEnterTool>("DropperTool", c);
        c.DropToolSet = ChestZone("Dropper", window, 0, 0, 0.3f, 0.6f).gameObject.AddComponent<SpriteTouch>();
        c.VeinsBlockWindow.gameObject.SetActive(false);
    }
}
