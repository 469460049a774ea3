/*
 * Builds the menu, shop and game scenes that Program and the tests drive, then plays frames on the
 * built game. Each builder empties the static GameObject.scene first and wires every Inspector
 * field its controllers read. It ends in Load, which sends Awake to every object, in creation
 * order, before any Start. Frame holds one key through a single round of Update. Art makes new
 * objects on every build, so a rebuilt scene shares only names with the last one's sprites and
 * materials, never the objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene as its scene file would hold it: the objects, the Inspector values, and blank
/// named sprites and materials in place of the art. Then sends Awake and Start as the engine does.
/// </summary>
public static class Scenes
{
    public static MainMenuController Main()
    {
        // Clearing drops the old scene, so GameObject.Find and Physics.Raycast see only objects
        // made from here on.
        GameObject.scene.Clear();
        MainMenuController menu = Add<MainMenuController>("MainMenu");
        menu.RateUsUrl = "https://example.com/rate";
        menu.MoreGameUrl = "https://example.com/more-games";
        menu.ShareText = "Climb with me!";
        menu.levelText = Add<Text>("LevelText");
        menu.nextLevel = Add<Text>("NextLevelText");
        menu.service = Add<Service>("Service");
        Load();
        return menu;
    }

    public static ShopController CharacterSelect()
    {
        GameObject.scene.Clear();
        ShopController shop = Add<ShopController>("ShopController");
        shop.playerSkin = Art<Sprite>("PlayerSkin", 4);
        shop.CharSkin = Add<Image>("CharSkin");
        shop.CharButton = Enumerable.Range(0, 4).Select(i => Add<Image>("CharButton" + i)).ToArray();
        shop.buttonSkin = Art<Sprite>("ButtonSkin", 4);
        shop.PopUpBuy = Make("PopUpBuy");
        shop.PopUpText = Add<Text>("PopUpText", shop.PopUpBuy.transform);
        shop.UiText = Add<Text>("UiText");
        shop.rewardSkin = Make("RewardSkin");
        Load();
        return shop;
    }

    public static CharcterControl Game()
    {
        GameObject.scene.Clear();
        Add<AudioSource>("AudioControl");
        BackgroundTex background = Add<BackgroundTex>("Background");
        background.gameObject.AddComponent<Renderer>();
        background.materialsBG = Art<Material>("BG", 3);
        Collider wall = Add<Collider>("Wall");
        // The wall spans x and z from -50 to 50 and y from -3.5 to -2.5, so straight below a hand
        // it comes first only where no rock's box lies above it.
        wall.gameObject.tag = "plane";
        wall.transform.position = new Vector3(0, -3, 0);
        wall.size = new Vector3(100, 1, 100);

        // Rocks in pairs up the wall; the lowest pair hangs under the right and the left hand.
        SpawnNumber rocks = Add<SpawnNumber>("Rocks");
        rocks.minRock = 3;
        rocks.maxRock = 5;
        for (int i = 0; i < 5; i++)
        {
            Transform rock = Make("Rock" + i, rocks.transform).transform;
            Collider ball = Add<Collider>("ball", rock);
            ball.gameObject.tag = "ball";
            // Even indices sit at x 1 and odd ones at x -1, and i / 2 steps z by 2: Rock0
            // (1,-1,0), Rock1 (-1,-1,0), Rock2 (1,-1,2), Rock3 (-1,-1,2), Rock4 (1,-1,4).
            ball.transform.position = new Vector3(i % 2 == 0 ? 1 : -1, -1, 2 * (i / 2));
            ball.size = new Vector3(1, 1, 1);
            // Each rock keeps a hidden crack child, which the tests expect to be shown once the
            // rock is grabbed.
            Make("crack", rock).SetActive(false);
        }

        CharcterControl player = Add<CharcterControl>("Player");
        SpriteManager body = Add<SpriteManager>("Body", player.transform);
        body.spriterd = body.gameObject.AddComponent<SpriteRenderer>();
        body.spriteGroup = Art<Sprite>("Body", 4);
        player.ParentBody = body.gameObject;
        player.RightHand = Make("RightHand", body.transform);
        player.RightHand.transform.position = new Vector3(1, 0, 0);
        player.LeftHand = Make("LeftHand", body.transform);
        player.LeftHand.transform.position = new Vector3(-1, 0, 0);
        player.RightHandP = Make("RightHandP", body.transform);
        player.LeftHandP = Make("LeftHandP", body.transform);
        player.GameOverMenu = Make("GameOverMenu");
        player.GameWinMenu = Make("GameWinMenu");
        player.Land = Make("Land");
        player.Land.transform.position = new Vector3(0, 0, -10);
        player.LevelBar = Add<Slider>("LevelBar");
        player.rewardSkin01 = Make("RewardSkin01");
        player.rewardSkin02 = Make("RewardSkin02");
        player.DieSound = new AudioClip { name = "Die" };
        player.StartSound = new AudioClip { name = "Start" };
        // Two Char sprites are set here, yet the tests expect spriteChar to hold the chosen skin's
        // pair of Pose sprites after loading.
        player.spriteChar = Art<Sprite>("Char", 2);
        player.spriteChar2 = Art<Sprite>("Pose", 8);
        Load();
        return player;
    }

    /// <summary>
    /// One frame: the key is down during it, and every object gets Update.
    /// </summary>
    public static void Frame(KeyCode key)
    {
        Input.key = key;
        Send("Update");
        // Resetting to None makes GetKeyDown true in this frame only, so a later frame with no key
        // sees no press.
        Input.key = KeyCode.None;
    }

    static void Load()
    {
        Send("Awake");
        Send("Start");
    }

    static void Send(string message)
    {
        foreach (GameObject g in GameObject.scene)
        {
            g.SendMessage(message);
        }
    }

    static GameObject Make(string name, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        return g;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        // The new object already holds its Transform, so T is its second component.
        return Make(name, parent).AddComponent<T>();
    }

    static T[] Art<T>(string name, int count) where T : Object, new()
    {
        // Names are the prefix plus the index: Art<Sprite>("Body", 4) gives Body0 to Body3.
        return Enumerable.Range(0, count).Select(i => new T { name = name + i }).ToArray();
    }
}
