/*
 * Assembles a fresh playable scene in code: Build resets the engine host, fixes a 1080 by 1920
 * portrait screen, and creates an inactive root and a prefab holder. It then adds the world
 * objects, the UI canvas, the script fields that link them and the button listeners, and switches
 * the root on last. Every object is made through Make, which the helpers Painted, Label, Button
 * and Panel wrap. Make parents each new object without moving it and adds its components in the
 * order given. Scripts read only references set here, so every field and listener has to be
 * assigned before the closing SetActive(true).
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's one scene in code, as the scene file would hold it: the objects named as the
/// scripts look them up, with the fields the scripts read. Blank sprites stand in for the art. The
/// scene is built inactive and then activated, so it wakes as a loaded scene does.
/// </summary>
public static class GameScene
{
    /// <summary>The fixed frame time the game runs at.</summary>
    public const float FrameTime = 0.02f;

    public static void Build()
    {
        // NewScene drops the previous hierarchy, coroutines, contacts, input and any pending quit,
        // so Build can run again for a fresh game.
        EngineHost.NewScene();
        // The screen size is what viewWidth below and the camera's screen-to-world conversion
        // divide by.
        Screen.width = 1080;
        Screen.height = 1920;
        GameObject scene = Make("Scene", null);
        // Switched off at once so that nothing created under it is active until the final
        // SetActive(true).
        scene.SetActive(false);
        // Prefabs sit under an object that is never activated, out of the running scene.
        GameObject prefabs = Make("Prefabs", null);
        prefabs.SetActive(false);

        // The manager comes first, so its scripts start before the ones that read them.
        GameObject manager = Make("Manager", scene, typeof(MenuManager), typeof(ShopManager), typeof(AdManager), typeof(PlayServices), typeof(SoundController), typeof(AudioSource));
        GameObject camera = Make("Main Camera", scene, typeof(Camera), typeof(AudioSource));
        camera.tag = "MainCamera";
        // orthographicSize is half the visible height, so the camera shows 120 world units from
        // bottom to top.
        camera.GetComponent<Camera>().orthographicSize = 60;
        // Worked example: 120 * 1080 / 1920 = 67.5, the visible width in world units at this
        // aspect ratio.
        float viewHeight = 120, viewWidth = viewHeight * Screen.width / Screen.height;

        // The world: play area, blinking background, centre, ship, elements and trails.
        GameObject area = Painted(Make("PlayableArea", scene, typeof(SpriteRenderer), typeof(PolygonCollider2D), typeof(BGResizer)), "Area", 1, 1, new Color(0.1f, 0.1f, 0.2f));
        area.tag = "PlayableArea";
        // In the host's physics, a pair of colliders counts only when at least one of them is a
        // trigger.
        area.GetComponent<PolygonCollider2D>().isTrigger = true;
        BGResizer resizer = area.GetComponent<BGResizer>();
        resizer.resize = true;
        resizer.frequency = 4;
        resizer.strenght = 3.75f;
        // SmallerLimit is a bare child of the area with no components; only its local scale of 20
        // by 35 is set.
        resizer.smallerLimit = Make("SmallerLimit", area);
        resizer.smallerLimit.transform.localScale = new Vector3(20, 35, 1);

        GameObject blinking = Painted(Make("BlinkingBG", scene, typeof(SpriteRenderer), typeof(BGBlinker)), "Background", 1, 1, Color.black);
        // Scaled to the full 67.5 by 120 view, so its 1 by 1 sprite covers the screen; the same
        // object becomes the spawner's spawnArea below.
        blinking.transform.localScale = new Vector3(viewWidth, viewHeight, 1);
        BGBlinker blinker = blinking.GetComponent<BGBlinker>();
        blinker.frequency = 1;
        blinker.colorA = new Color(0.5f, 0, 0);
        blinker.colorB = Color.black;

        // The ship holds the scene's only Rigidbody2D. The host counts a trigger pair only if it
        // has a body, so only pairs that include the ship can register a contact.
        GameObject ship = Painted(Make("Ship", scene, typeof(SpriteRenderer), typeof(TrailRenderer), typeof(PolygonCollider2D), typeof(Rigidbody2D), typeof(ShipCollector)), "Ship", 5, 5, Color.white);
        ship.GetComponent<PolygonCollider2D>().isTrigger = true;
        // y = -48 lies inside the camera's half height of 60, 12 units above the bottom edge.
        ship.transform.position = new Vector3(0, -48);
        // The steering object has no sprite; ShipRotator reaches the ship only through this field.
        Make("Steering", scene, typeof(ShipRotator)).GetComponent<ShipRotator>().ship = ship;

        // Elements is an empty parent; both the spawner's parent and the center collector's
        // elementsParent point at it.
        GameObject elements = Make("Elements", scene);
        GameObject center = Painted(Make("Center", scene, typeof(SpriteRenderer), typeof(PolygonCollider2D), typeof(CenterCollector)), "Center", 10, 10, Color.white);
        center.GetComponent<PolygonCollider2D>().isTrigger = true;
        // Glow is a child of Center, so it moves with it; it has no collider and takes no part in
        // contacts.
        Painted(Make("Glow", center, typeof(SpriteRenderer), typeof(CenterGlow)), "Glow", 14, 14, new Color(1, 0.9f, 0.2f)).GetComponent<CenterGlow>().Ship = ship;

        // Kept under the inactive holder, so it never shows by itself; each element prefab holds a
        // reference to it.
        GameObject questionMark = Painted(Make("QuestionMark", prefabs, typeof(SpriteRenderer)), "QuestionMark", 2, 2, Color.white);
        Spawner spawner = Make("Spawner", scene, typeof(Spawner)).GetComponent<Spawner>();
        spawner.frequency = 0.8f;
        spawner.parent = elements.transform;
        spawner.spawnArea = blinking;
        spawner.player = ship;
        // Each tuple becomes one prefab named after its tag and one SpawnElement. Ruby gets rarity
        // 7 and base value 2, Amber gets rarity 3 and base value 4, and both get spawnNumber 12.
        spawner.SpawnElements = new (string tag, int rarity, float baseValue)[] { ("Ruby", 7, 2f), ("Amber", 3, 4f) }.Select(kind =>
        {
            // The element's collider is not a trigger; contacts with the ship still register
            // because the ship's collider is one.
            GameObject prefab = Painted(Make(kind.tag, prefabs, typeof(SpriteRenderer), typeof(PolygonCollider2D), typeof(ElementSoul)), "Element", 4, 4, Color.white);
            prefab.GetComponent<ElementSoul>().baseValue = kind.baseValue;
            prefab.GetComponent<ElementSoul>().qMark = questionMark;
            return new Spawner.SpawnElement { tag = kind.tag, spawnNumber = 12, rarity = kind.rarity, prefab = prefab };
        }).ToList();

        BGTrail trails = Make("BGTrail", scene, typeof(BGTrail)).GetComponent<BGTrail>();
        trails.TrailNumber = 6;
        // The trail prefab is a bare TrailRenderer object, also kept under the inactive holder.
        trails.prefab = Make("Trail", prefabs, typeof(TrailRenderer));

        // The interface.
        GameObject canvas = Make("Canvas", scene, typeof(RectTransform), typeof(Translator));
        GameObject background = Make("BackGround", canvas, typeof(RectTransform), typeof(Image));
        GameObject mainMenu = Make("MainMenu", canvas, typeof(RectTransform));
        GameObject scorer = Make("Scorer", mainMenu, typeof(RectTransform));
        Label("Top", scorer, "");
        Label("Last", scorer, "");
        GameObject shopButton = Button("Shop", mainMenu, "SHOP");
        // A null label creates no child Text, unlike Shop and Back, whose label is child 0.
        GameObject utils = Button("Utils", mainMenu, null);
        GameObject utilsPanel = Make("UtilsPanel", utils, typeof(RectTransform));
        // Starts hidden; the Utils button's listener at the end toggles it.
        utilsPanel.SetActive(false);
        GameObject sound = Button("Sound", utilsPanel, null);
        sound.AddComponent<Image>();
        GameObject leaderboard = Button("Leaderboard", utilsPanel, null);
        GameObject achievements = Button("Achievements", utilsPanel, null);

        GameObject shopMenu = Make("ShopMenu", canvas, typeof(RectTransform));
        // Both panels are 200 wide with a vertical layout; the host's press command picks a shop
        // item by its child index inside them.
        RectTransform shipPanel = Panel("ShipPanel", shopMenu), colorPanel = Panel("ColorPanel", shopMenu);
        GameObject stats = Make("StatsText", shopMenu, typeof(RectTransform));
        // Four empty labels, created under StatsText in this order.
        foreach (string stat in new[] { "Speed", "SpeedChange", "Weight", "WeightChange" }) Label(stat, stats, "");
        GameObject buy = Button("Buy", shopMenu, "");
        // The price label sits inside an Image child of Buy, after Buy's own empty label at child
        // 0.
        Label("PriceText", Make("Price", buy, typeof(RectTransform), typeof(Image)), "");
        GameObject back = Button("Back", shopMenu, "BACK");

        GameObject play = Button("Play", canvas, null);
        // Play's children end up as PlayShip at index 0 and PlayLabel at index 1, which is why the
        // translator reads GetChild(1).
        Make("PlayShip", play, typeof(RectTransform), typeof(Image));
        Label("PlayLabel", play, "PLAY");
        GameObject perkSign = Make("PerkSign", canvas, typeof(RectTransform));
        Label("PerkTime", perkSign, "");
        // PerkNameLabel is nested inside PerkName and is the object that carries PerkNamer.
        Label("PerkNameLabel", Label("PerkName", perkSign, "").gameObject, "").gameObject.AddComponent<PerkNamer>();
        Text tutorial = Label("Tutorial", canvas, "");
        Text quit = Label("QuitMenu", canvas, "");
        GameObject money = Make("MoneyCount", canvas, typeof(RectTransform), typeof(Animator));
        Label("MoneyText", money, "0");
        Text score = Label("Score", canvas, "0");

        Translator translator = canvas.GetComponent<Translator>();
        // Texts and both translation arrays are matched by index, five entries each: play, shop,
        // back, tutorial and quit.
        translator.Texts = new[] { play.transform.GetChild(1).GetComponent<Text>(), shopButton.transform.GetChild(0).GetComponent<Text>(), back.transform.GetChild(0).GetComponent<Text>(), tutorial, quit };
        // In these strings \\n is a literal backslash followed by n, not a line break.
        translator.it_translations = new[] { "GIOCA", "NEGOZIO", "INDIETRO", "Tieni premuto lo schermo\\nper sterzare", "Premi di nuovo per uscire" };
        translator.en_translations = new[] { "PLAY", "SHOP", "BACK", "Hold the screen\\nto steer", "Press again to quit" };

        // The manager's scripts, filled in now that their objects exist.
        MenuManager menu = manager.GetComponent<MenuManager>();
        menu.BackGround = background;
        menu.MainMenu = mainMenu;
        menu.ShopMenu = shopMenu;
        menu.PlayButton = play;
        menu.PerkSign = perkSign;
        menu.Scorer = scorer;
        menu.Tutorial = tutorial.gameObject;
        menu.QuitMenu = quit.gameObject;
        menu.UtilsButton = utils;
        menu.defeat = new AudioClip("Defeat");

        ShopManager shop = manager.GetComponent<ShopManager>();
        shop.BuyButton = buy;
        shop.StatsText = stats;
        shop.ShipPanel = shipPanel;
        shop.ColorPanel = colorPanel;
        shop.ItemPrefab = Make("Item", prefabs, typeof(RectTransform), typeof(Image), typeof(Button));
        shop.CurrentIconPrefab = Make("CurrentIcon", prefabs, typeof(RectTransform), typeof(Image));
        shop.buyPrefab = Make("BuyIconPrefab", prefabs, typeof(RectTransform), typeof(Image));
        // Three ship items, each with a 5 by 5 blank sprite named after it, the same size as the
        // ship's own sprite.
        shop.ShipItems = new (string name, int speed, int weight)[] { ("Arrow", 120, 80), ("Dart", 150, 90), ("Saucer", 100, 50) }.Select(item => new ShopManager.ShopItem
        {
            isShip = true, speed = item.speed, weight = item.weight, sprite = UnityEngine.Sprite.Blank(item.name, 5, 5),
        }).ToArray();
        // Colour items set only a colour, so isShip keeps its default of false.
        shop.ColorItems = new[] { Color.white, new Color(0, 1, 1), new Color(1, 0.9f, 0.2f) }.Select(color => new ShopManager.ShopItem { color = color }).ToArray();

        SoundController soundController = manager.GetComponent<SoundController>();
        soundController.SoundButton = sound;
        soundController.SoundOn = UnityEngine.Sprite.Blank("SoundOn", 1, 1);
        soundController.SoundOff = UnityEngine.Sprite.Blank("SoundOff", 1, 1);

        CenterCollector collector = center.GetComponent<CenterCollector>();
        collector.elementsParent = elements;
        collector.PlayableArea = area;
        collector.scoreText = score;

        // What the scene's buttons call.
        play.GetComponent<Button>().onClick.AddListener(menu.StartPlaying);
        shopButton.GetComponent<Button>().onClick.AddListener(menu.SwitchMenu);
        back.GetComponent<Button>().onClick.AddListener(menu.SwitchMenu);
        buy.GetComponent<Button>().onClick.AddListener(shop.BuySelectedItems);
        sound.GetComponent<Button>().onClick.AddListener(soundController.SwitchSoundState);
        leaderboard.GetComponent<Button>().onClick.AddListener(manager.GetComponent<PlayServices>().LeaderBoard);
        achievements.GetComponent<Button>().onClick.AddListener(manager.GetComponent<PlayServices>().Achievements);
        // Utils toggles its own child panel through a lambda rather than a script method.
        utils.GetComponent<Button>().onClick.AddListener(() => utilsPanel.SetActive(!utilsPanel.activeSelf));

        // The Prefabs holder is never switched on, so its objects only run as clones placed under
        // active parents.
        scene.SetActive(true);
    }

    private static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        // A RectTransform has to be given to the constructor, because it replaces the Transform
        // rather than being added beside it; every other type is added on the next lines.
        GameObject go = new GameObject(name, components.Where(type => type == typeof(RectTransform)).ToArray());
        // worldPositionStays false keeps the local values as they are; a null parent leaves the
        // object as a root.
        go.transform.SetParent(parent?.transform, false);
        foreach (Type type in components.Where(type => type != typeof(RectTransform))) go.AddComponent(type);
        return go;
    }

    private static GameObject Painted(GameObject go, string sprite, float width, float height, Color color)
    {
        // The object must already have a SpriteRenderer; otherwise GetComponent gives null and
        // this assignment throws.
        go.GetComponent<SpriteRenderer>().sprite = UnityEngine.Sprite.Blank(sprite, width, height);
        go.GetComponent<SpriteRenderer>().color = color;
        return go;
    }

    private static Text Label(string name, GameObject parent, string text)
    {
        Text label = Make(name, parent, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    private static GameObject Button(string name, GameObject parent, string label)
    {
        GameObject button = Make(name, parent, typeof(RectTransform), typeof(Button));
        // Only null skips the label; an empty string still creates a child named name + "Label".
        if (label != null) Label(name + "Label", button, label);
        return button;
    }

    private static RectTransform Panel(string name, GameObject parent)
    {
        GameObject panel = Make(name, parent, typeof(RectTransform), typeof(VerticalLayoutGroup));
        ((RectTransform)panel.transform).sizeDelta = new Vector2(200, 0);
        return (RectTransform)panel.transform;
    }
}
