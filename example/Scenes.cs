// The host's scene building: the menu and stage scenes, built in code as the game's scene files
// would hold them, with blank sprites and clips and placeholder dialog lines. The example and the
// tests both build their scenes here.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Used, in this order, when Stage is called with no names; a name's place here is its index in
    /// each stage's vehicles array.
    /// </summary>
    public static readonly string[] VehicleNames = { "Tractor", "Loader truck", "New Tractor 2 With Back", "Cargo Model_Truck" };

    public static LevelSelection Menu()
    {
        // Loading comes first: it ends the previous scene and clears its objects, so everything
        // made after it belongs to the menu.
        Application.LoadLevel("MainMenu");
        Make("MainMenuUI").AddComponent<MainMenuUI>().BtnClickClip = new AudioClip { name = "click" };
        var selection = Make("LevelSelection").AddComponent<LevelSelection>();
        selection.mainMenu = Make("mainMenu", null, false);
        selection.levelSelection = Make("levelSelection");
        selection.scrollRect = Make("LevelList", selection.levelSelection).AddComponent<ScrollSnapRect>();
        // Ten level entries numbered from 1; the next line gives each a lock image child, so
        // locks[i] belongs to levels[i].
        selection.levels = Enumerable.Range(1, 10).Select(i => Make("Level " + i, selection.scrollRect.gameObject)).ToArray();
        selection.locks = selection.levels.Select(level => { var lockImage = Make("lock", level); lockImage.AddComponent<Image>(); return lockImage; }).ToArray();
        selection.multipleLockSprite = Enumerable.Range(1, 10).Select(i => new Sprite { name = "lock " + i }).ToArray();
        return selection;
    }

    /// <summary>The stage scene; LevelManager picks the stage from Preferences at Start.</summary>
    public static StageScene Stage(params string[] vehicleNames)
    {
        if (vehicleNames.Length == 0)
        {
            vehicleNames = VehicleNames;
        }
        // As in Menu, loading first ends the menu scene, so none of its objects run alongside the
        // stage.
        Application.LoadLevel("Stage");
        var gm = Make("GameManager").AddComponent<GameManager>();
        // Make with false creates the object inactive; the parking bar, dialogs, maps and extra
        // cameras start hidden.
        gm.BackParking = Make("BackParking", null, false);
        gm.backParkingFilledImage = Make("BackParkingFill", gm.BackParking).AddComponent<Image>();
        // The stub Image starts full, so the parking bar is emptied here.
        gm.backParkingFilledImage.fillAmount = 0;
        gm.helpBtn = Make("helpBtn");
        gm.GenericDialog = Make("GenericDialog", null, false);
        gm.GenericText = Make("GenericText", gm.GenericDialog).AddComponent<Text>();
        gm.GenericDialog2 = Make("GenericDialog2", null, false);
        gm.GenericText2 = Make("GenericText2", gm.GenericDialog2).AddComponent<Text>();
        gm.cameraChange = Make("cameraChange");
        gm.villageMap = Make("villageMap", null, false);
        gm.villageMap.AddComponent<Camera>();
        gm.seaMap = Make("seaMap", null, false);
        gm.Map = Make("Map");
        gm.Map.AddComponent<Camera>();
        gm.PausedBtn = Make("PausedBtn");
        gm.ReverseCamera = Make("ReverseCamera", null, false);
        gm.farwardCamera = Make("farwardCamera");
        gm.RCCCamera = Make("RCCCamera");
        gm.RCCCamera.AddComponent<RCC_Camera>();
        gm.MainCamera = Make("MainCamera");
        gm.MainCamera.AddComponent<SmoothFollow>();
        gm.DialogCamera = Make("DialogCamera", null, false);
        // Four driving buttons in the order Gas, Brake, Left, Right, each with an Image that
        // starts enabled.
        gm.RCCBtns = new[] { "Gas", "Brake", "Left", "Right" }.Select(n => { var button = Make(n); button.AddComponent<Image>(); return button; }).ToArray();
        gm.BlackScreen = Make("BlackScreen", null, false).AddComponent<Image>();
        gm.BlackScreen.color = new Color(0, 0, 0, 0);
        gm.timerText = Make("Timer").AddComponent<Text>();
        gm.DialogsText = Enumerable.Range(1, 10).Select(stage => new GameManager.Dialogs
        {
            DialogsText = Enumerable.Range(0, 10).Select(line => $"Stage {stage}, line {line}").ToArray()
        }).ToArray();

        var lm = Make("LevelManager").AddComponent<LevelManager>();
        var sc = Make("SwitchControl").AddComponent<SwitchControl>();
        Make("CheckpointManager").AddComponent<CheckpointManager>().checkpoints = new[] { Make("Checkpoint", null, false) };
        lm.Farmar = Make("Farmar");
        lm.Farmar.AddComponent<Animation>();
        lm.Dealer = Make("Dealer");
        lm.Dealer.AddComponent<Animation>();
        lm.Levels = new GameObject[10];
        lm.playervehicles = new LevelManager.playerVehicles[10];
        lm.playerSpawns = new LevelManager.Spawns[10];
        lm.arrowM = new LevelManager.arrowMaterial[10];
        lm.arrowLocationSpawn = new LevelManager.arrowSpawn[10];
        for (int s = 0; s < 10; s++)
        {
            // Each stage's objects sit under its own inactive Level object, so they stay out of
            // the frames until that Level is activated.
            var level = lm.Levels[s] = Make("Level " + (s + 1), null, false);
            var sv = Make("SwitchVehicle", level).AddComponent<SwitchVehicle>();
            sv.switchControlls = sc;
            // Every stage gets its own copy of each vehicle, inactive, with a Rigidbody and a
            // controller.
            sv.vehicles = vehicleNames.Select(n =>
            {
                var vehicle = Make(n, level, false);
                vehicle.AddComponent<Rigidbody>();
                vehicle.AddComponent<RCC_CarControllerV3>();
                return vehicle;
            }).ToArray();
            sv.VehiclesParts = Enumerable.Range(0, 24).Select(i =>
            {
                var part = Make("Part " + i, level, false);
                part.AddComponent<Animator>();
                return part;
            }).ToArray();
            // The same array serves SwitchVehicle and LevelManager, so both see the same vehicle
            // objects.
            lm.playervehicles[s].Vehicles = sv.vehicles;
            lm.playerSpawns[s].VehiclesSpawns = Enumerable.Range(0, 4).Select(i => Posed("Spawn " + i, level, s, i)).ToArray();
            lm.arrowM[s].arrows = Enumerable.Range(0, 4).Select(i => Make("Arrow " + i, level)).ToArray();
            // Arrow spawns use points 4 to 7, so they never share a pose with the vehicle spawns
            // at 0 to 3.
            lm.arrowLocationSpawn[s].arrows = Enumerable.Range(0, 4).Select(i => Posed("Arrow spawn " + i, level, s, i + 4)).ToArray();
            // Hitch, and Boat with its Bow, are the names Program and StageScene.Find look up in
            // the current Level.
            Make("Hitch", level).AddComponent<BackAttachScript>();
            var boat = Make("Boat", level);
            boat.AddComponent<ShipMovement>();
            Make("Bow", boat).AddComponent<ShipColliderScript>();
        }
        // One SwitchControl is shared by all ten stages' SwitchVehicle objects.
        return new StageScene { gm = gm, lm = lm, sc = sc };
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        // An inactive parent also hides its children, since activity is checked up the hierarchy.
        obj.SetActive(active);
        return obj;
    }

    /// <summary>A marker with a pose of its own for stage s, point i.</summary>
    static GameObject Posed(string name, GameObject parent, int s, int i)
    {
        var marker = Make(name, parent);
        // Stage s = 0, point i = 1 gives position (110, 0, 5) turned 30 degrees; point 4 on the
        // same stage gives (140, 0, 20) turned 120.
        marker.transform.position = new Vector3(100 * (s + 1) + 10 * i, 0, 5 * i);
        marker.transform.eulerAngles = new Vector3(0, 30 * i, 0);
        return marker;
    }
}

public class StageScene
{
    public GameManager gm;
    public LevelManager lm;
    public SwitchControl sc;

    /// <summary>A component on the named child of the current stage's Level.</summary>
    public T Find<T>(string name) => lm.Levels[Preferences.Instance.Level - 1].transform.FindChild(name).GetComponent<T>();

    /// <summary>The contact physics would deliver: a collider with that tag touches (or leaves) the object.</summary>
    public static void Contact(Component touched, string message, string tag)
    {
        // A new object named after the tag, holding a bare Collider, is made in the current scene
        // and stays there after the contact.
        var other = new GameObject(tag) { tag = tag }.AddComponent<Collider>();
        touched.gameObject.SendMessage(message, other);
    }
}
