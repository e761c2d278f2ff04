/*
 * Builds the map scene in code: a MapUIController gets the camera to pan, two arrow buttons, four
 * touchable patient cards, four hidden story roots, a ghost sprite, a dialog panel, a clear mask
 * and a copy of the PublicBtnList prefab, all placed by fixed coordinates. The UI parts hang under
 * the object found at Level/CanvasUI, while the cards and story roots stay at the scene root. The
 * controller's fields are filled by index, so slot i of the cards, of the story roots and of
 * GameData.PatientName go together.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The map: the camera (moveTarget) pans over four rooms with a patient card each (card i at room i's x);
    /// the story roots sit at the origin, hidden until a story plays.
    /// </summary>
    static void BuildMap()
    {
        Camera camera = MainCamera();
        Canvases();
        // Find needs an object at Level/CanvasUI to exist by this point; if none does, it returns
        // null and reading transform throws.
        Transform canvas = GameObject.Find("Level/CanvasUI").transform;
        Add<PreLoadResourcesManager>("PreLoad");
        MapUIController map = Add<MapUIController>("MapPage");
        map.moveTarget = camera.transform;
        Transform arrows = Go("Arrows", canvas).transform;
        map.leftButton = MapButton("btn_left", arrows, -5.5f);
        map.rightButton = MapButton("btn_right", arrows, 5.5f);
        // Room x positions for cards 1 to 4; the loop below is fixed at four, matching these
        // entries.
        float[] roomX = { 0f, 7.48f, 15.24f, 22.82f };
        SpriteTouch[] cards = new SpriteTouch[4];
        Transform[] stories = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // Cards have no parent and sit at y = -1; for example, card3 lands at (15.24, -1).
            GameObject card = Go("card" + (i + 1), null, roomX[i], -1, typeof(SpriteRenderer), typeof(PatientInfo));
            // Gives each card a 2 by 3 touch area.
            card.AddComponent<BoxCollider2D>().size = new Vector2(2, 3);
            cards[i] = card.AddComponent<SpriteTouch>();
            // GameData.PatientName needs at least four entries, and its order must match the lady,
            // uncle, girl and boy fields filled below, or a root's name and its field disagree.
            stories[i] = Go(GameData.PatientName[i] + "Story").transform;
            stories[i].gameObject.SetActive(false);
        }
        map.card1 = cards[0];
        map.card2 = cards[1];
        map.card3 = cards[2];
        map.card4 = cards[3];
        map.ladyStoryRoot = stories[0];
        map.uncleStoryRoot = stories[1];
        map.girlStoryRoot = stories[2];
        map.boyStoryRoot = stories[3];
        // The ghost is a child of the fourth story root at (2, 1), and it is also switched off
        // itself, so showing that root alone does not show it.
        map.Ghost = Add<SpriteRenderer>("Ghost", stories[3], 2, 1);
        map.Ghost.gameObject.SetActive(false);
        map.DialogPanel = Add<Image>("DialogPanel", canvas, 0, -3);
        map.DialogText = Add<Text>("DialogText", map.DialogPanel.transform);
        // Neither the dialog text nor the clear mask below takes raycasts, so clicks pass through
        // them to what lies beneath.
        map.DialogText.raycastTarget = false;
        map.Mask = Add<Image>("Mask", canvas);
        map.Mask.color = new Color(0, 0, 0, 0);
        map.Mask.raycastTarget = false;
        PublicBtnListController buttons = Object.Instantiate(Resources.Load<PublicBtnListController>("PublicBtnList"));
        // Instantiate names the copy with a (Clone) suffix; renaming it restores the plain prefab
        // name.
        buttons.name = "PublicBtnList";
        // Passing false keeps the prefab's local layout rather than its world position.
        buttons.transform.SetParent(canvas, false);
        map.publicBtnListController = buttons;
    }

    static Button MapButton(string name, Transform parent, float x)
    {
        GameObject go = Go(name, parent, x, 0, typeof(Image));
        return go.AddComponent<Button>();
    }
}
