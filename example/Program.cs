// The start: plays Unity's part for the game's scripts. It builds the menu scene, runs a frame, then
// carries out the commands given (clicks, swipes, contacts, waits) and prints what the scripts log.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    const string Usage = "commands: [unlock N] page N | select | back | next | prev | wait S | attach | touch TAG | gas on|off | left on|off | right on|off | bump on|off | switch | show";

    static int Main(string[] args)
    {
        // Set before anything is parsed or printed, so numbers read from the arguments and
        // decimals written in positions follow the invariant culture.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        int at = 0;
        // Unlock counts only as the first argument with a value after it; a lone "unlock" reaches
        // the loop as an unknown command.
        if (args.Length > 1 && args[0] == "unlock")
        {
            // Progress as a saved game would hold it, before the menu comes up.
            Preferences.Instance.LevelUnlock = int.Parse(args[1]);
            // For "unlock 3 page 3 select" the loop starts at index 2, on "page".
            at = 2;
        }
        var menu = Scenes.Menu();
        // One frame of 1/60 s, so the menu's scripts run Start before the lock states are read.
        Host.RunFrames(Host.FrameLength);
        // Levels count from 1, locked where the lock image is shown, e.g. "levels: 1 open 2
        // locked".
        Console.WriteLine("levels: " + string.Join(" ", menu.locks.Select((l, i) => (i + 1) + (l.activeSelf ? " locked" : " open"))));
        StageScene stage = null;
        // Steps to the next argument and returns it; past the end it throws with the command's
        // name, e.g. a trailing "wait" gives "'wait' needs a value".
        string Next() => ++at < args.Length ? args[at] : throw new FormatException($"'{args[at - 1]}' needs a value");
        // Stage commands call this before Next, so args[at] is still the command named in the
        // message.
        StageScene Loaded() => stage ?? throw new InvalidOperationException($"'{args[at]}' needs a stage: page N select first");
        try
        {
            for (; at < args.Length; at++)
            {
                string command = args[at];
                switch (command)
                {
                    case "page":
                        // Pages are 1-based on the command line and 0-based in the list, so "page
                        // 2" stores 1; no range check is made here.
                        menu.scrollRect._currentPage = int.Parse(Next()) - 1;
                        break;
                    case "select":
                        menu.btnSelectLevel(menu.scrollRect._currentPage + 1);
                        Console.WriteLine($"loaded {Application.loadedLevelName}, stage {Preferences.Instance.Level}");
                        // Selecting calls Application.LoadLevel, which ends the menu scene; only a
                        // load of LoadingScene builds the stage, otherwise stage stays null and
                        // stage commands fail.
                        if (Application.loadedLevelName == "LoadingScene")
                        {
                            stage = Scenes.Stage();
                            // One frame so the stage's scripts run Start, where LevelManager picks
                            // the stage from Preferences.
                            Host.RunFrames(Host.FrameLength);
                        }
                        break;
                    case "back":
                        menu.btn_back();
                        Console.WriteLine($"main menu {Shown(menu.mainMenu)}, level selection {Shown(menu.levelSelection)}");
                        break;
                    case "next":
                        menu.nextLevel();
                        break;
                    case "prev":
                        menu.PreLevel();
                        break;
                    case "wait":
                        // Runs round(S × 60) frames: "wait 0.5" is 30 frames, and anything under
                        // 1/120 s runs none.
                        Host.RunFrames(float.Parse(Next(), CultureInfo.InvariantCulture));
                        break;
                    case "attach":
                        // Acts as if a collider tagged BackAttachCollider entered the current
                        // stage's Hitch; touch takes any tag.
                        StageScene.Contact(Loaded().Find<BackAttachScript>("Hitch"), "OnTriggerEnter", "BackAttachCollider");
                        break;
                    case "touch":
                        StageScene.Contact(Loaded().Find<BackAttachScript>("Hitch"), "OnTriggerEnter", Next());
                        break;
                    case "gas":
                    case "left":
                    case "right":
                        // Any value other than "on" counts as off.
                        Press(Loaded().Find<ShipMovement>("Boat"), command, Next() == "on");
                        break;
                    case "bump":
                        var bow = Loaded().Find<ShipMovement>("Boat").transform.FindChild("Bow");
                        // On sends an entering Obstacle contact to the boat's Bow, off the leaving
                        // one.
                        StageScene.Contact(bow, Next() == "on" ? "OnTriggerEnter" : "OnTriggerExit", "Obstacle");
                        break;
                    case "switch":
                        Loaded().lm.LateSwitchControl();
                        break;
                    case "show":
                        if (stage == null)
                        {
                            Console.WriteLine($"page {menu.scrollRect._currentPage + 1}, main menu {Shown(menu.mainMenu)}, level selection {Shown(menu.levelSelection)}");
                        }
                        else
                        {
                            Show(stage);
                        }
                        break;
                    default:
                        // Stops at the first unknown word with exit code 1; the commands before it
                        // have already run.
                        Console.Error.WriteLine($"unknown command '{command}'\n{Usage}");
                        return 1;
                }
            }
        }
        catch (Exception e) when (e is FormatException or InvalidOperationException)
        {
            Console.Error.WriteLine($"{e.Message}\n{Usage}");
            return 1;
        }
        return 0;
    }

    static void Press(ShipMovement boat, string button, bool on)
    {
        if (button == "gas") { if (on) boat.Gason(); else boat.GasOff(); }
        if (button == "left") { if (on) boat.LeftPressedOn(); else boat.LeftPressedOff(); }
        if (button == "right") { if (on) boat.RightPressedOn(); else boat.RightPressedOff(); }
    }

    static string Shown(GameObject obj) => obj.activeSelf ? "shown" : "hidden";

    static void Show(StageScene stage)
    {
        var gm = stage.gm;
        var sc = stage.sc;
        Console.WriteLine($"-- stage {Preferences.Instance.Level}, time scale {Time.timeScale}");
        if (sc.currentVehicle >= 0)
        {
            var vehicle = sc.vehicles[sc.currentVehicle];
            var body = vehicle.GetComponent<Rigidbody>();
            Console.WriteLine($"vehicle {sc.currentVehicle} {vehicle.name} at {vehicle.transform.position} turned {vehicle.transform.eulerAngles}: mass {body.mass}, drag {body.drag}, constraints {body.constraints}");
        }
        var chase = gm.RCCCamera.GetComponent<RCC_Camera>();
        Console.WriteLine($"chase camera {Shown(gm.RCCCamera)}: car {chase.playerCar?.name ?? "none"}, distance {chase.distance}, height {chase.height}");
        var follow = gm.MainCamera.GetComponent<SmoothFollow>();
        Console.WriteLine($"follow camera: target {follow.target?.gameObject.name ?? "none"}, distance {follow.distance}, height {follow.height}");
        // Lists vehicles that are active and whose controller is enabled, the ones taking driving
        // input.
        Console.WriteLine($"driving: {string.Join(", ", sc.vehicles.Where(v => v.activeSelf && v.GetComponent<RCC_CarControllerV3>().enabled).Select(v => v.name))}");
        Console.WriteLine($"timer {gm.timerText.text}");
        Console.WriteLine($"dialog {Shown(gm.GenericDialog)}: \"{gm.GenericText.text}\"; dialog 2 {Shown(gm.GenericDialog2)}: \"{gm.GenericText2.text}\"");
        Console.WriteLine($"parking bar {Shown(gm.BackParking)}: {gm.backParkingFilledImage.fillAmount:0.00}; black screen {Shown(gm.BlackScreen.gameObject)}: alpha {gm.BlackScreen.color.a:0.00}");
        var boat = stage.Find<ShipMovement>("Boat").transform;
        Console.WriteLine($"boat at {boat.position} turned {boat.eulerAngles.y:0.##}");
        Console.WriteLine($"parts shown: {string.Join(" ", stage.lm.sv.VehiclesParts.Select((p, i) => p.activeSelf ? i.ToString() : null).Where(i => i != null))}");
        Console.WriteLine($"driving buttons: {string.Join(" ", gm.RCCBtns.Select(b => b.GetComponent<Image>().enabled ? "on" : "off"))}");
    }
}
