using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The home page: the shade over the scrolling ground and wall, the logo, the play button and the four small
    /// buttons, named as the controller's switch reads them.
    /// </summary>
    static void BuildHome()
    {
        MainCamera();
        Canvases();
        Transform canvas = GameObject.Find("Level/CanvasUI").transform;
        Add<PreLoadResourcesManager>("PreLoad");
        HomePageUIController home = Add<HomePageUIController>("HomePage");
        home.Ground = Add<SpriteRenderer>("Ground", null, 0, -3);
        home.Wall = Add<SpriteRenderer>("Wall", null, 0, 1);
        home.Btn_Logo = Add<Image>("btn_logo", canvas, 0, 2);
        home.Btn_Play = Add<Image>("btn_play", canvas, 0, -1);
        home.Btn_Shop = SmallButton("btn_shop", canvas, -5, -3, 0);
        home.Btn_Privacy = SmallButton("btn_privacy", canvas, -3, -3, 0.1f);
        home.Btn_Rateus = SmallButton("btn_rateus", canvas, 3, -3, 0.2f);
        home.Btn_Music = SmallButton("btn_music", canvas, 5, -3, 0.3f);
        home.Btn_Play.gameObject.AddComponent<UITouchScale>();
        home.Shade = Add<Image>("Shade", canvas);
    }

    static Image SmallButton(string name, Transform canvas, float x, float y, float delay)
    {
        Image image = Add<Image>(name, canvas, x, y);
        image.gameObject.AddComponent<UIButton>().delay = delay;
        image.gameObject.AddComponent<UITouchScale>();
        return image;
    }
}
