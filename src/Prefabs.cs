/*
 * Resources.Register pairs each prefab name with a builder that receives a root GameObject and
 * fills it. Pop-up builders call SetUpPopUp first, which turns the root into a mask and returns a
 * zero-scaled Container that they then fill; the other builders put their parts straight on the
 * root. AddChild, AddImage, AddButton and AddText make the children, each with a RectTransform,
 * and the builders store the returned components in the controllers' fields. Effect names get an
 * empty root, and every patient name, plain and with _story, gets an Animator and an Armature.
 */
using Bones2D;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's prefabs that the scripts load by name, each in its plainest working form: the
/// objects and components the code looks up or binds. Art is left blank; effects and patient
/// armatures are placeholders. The host calls Register once at start.
/// </summary>
public static class Prefabs
{
    public static void Register()
    {
        Resources.Register("BlockLayer", BuildBlockLayer);
        Resources.Register("PresentView", BuildPresentView);
        Resources.Register("ConfirmPopUp", BuildConfirmPopUp);
        Resources.Register("SceneLocked", BuildSceneLocked);
        Resources.Register("Shop", BuildShop);
        Resources.Register("RateUS", BuildRateUS);
        Resources.Register("TalkUI", BuildTalkUI);
        Resources.Register("PublicBtnList", BuildPublicBtnList);
        Resources.Register("FingerTips", BuildFingerTips);
        Resources.Register("ToolTips", BuildToolTips);

        // Four effect names share BuildBlank, so each one gets a root with nothing added.
        string[] effects = { "1toolstar", "2levefinish", "5clickLevel", "17unlock" };
        foreach (string effect in effects)
        {
            Resources.Register(effect, BuildBlank);
        }
        // Each patient is registered twice, under its name and under its name plus _story, both
        // with the same armature builder; GameData.PatientName decides how many are registered.
        foreach (string patient in GameData.PatientName)
        {
            Resources.Register(patient, BuildArmature);
            Resources.Register(patient + "_story", BuildArmature);
        }
    }

    /// <summary>
    /// A full-screen image that takes every touch while a pop-up closes.
    /// </summary>
    private static void BuildBlockLayer(GameObject root)
    {
        root.AddComponent<RectTransform>();
        root.AddComponent<Image>();
        root.AddComponent<BlockLayer>();
    }

    private static void BuildPresentView(GameObject root)
    {
        PresentView view = root.AddComponent<PresentView>();
        // SetUpPopUp runs before the content is added, because the content goes into the Container
        // it returns.
        RectTransform container = SetUpPopUp(view, root);
        // The message is fixed text and is not kept in a field, unlike the confirm pop-up's
        // message.
        AddText("Message", container, "Well done!");
        view.nextButton = AddButton("btn_next", container);
        view.replayButton = AddButton("btn_replay", container);
    }

    private static void BuildConfirmPopUp(GameObject root)
    {
        ConfirmPopUpController alert = root.AddComponent<ConfirmPopUpController>();
        RectTransform container = SetUpPopUp(alert, root);
        // The message starts empty; the controller reaches it through this field.
        alert.message = AddText("Message", container, string.Empty);
        alert.yesButton = AddButton("btn_yes", container);
        alert.noButton = AddButton("btn_no", container);
    }

    /// <summary>
    /// The lock page: quit and unlock buttons, and the video alert (hidden until shown) with its
    /// message, video, buy and close buttons.
    /// </summary>
    private static void BuildSceneLocked(GameObject root)
    {
        root.AddComponent<RectTransform>();
        root.AddComponent<Image>();
        SceneLockedController page = root.AddComponent<SceneLockedController>();
        page.quitButton = AddButton("btn_quit", root.transform);
        page.unlockButton = AddButton("btn_unlock", root.transform);
        // The alert is a child of the page root, and its message and three buttons are children of
        // the alert, so hiding the alert hides them all.
        GameObject alert = AddChild("VideoAlert", root.transform);
        alert.AddComponent<Image>();
        page.videoAlert = alert;
        page.message = AddText("Message", alert.transform, string.Empty);
        page.videoButton = AddButton("btn_video", alert.transform);
        page.buyButton = AddButton("btn_buy", alert.transform);
        page.closeButton = AddButton("btn_close", alert.transform);
    }

    /// <summary>
    /// btn_buy_0..3 buy ShopController.Products in order: full pack, patients, levels, no ads.
    /// </summary>
    private static void BuildShop(GameObject root)
    {
        ShopController shop = root.AddComponent<ShopController>();
        RectTransform container = SetUpPopUp(shop, root);
        shop.message = AddText("Message", container, string.Empty);
        // The array length sets the number of buttons, and slot i is also the name suffix; for
        // example, slot 2 is btn_buy_2.
        shop.buyButtons = new Button[4];
        for (int i = 0; i < shop.buyButtons.Length; i++)
        {
            shop.buyButtons[i] = AddButton("btn_buy_" + i, container);
        }
        shop.closeButton = AddButton("btn_close", container);
    }

