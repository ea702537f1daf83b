// The host's part, in place of the engine's scene files: builds the objects of "menu" and "game"
// that the scripts look up or bind, and sets their fields. Art and sounds are named blank
// placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The path's points, one loop of four corners.
    /// </summary>
    public static readonly Vector3[] points = { new Vector3(0, 0, 10), new Vector3(0, 0, 60), new Vector3(40, 0, 60), new Vector3(40, 0, 10) };

    public static void Register()
    {
        Engine.scenes["menu"] = Menu;
        Engine.scenes["game"] = Game;
    }

    static void Menu()
    {
        var menu = Add<MenuManager>("MenuManager");
        menu.MainMenu = Add<RectTransform>("MainMenu");
        menu.LevelMenu = Add<RectTransform>("LevelMenu");
        // Menu stars are named star0 to star4. MenuTests read star2, star0 and star4 off the level
        // buttons.
        menu.blocked = new Sprite { name = "blocked" };
        menu.star = Sprites("star", 5);
        menu.lvlButton = new GameObject[4];
        for (int i = 0; i < menu.lvlButton.Length; i++)
        {
            // Each button's children are named Image and Text, the names MenuTests look up.
            var button = Add<Image>("Level" + (i + 1), menu.LevelMenu);
            button.sprite = new Sprite { name = "button" };
            Add<Image>("Image", button);
            Add<Text>("Text", button).text = (i + 1).ToString();
            menu.lvlButton[i] = button.gameObject;
        }
        var loading = Add<Text>("Loading");
        loading.text = "Loading...";
        // Hidden at first. Choosing a locked level must leave it hidden.
        loading.enabled = false;
        menu.textLoading = loading.gameObject;
        // One button more than LevelMax, so that the last one is locked by it.
        menu.playerInfo.LevelMax = 3;
    }

    static void Game()
    {
        var path = Make("Path");
        for (int i = 0; i < points.Length; i++)
        {
            // Point i is a trigger of radius 3 at points[i], with pointIndex i.
            Sphere(Add<CheckPoint>("Point" + i, path.transform, points[i]), 3, true).pointIndex = i;
        }
        // A sphere of radius 10000 centred 10000 below the origin has its top at y = 0, the height
        // of every path point.
        Sphere(Make("Terrain", null, new Vector3(0, -10000, 0)).transform, 10000).gameObject.tag = "Terrain";
        Sphere(Make("Rock", null, new Vector3(42, 0, 62)).transform, 1.5f);

        var screens = Add<ScreensController>("ScreensController");
        // The menu camera starts where Waypoint0 is, at (0, 5, -20).
        screens.menuUICamera = Add<Camera>("MenuCamera", null, new Vector3(0, 5, -20));
        screens.gameUICamera = Add<Camera>("GameCamera");
        screens.firstScreen = Make("FirstScreen");
        screens.truckSelectionScreen = Make("TruckScreen");
        screens.trackSelectionScreen = Make("TrackScreen");
        screens.pauseScreen = Make("PauseScreen");
        screens.resumeGameButton = Make("Resume", screens.pauseScreen.transform);

        var truckScreen = screens.truckSelectionScreen.AddComponent<SelectTruckScreen>();
        truckScreen.playButton = Make("Play", truckScreen);
        truckScreen.lockIcon = Make("TruckLock", truckScreen);
        truckScreen.speedProgressBar = Bar("Speed", truckScreen);
        truckScreen.accelerationProgressBar = Bar("Acceleration", truckScreen);
        truckScreen.powerProgressBar = Bar("Power", truckScreen);
        truckScreen.capacityProgressBar = Bar("Capacity", truckScreen);
        // Only Truck0 is active at the start.
        truckScreen.trucks = new[] { Make("Truck0", truckScreen), Hide(Make("Truck1", truckScreen)), Hide(Make("Truck2", truckScreen)) };
        screens.waypoints = new[] { Make("Waypoint0", null, new Vector3(0, 5, -20)).transform, Make("Waypoint1", null, new Vector3(6, 3, -8)).transform };
        // Waypoint1 faces Truck0, which Make placed at the origin.
        screens.waypoints[1].LookAt(truckScreen.trucks[0].transform);

        var trackScreen = screens.trackSelectionScreen.AddComponent<SelectTrackScreen>();
        trackScreen.buttons = Enumerable.Range(0, 3).Select(i => Make("TrackLock" + i, trackScreen)).ToArray();

        var tracks = screens.tracksController = Add<TracksController>("TracksController");
        tracks.carCamera = Add<CarCamera>("CarCamera");
        tracks.trucksPrefabs = new[] { Truck() };
        // Start positions lie at x = -2, 0 and 2 on z = 0.
        tracks.startPositions = Enumerable.Range(0, 3).Select(i => Make("Start" + i, null, new Vector3(2 * i - 2, 0, 0)).transform).ToArray();
        tracks.finishPositions = new Transform[0];

        // The HUD hangs under the game camera.
        var ui = screens.gameUIController = Add<GameUIController>("HUD", screens.gameUICamera);
        ui.position = Add<Text>("Position", ui);
        ui.laps = Add<Text>("Laps", ui);
        ui.timer = Add<Text>("Timer", ui);
        ui.timer1 = Add<Text>("Result", ui);
        // The result text starts hidden.
        ui.timer1.gameObject.SetActive(false);
        ui.ToSelectTrackButton = Make("ToSelectTrack", ui);
        ui.screensController = screens;
        ui.pausemenu = screens.pauseScreen;
        ui.playerCarCamera = tracks.carCamera;
        ui.gameObject.AddComponent<AudioSource>();
        ui.soundWin = new AudioClip { name = "win" };
        ui.soundFail = new AudioClip { name = "fail" };
        ui.soundTimer = new AudioClip { name = "countdown" };
        // Bots stand at x = -4.5, -1.5, 1.5 and 4.5 on z = -6. Their spheres have radius 1.5 and
        // stand 3 apart, so neighbours just touch.
        ui.bots = Enumerable.Range(0, 4).Select(i => Sphere(Add<AICarScript>("Bot" + i, null, new Vector3(3 * i - 4.5f, 0, -6)), 1.5f)).ToArray();
        foreach (var bot in ui.bots)
        {
            bot.gameObject.AddComponent<Rigidbody>();
        }

        var manager = Add<GameManager>("GameManager");
        manager.screenGame = Make("GameScreen");
        // This object is named GamePause, which is not among Program's toggled names, so Show
        // never lists it.
        manager.screenPause = Hide(Make("GamePause"));
        manager.screenWin = Hide(Make("WinScreen"));
        // The win screen's Image child is where MenuTests read the star sprite.
        Add<Image>("Image", manager.screenWin.transform);
        manager.screenLose = Hide(Make("LoseScreen"));
        // Game stars are named star0 to star3, one fewer than the menu's.
        manager.star = Sprites("star", 4);

        // Marked as an asset, so the prefab and its children stay out of the scene.
        Add<init>("init").prefab = new GameObject("InitPrefab") { asset = true };
    }

    /// <summary>
    /// The player's truck, a prefab: body, wheels, path tracker with its arrow, impact sound and the
    /// camera targets named after CameraStates.
    /// </summary>
    static GameObject Truck()
    {
        // As an asset, it and its children have InScene false, so GameObject.Find skips them until
        // a copy is made.
        var truck = new GameObject("PlayerTruck") { asset = true };
        truck.AddComponent<Rigidbody>();
        Sphere(truck.transform, 1.5f);
        var car = truck.AddComponent<CarController>();
        // All four wheels sit on the truck's own object. wheelRearLeft, added first, is also the
        // first WheelCollider that Program finds.
        car.wheelRearLeft = truck.AddComponent<WheelCollider>();
        car.wheelRearRight = truck.AddComponent<WheelCollider>();
        car.wheelFrontLeft = truck.AddComponent<WheelCollider>();
        car.wheelFrontRight = truck.AddComponent<WheelCollider>();
        truck.AddComponent<PositionController>().arrow = Make("Arrow", truck.transform, new Vector3(0, 2, 0)).transform;
        truck.AddComponent<AudioSource>().clip = new AudioClip { name = "impact" };
        truck.AddComponent<CollisionSoundController>();
        // Make sets world positions. The prefab sits at the origin unturned, so these are also
        // offsets from the truck.
        Make("normal", truck.transform, new Vector3(0, 3, -8));
        Make("cabin", truck.transform, new Vector3(0.4f, 2, 0.5f));
        Make("driverDoor", truck.transform, new Vector3(-1.5f, 1.5f, 0));
        Make("hood", truck.transform, new Vector3(0, 1.5f, 2));
        return truck;
    }

    static GameObject Make(string name, Component parent = null, Vector3 position = default)
    {
        var go = new GameObject(name);
        // The parent is set before the position, so the position is a world position under any
        // parent.
        go.transform.parent = parent?.transform;
        go.transform.position = position;
        return go;
    }

    static T Add<T>(string name, Component parent = null, Vector3 position = default) where T : Component
    {
        return Make(name, parent, position).AddComponent<T>();
    }

    static GameObject Hide(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static T Sphere<T>(T owner, float radius, bool trigger = false) where T : Component
    {
        var sphere = owner.gameObject.AddComponent<SphereCollider>();
        sphere.radius = radius;
        sphere.isTrigger = trigger;
        return owner;
    }

    static UIProgressbar Bar(string name, Component parent)
    {
        var bar = Add<UIProgressbar>(name, parent);
        bar.progressbarFiller = Add<Image>("Filler", bar);
        // A width of 200 prints as 100% in Program.Show.
        bar.progressbarFiller.gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 20);
        return bar;
    }

    static Sprite[] Sprites(string name, int count)
    {
        // Names run from name0 to name(count - 1).
        return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
    }
}
