/*
 * Builds by hand the objects that make up scenes 0 and 1, serving as the SceneManager's builder:
 * index 0 gets a LevelLoader with its text and slider, and any other index gets the game scene.
 * Every script field is set right after AddComponent, so all wiring is in place before the next
 * engine frame sends Awake. Screens are kept in a static dictionary that Show's closures read when
 * a button is clicked, so they act on the latest build. Buttons get their listeners in the order
 * given, and pooled prefabs are built inactive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Scene 0 and scene 1 as their scene files would hold them (Unity loads those; they are not in the repository)
public static class Scenes
{
    //Menu, Shop, Game, Paused and Lose, the screens of scene 1
    public static Dictionary<string, GameObject> screens;

    public static void Build(int sceneIndex)
    {
        if (sceneIndex == 0) BuildLoader();
        else BuildGame();
    }

    static void BuildLoader()
    {
        LevelLoader loader = Make("LevelLoader").AddComponent<LevelLoader>();
        loader.progressText = Make("Loading").AddComponent<Text>();
        loader.slider = Make("Slider").AddComponent<Slider>();
    }

    static void BuildGame()
    {
        // A fresh dictionary is made on each build; only Menu starts active, and the other four
        // screens are hidden.
        screens = new Dictionary<string, GameObject>();
        foreach (string name in new[] { "Menu", "Shop", "Game", "Paused", "Lose" })
            (screens[name] = Make(name)).SetActive(name == "Menu");

        CameraController camera = Make("Main Camera", null, 0, 5, -10).AddComponent<CameraController>();

        // Player is scaled 3x3x1, so each skin at local y 0.5 sits at world y 1.5 with a 3-high
        // box from y 0 to 3, its bottom on the floor's top.
        Player player = Make("Player", null, 0, 0, 0, 3, 3).AddComponent<Player>();
        // The shadow is not a child of the player: it stands on its own at z -20 with the body's 3
        // by 3 size.
        player.CastQuad = Make("CastQuad", null, 0, 0, -20, 3, 3);
        GameObject[] skins = new GameObject[3];
        for (int i = 0; i < skins.Length; i++)
        {
            // Every skin carries its own body, collider, Animator, collision script and particle,
            // so each can serve as the physical body by itself.
            GameObject skin = skins[i] = Make("Skin" + i, player.transform, 0, 0.5f, 0);
            skin.AddComponent<Rigidbody>();
            skin.AddComponent<BoxCollider>();
            skin.AddComponent<Animator>();
            PlayerCollision collision = skin.AddComponent<PlayerCollision>();
            collision.speedParticle = Make("SpeedParticle", skin.transform);
            collision.speedParticle.SetActive(false);
            // Only skin 0 is active; the physics skips the others, since it looks only at objects
            // active in the hierarchy.
            skin.SetActive(i == 0);
        }
        // The Rigidbody and the camera both start on skin 0, the only active one.
        player.rb = skins[0].GetComponent<Rigidbody>();
        camera.player = skins[0];

        ObjectPooler pooler = Make("ObjectPooler").AddComponent<ObjectPooler>();
        // Twenty floors and six of each obstacle (the default size). Holes traced from the blocks:
        // obsLow leaves the full 10 width open below y 2.5, obsMid leaves x -2 to 2 and y 0 to 4,
        // and obsHigh leaves x -1.25 to 1.25 at full height.
        pooler.pools = new List<ObjectPooler.Pool>
        {
            Pool("Floor", Floor(), 20),
            Pool("obsLow", Obstacle("obsLow", Block(0, 6.25f, 10, 7.5f))),
            Pool("obsMid", Obstacle("obsMid", Block(-3.5f, 5, 3, 10), Block(3.5f, 5, 3, 10), Block(0, 7, 4, 6))),
            Pool("obsHigh", Obstacle("obsHigh", Block(-3.125f, 5, 3.75f, 10), Block(3.125f, 5, 3.75f, 10))),
        };

        MapGenerator map = Make("MapGenerator").AddComponent<MapGenerator>();
        // The map starts at z 0 with no objects placed.
        map.actualPosZ = 0;
        map.arrayOfObjects = new List<GameObject>();

        ScoreAndHealth score = Make("ScoreAndHealth").AddComponent<ScoreAndHealth>();
        score.defaultHealth = 3;
        score.continueHealth = 1;
        // Texts live under their screen, so a text on a hidden screen is skipped by
        // FindObjectsOfType and drops out of the status line.
        score.scoreText = MakeText("Score", "Game");
        score.healthText = MakeText("Health", "Game");
        score.scoreTextEnd = MakeText("ScoreEnd", "Lose");
        score.topScoreText = MakeText("TopScore", "Menu");
        score.moneyText = MakeText("Money", "Menu");

        ButtonsReference buttons = Make("ButtonsReference").AddComponent<ButtonsReference>();
        // These two buttons switch screens but are switched off themselves: they can't be clicked
        // by name, yet code that invokes their onClick directly still gets the screen change.
        buttons.buttonToGame = MakeButton("ToGame", buttons.gameObject, Show("Game", "Menu"));
        buttons.buttonToLose = MakeButton("ToLose", buttons.gameObject, Show("Lose", "Game"));
        buttons.buttonToGame.gameObject.SetActive(false);
        buttons.buttonToLose.gameObject.SetActive(false);

        InitializeAdsScript ads = Make("InitializeAdsScript").AddComponent<InitializeAdsScript>();
        PauseController pause = Make("PauseController").AddComponent<PauseController>();

        SkinChange skinChange = Make("SkinChange").AddComponent<SkinChange>();
        skinChange.skins = skins;
        skinChange.buttonsBorder = new Image[skins.Length];
        skinChange.ButtonImages = new GameObject[skins.Length];
        for (int i = 0; i < skins.Length; i++)
        {
            // A copy of the loop variable, so each listener keeps its own skin number instead of
            // the value 3 that i holds after the loop.
            int skinNum = i;
            Button button = MakeButton("Skin" + i, screens["Shop"], () => skinChange.SetSkin(skinNum));
            skinChange.buttonsBorder[i] = button.gameObject.AddComponent<Image>();
            SkinButton skinButton = button.gameObject.AddComponent<SkinButton>();
            skinButton.lockedButton = Make("Lock", button.transform);
            // Only the first skin starts unlocked, matching skin 0 being the one shown.
            skinButton.unlocked = i == 0;
            skinChange.ButtonImages[i] = Make("Image", button.transform);
        }
        skinChange.UnlockRandomButton = MakeButton("Unlock", screens["Shop"], skinChange.UnlockRandomSkin);
        skinChange.UnlockRandomButton.gameObject.AddComponent<Image>();
        skinChange.borderBlue = new Color(0, 0, 1);
        skinChange.borderRed = new Color(1, 0, 0);
        skinChange.RandomButtonActive = new Color(0, 1, 0);
        skinChange.RandomButtonDisabled = new Color(0.5f, 0.5f, 0.5f);

        // Listeners run in the order listed: Continue plays the ad, then calls CountinueGame, then
        // swaps Lose for Game; Shop shows its screen before updating the Unlock button.
        MakeButton("Ad", screens["Menu"], ads.ShowRewardedVideoAd);
        MakeButton("Shop", screens["Menu"], Show("Shop", null), skinChange.UpdateUnlockRandomButtonUI);
        // Show with a null side only hides or only shows, so Close hides Shop and leaves Menu,
        // which stayed on beneath it; Paused likewise lies over Game.
        MakeButton("Close", screens["Shop"], Show(null, "Shop"));
        MakeButton("Pause", screens["Game"], pause.PauseGame, Show("Paused", null));
        MakeButton("Resume", screens["Paused"], pause.UnPauseGame, Show(null, "Paused"));
        MakeButton("Continue", screens["Lose"], ads.ShowRewardedVideoAdContinue, player.CountinueGame, Show("Game", "Lose"));
        MakeButton("Home", screens["Lose"], player.ResetGame, Show("Menu", "Lose"));
    }

    /// <summary>
    /// The parent is set first, so position and scale are local to it; with no parent they are
    /// world values. Objects given no size are 1x1x1.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, float width = 1, float height = 1, float length = 1)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, z);
        o.transform.localScale = new Vector3(width, height, length);
        return o;
    }

    static Text MakeText(string name, string screen)
    {
        GameObject o = Make(name, screens[screen].transform);
        o.AddComponent<Animator>();
        return o.AddComponent<Text>();
    }

    static Button MakeButton(string name, GameObject screen, params Action[] calls)
    {
        Button button = Make(name, screen.transform).AddComponent<Button>();
        // Listeners are added in array order, which is the order a click runs them.
        foreach (Action call in calls) button.onClick.AddListener(call);
        return button;
    }

    /// <summary>
    /// Hides before it shows, and either name may be null to skip that half. The dictionary is
    /// looked up at click time, not when the closure is made.
    /// </summary>
    static Action Show(string shown, string hidden) => () =>
    {
        if (hidden != null) screens[hidden].SetActive(false);
        if (shown != null) screens[shown].SetActive(true);
    };

    /// <summary>
    /// Pools hold 6 copies unless a size is given.
    /// </summary>
    static ObjectPooler.Pool Pool(string tag, GameObject prefab, int size = 6) => new ObjectPooler.Pool { tag = tag, prefab = prefab, size = size };

    //a box 10 wide, 1 high and 10 long whose top is at y 0
    static GameObject Floor()
    {
        GameObject floor = Make("Floor");
        floor.tag = "Floor";
        Make("Box", floor.transform, 0, -0.5f, 0, 10, 1, 10).AddComponent<BoxCollider>();
        // Built inactive so the prefab itself stays out of physics and lookups; copies keep that
        // flag until they are made active.
        floor.SetActive(false);
        return floor;
    }

    //a wall 1 thick of blocks (x, y, width, height) around its hole, and a trigger just behind it across the passage
    static GameObject Obstacle(string name, params float[][] blocks)
    {
        GameObject obstacle = Make(name);
        obstacle.tag = "Obstacle";
        foreach (float[] b in blocks)
        {
            // Blocks are 1 deep at local z 0, so the wall spans z -0.5 to 0.5. Each block carries
            // the Obstacle tag itself, since the collision script checks the tag of the collider
            // it hit.
            GameObject block = Make("Block", obstacle.transform, b[0], b[1], 0, b[2], b[3]);
            block.tag = "Obstacle";
            block.AddComponent<BoxCollider>();
        }
        // Added after the blocks, so the first child that NextObstacle checks is a block. The
        // trigger covers x -5 to 5, y 0 to 10 and z 0.5 to 1.5, so the body reaches it once its
        // front meets the wall's back face.
        Make("Passed", obstacle.transform, 0, 5, 1, 10, 10).AddComponent<BoxCollider>().isTrigger = true;
        obstacle.SetActive(false);
        return obstacle;
    }

    /// <summary>
    /// Obstacle reads the values back in this order: x, y, width, height.
    /// </summary>
    static float[] Block(float x, float y, float width, float height) => new[] { x, y, width, height };
}