    private static void BuildRateUS(GameObject root)
    {
        RateUS rate = root.AddComponent<RateUS>();
        RectTransform container = SetUpPopUp(rate, root);
        AddText("Message", container, "Do you like this game? Please rate us!");
        rate.rateButton = AddButton("btn_rate", container);
        rate.laterButton = AddButton("btn_later", container);
    }

    private static void BuildTalkUI(GameObject root)
    {
        root.AddComponent<RectTransform>();
        TalkUIController talk = root.AddComponent<TalkUIController>();
        // The left and right panels are built the same way, and their children share the names
        // Avatar, Name and Text, so a name alone does not pick one panel.
        GameObject left = AddChild("Left", root.transform);
        left.AddComponent<Image>();
        talk.leftPanel = left;
        talk.leftAvatar = AddImage("Avatar", left.transform);
        // Name is an Image, not a Text.
        talk.leftName = AddImage("Name", left.transform);
        talk.leftText = AddText("Text", left.transform, string.Empty);
        GameObject right = AddChild("Right", root.transform);
        right.AddComponent<Image>();
        talk.rightPanel = right;
        talk.rightAvatar = AddImage("Avatar", right.transform);
        talk.rightName = AddImage("Name", right.transform);
        talk.rightText = AddText("Text", right.transform, string.Empty);
        // The next button sits on the root, outside both panels, so hiding either panel leaves it
        // in place.
        talk.nextButton = AddButton("btn_next", root.transform);
    }

    /// <summary>
    /// Not loaded by the scripts: a ready-made quit / skip / check list bar for the scene
    /// builders.
    /// </summary>
    private static void BuildPublicBtnList(GameObject root)
    {
        root.AddComponent<RectTransform>();
        PublicBtnListController list = root.AddComponent<PublicBtnListController>();
        list.quitButton = AddButton("btn_quit", root.transform);
        list.skipButton = AddButton("btn_skip", root.transform);
        // CheckList is a bare RectTransform child with no graphic; only its transform is kept.
        list.checkList = AddChild("CheckList", root.transform).transform;
    }

    private static void BuildFingerTips(GameObject root)
    {
        root.AddComponent<RectTransform>();
        root.AddComponent<Image>();
        root.AddComponent<FingerTips>();
    }

    private static void BuildToolTips(GameObject root)
    {
        root.AddComponent<RectTransform>();
        root.AddComponent<Image>();
        root.AddComponent<ToolTips>();
    }

    /// <summary>
    /// Adds nothing, so the effect's root stays as it was handed in.
    /// </summary>
    private static void BuildBlank(GameObject root)
    {
    }

    private static void BuildArmature(GameObject root)
    {
        // Neither component gets a controller or data here.
        root.AddComponent<Animator>();
        root.AddComponent<Armature>();
    }

    /// <summary>
    /// The root is the full-screen mask; the returned container (opened by scaling from zero)
    /// holds the pop-up's content.
    /// </summary>
    private static RectTransform SetUpPopUp(BasePopUp pop, GameObject root)
    {
        root.AddComponent<RectTransform>();
        // The root's Image becomes pop.mask, and the content goes one level down, in Container.
        pop.mask = root.AddComponent<Image>();
        RectTransform container = AddChild("Container", root.transform).GetComponent<RectTransform>();
        // At scale zero the container and all its content stay invisible until something scales it
        // up.
        container.localScale = Vector3.zero;
        pop.container = container;
        pop.animType = BasePopUp.AnimType.Scale;
        // The empty array and three new UnityEvents leave these fields non-null, so listeners can
        // be added and the array looped over without null checks.
        pop.animDisables = new Graphic[0];
        pop.onStartEvent = new UnityEvent();
        pop.onShowEvent = new UnityEvent();
        pop.onCloseEvent = new UnityEvent();
        return container;
    }

    private static GameObject AddChild(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        // The RectTransform is added before parenting, so the child is a UI element from the
        // start; false keeps its default local values under the parent.
        go.AddComponent<RectTransform>();
        go.transform.SetParent(parent, false);
        return go;
    }

    private static Image AddImage(string name, Transform parent)
    {
        return AddChild(name, parent).AddComponent<Image>();
    }

    private static Button AddButton(string name, Transform parent)
    {
        GameObject go = AddChild(name, parent);
        // The Image is added before the Button, so the button has a graphic on its own object.
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    private static Text AddText(string name, Transform parent, string text)
    {
        Text label = AddChild(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }
}
