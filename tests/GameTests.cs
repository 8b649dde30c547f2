/*
 * Tests drive a level-select menu and numbered stage scenes by setting Preferences, building a
 * scene through Scenes and advancing frames with Host.RunFrames, then inspecting game objects,
 * cameras, timers and UI. The helpers share this static state, so each test rebuilds its scene
 * instead of reusing one. StageScene.Contact sends trigger messages with a given tag, and Printed
 * captures Console output so audio and log lines can be checked. Several tests measure elapsed
 * game time against paused and unpaused spans, so their frame counts act as a timeline.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's scene, clock and Preferences are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// LevelUnlock is set before the menu is built, and multipleLocks is set after building but
    /// before the first frame runs, so both are in place when that frame runs.
    /// </summary>
    static LevelSelection Menu(int unlocked, bool multipleLocks = false)
    {
        Preferences.Instance.LevelUnlock = unlocked;
        var menu = Scenes.Menu();
        menu.multipleLocks = multipleLocks;
        Host.RunFrames(Host.FrameLength);
        return menu;
    }

    /// <summary>A fresh stage scene, run through its first frame and then for the given seconds.</summary>
    static StageScene Stage(int stage, float seconds = 0)
    {
        // timeScale is static and some tests leave it at 0 after a pause, so it is reset here or
        // the new stage would start paused.
        Time.timeScale = 1;
        Preferences.Instance.Level = stage;
        var scene = Scenes.Stage();
        // Runs the start-up frame plus the extra game time; Stage(6, 12), for example, runs one
        // frame length and then 12 more seconds.
        Host.RunFrames(Host.FrameLength + seconds);
        return scene;
    }

    /// <summary>
    /// The roster index follows the current Level, so Level 2 reads playervehicles[1], including
    /// when test mode has rewritten Level.
    /// </summary>
    static GameObject Vehicle(StageScene scene, int i) => scene.lm.playervehicles[Preferences.Instance.Level - 1].Vehicles[i];
    static GameObject Part(StageScene scene, int i) => scene.lm.sv.VehiclesParts[i];
    /// <summary>
    /// True only when every button's Image is enabled; an empty RCCBtns also gives true.
    /// </summary>
    static bool ButtonsOn(StageScene scene) => scene.gm.RCCBtns.All(b => b.GetComponent<Image>().enabled);

    /// <summary>
    /// The console is restored in finally, so a throwing action cannot leave later output captured.
    /// </summary>
    static string Printed(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    [Fact]
    public void LevelLocksHideUpToTheUnlockedStageAndShowTheRest()
    {
        var menu = Menu(3);
        // LevelUnlock 3 hides locks 0 to 2 and shows locks 3 to 9 out of the ten.
        Assert.Equal(new[] { false, false, false, true, true, true, true, true, true, true }, menu.locks.Select(l => l.activeSelf));

        menu = Menu(3, multipleLocks: true);
        Assert.False(menu.locks[2].activeSelf);
        Assert.Null(menu.locks[2].GetComponent<Image>().sprite);
        // Lock 3 takes the sprite at the same index in multipleLockSprite, while the unlocked lock
        // 2 keeps no sprite.
        Assert.Same(menu.multipleLockSprite[3], menu.locks[3].GetComponent<Image>().sprite);
    }

    [Fact]
    public void SelectingAStageClicksStoresThePageAsTheStageAndLoadsTheLoadingScene()
    {
        var menu = Menu(10);
        menu.scrollRect._currentPage = 4;
        string printed = Printed(() => menu.btnSelectLevel(5));
        Assert.Contains("[audio] MainMenuUI plays click", printed);
        Assert.Equal(5, Preferences.Instance.Level);
        Assert.Equal("LoadingScene", Application.loadedLevelName);
    }

    [Fact]
    public void BackShowsTheMainMenuAndHidesTheLevelList()
    {
        var menu = Menu(1);
        Assert.Contains("plays click", Printed(menu.btn_back));
        Assert.True(menu.mainMenu.activeSelf);
        Assert.False(menu.levelSelection.activeSelf);
    }

    [Fact]
    public void NextAndPreviousPageButtonsClick()
    {
        var menu = Menu(1);
        Assert.Contains("plays click", Printed(menu.nextLevel));
        Assert.Contains("plays click", Printed(menu.PreLevel));
    }

    [Fact]
    public void StageStartSetsUpTheChosenStageAndTestModeOverridesIt()
    {
        var scene = Stage(3);
        Assert.True(scene.lm.Levels[2].activeSelf);
        Assert.Equal(0, scene.sc.currentVehicle);
        Assert.True(Vehicle(scene, 0).activeSelf);
        Assert.False(Vehicle(scene, 1).activeSelf);
        Assert.True(Part(scene, 0).activeSelf && Part(scene, 1).activeSelf);
        // Stage 3's map camera is sized to 123.
        Assert.Equal(123, scene.gm.Map.GetComponent<Camera>().orthographicSize);
        Assert.Equal(scene.lm.arrowLocationSpawn[2].arrows[3].transform.position, scene.lm.arrowM[2].arrows[3].transform.position);

        Preferences.Instance.Level = 2;
        scene = Scenes.Stage();
        // The test-mode fields are set between building and the first frame, so the override is
        // applied at start and Level is rewritten from 2 to 7.
        scene.lm.testLevel = true;
        scene.lm.testLevelNum = 7;
        Host.RunFrames(Host.FrameLength);
        Assert.Equal(7, Preferences.Instance.Level);
        Assert.True(scene.lm.Levels[6].activeSelf);
        Assert.False(scene.lm.Levels[1].activeSelf);
        Assert.Equal(79.5f, scene.gm.villageMap.GetComponent<Camera>().orthographicSize);
    }

    [Fact]
    public void SwitchingSpawnsTheNextVehicleOnItsSpawnWithItsCameras()
    {
        var scene = Stage(2);
        // Stage 2 starts on vehicle 2, so one switch moves to vehicle 3.
        scene.lm.LateSwitchControl();
        var truck = Vehicle(scene, 3);
        var spawn = scene.lm.playerSpawns[1].VehiclesSpawns[3].transform;
        Assert.Equal(3, scene.sc.currentVehicle);
        Assert.True(truck.activeSelf);
        Assert.Equal(spawn.position, truck.transform.position);
        Assert.Equal(spawn.eulerAngles, truck.transform.eulerAngles);
        Assert.Same(truck, scene.gm.RCCCamera.GetComponent<RCC_Camera>().playerCar);
        Assert.Equal(30, scene.gm.MainCamera.GetComponent<SmoothFollow>().distance);
        // Mass and the RCC camera distance and height are only checked after 2.1 s, once those
        // later settings have taken effect.
        Host.RunFrames(2.1f);
        Assert.Equal(7500, truck.GetComponent<Rigidbody>().mass);
        Assert.Equal(30, scene.gm.RCCCamera.GetComponent<RCC_Camera>().distance);
        Assert.Equal(10, scene.gm.RCCCamera.GetComponent<RCC_Camera>().height);
    }

    [Fact]
    public void SwitchVehicleHandsItsRosterToSwitchControlAndSetsStageParts()
    {
        var scene = Stage(4);
        Assert.Equal(scene.lm.sv.vehicles, scene.sc.vehicles);
        Assert.True(Part(scene, 2).activeSelf);

        scene = Stage(6);
        Assert.False(Part(scene, 15).GetComponent<Animator>().enabled);
        Assert.False(Part(scene, 0).activeSelf || Part(scene, 1).activeSelf);
    }

    [Fact]
    public void BackAttachPausesFillsTheBarThenSwitchesAndRunsTheStageFollowUps()
    {
        var scene = Stage(2, 1);
        // The hitch gets a trigger entry tagged BackAttachCollider, which starts the back-parking
        // pause.
        StageScene.Contact(scene.Find<BackAttachScript>("Hitch"), "OnTriggerEnter", "BackAttachCollider");
        Host.RunFrames(1);
        Assert.Equal(0, Time.timeScale);
        Assert.True(scene.gm.BackParking.activeSelf);
        // Time is paused, yet the bar is about half full after 1 s, so it fills on unscaled time
        // at roughly 0.5 per second.
        Assert.InRange(scene.gm.backParkingFilledImage.fillAmount, 0.4f, 0.6f);
        Assert.False(ButtonsOn(scene));

        Host.RunFrames(1.1f);
        // By 2.1 s the bar has filled, time resumes and control has moved to vehicle 3.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(3, scene.sc.currentVehicle);
        Assert.True(ButtonsOn(scene));
        // The timer has barely dropped because the fill ran while timeScale was 0.
        Assert.True(scene.gm.timer > 179);
        Assert.True(scene.gm.BackParking.activeSelf);
        Host.RunFrames(3);
        Assert.False(scene.gm.BackParking.activeSelf);
        Assert.False(scene.gm.BlackScreen.gameObject.activeSelf);
        Host.RunFrames(4.2f);
        // The back-parking panel stays up for a while after the switch, and the stage's first
        // dialog line appears a few seconds later.
        Assert.Equal("Stage 2, line 1", scene.gm.GenericText.text);
        Assert.True(scene.gm.GenericDialog.activeSelf);
    }

    [Fact]
    public void Stage6CutsceneShowsItsLinesThenHandsVehicle1ToTheChaseCamera()
    {
        // At 12 s into stage 6 the cutscene is on its first line, with the chase camera and
        // driving buttons off.
        var scene = Stage(6, 12);
        Assert.Equal("Stage 6, line 1", scene.gm.GenericText2.text);
        Assert.True(scene.gm.GenericDialog2.activeSelf);
        Assert.False(scene.gm.RCCCamera.activeSelf);
        Assert.False(ButtonsOn(scene));

        Host.RunFrames(38);
        Assert.Equal("Stage 6, line 8", scene.gm.GenericText2.text);
        Assert.True(Vehicle(scene, 1).GetComponent<RCC_CarControllerV3>().enabled);
        Assert.False(Vehicle(scene, 2).GetComponent<RCC_CarControllerV3>().enabled);
        Assert.True(scene.gm.RCCCamera.activeSelf);
        Assert.Same(Vehicle(scene, 1), scene.gm.RCCCamera.GetComponent<RCC_Camera>().playerCar);
        Assert.False(scene.gm.DialogCamera.activeSelf || scene.lm.Farmar.activeSelf);
        Assert.True(ButtonsOn(scene));
        Assert.InRange(scene.gm.timer, 175, 180);
        // A timer between 175 and 180 is shown as minutes and seconds, such as 02:55; 180 itself
        // would read 03:00 and fail this check.
        Assert.StartsWith("02:5", scene.gm.timerText.text);
    }

    [Fact]
    public void Stage8BrokenTractorSequenceBringsInThreeVehiclesAndA60SecondTimer()
    {
        // At 21 s stage 8 is paused behind the black screen.
        var scene = Stage(8, 21);
        Assert.Equal(0, Time.timeScale);
        Assert.True(scene.gm.BlackScreen.gameObject.activeSelf);
        Assert.False(scene.lm.arrowM[7].arrows[0].activeSelf);

        // By 40 s time runs again, vehicles 1 to 3 are shown with vehicle 2 frozen, and a timer
        // near 60 s is counting down.
        Host.RunFrames(19);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(3, scene.sc.currentVehicle);
        Assert.False(Vehicle(scene, 0).activeSelf);
        Assert.True(Vehicle(scene, 1).activeSelf && Vehicle(scene, 2).activeSelf && Vehicle(scene, 3).activeSelf);
        Assert.Equal(RigidbodyConstraints.FreezeAll, Vehicle(scene, 2).GetComponent<Rigidbody>().constraints);
        Assert.Equal("Stage 8, line 2", scene.gm.GenericText2.text);
        Assert.True(ButtonsOn(scene) && Part(scene, 23).activeSelf);
        Assert.InRange(scene.gm.timer, 50, 60);
    }

    [Fact]
    public void BoatButtonsMoveAndTurnItAndAContactBlocksOnlyForwardMotion()
    {
        var scene = Stage(5, 1);
        var boat = scene.Find<ShipMovement>("Boat");
        boat.Gason();
        Assert.True(Part(scene, 0).activeSelf);
        Host.RunFrames(2);
        // One button press moves the boat about 5 units per second along z.
        Assert.InRange(boat.transform.position.z, 9.9f, 10.1f);

        StageScene.Contact(boat.transform.FindChild("Bow"), "OnTriggerEnter", "Obstacle");
        boat.LeftPressedOn();
        Host.RunFrames(1);
        Assert.InRange(boat.transform.position.z, 9.9f, 10.1f);
        // While the bow touches an obstacle, forward motion stops but turning does not: 1 s of
        // left turn takes the heading from 0 to about 354 degrees.
        Assert.InRange(boat.transform.eulerAngles.y, 353.9f, 354.1f);

        boat.LeftPressedOff();
        StageScene.Contact(boat.transform.FindChild("Bow"), "OnTriggerExit", "Obstacle");
        Host.RunFrames(1);
        // After the trigger exit, forward motion resumes, so z moves past 14 in one more second.
        Assert.True(boat.transform.position.z > 14);
        boat.GasOff();
        Assert.False(Part(scene, 0).activeSelf);
    }

    [Fact]
    public void CountdownShowsTheTimerAsMinutesAndSecondsAndStopsAtZero()
    {
        var scene = Stage(5, 60.5f);
        Assert.Equal("02:59", scene.gm.timerText.text);

        // From 1 s left, 2 s of frames end with the text at 00:00, and the value itself may end
        // just below zero.
        scene.gm.timer = 1;
        Host.RunFrames(2);
        Assert.Equal("00:00", scene.gm.timerText.text);
        Assert.InRange(scene.gm.timer, -0.1f, 0);
    }

    [Fact]
    public void SwitchControlWrapsAfterTheLastVehicle()
    {
        var scene = Stage(2);
        // Two switches go 2, 3, 0, so stage 2 has four vehicles and the switch wraps to the first
        // spawn.
        scene.lm.LateSwitchControl();
        scene.lm.LateSwitchControl();
        Assert.Equal(0, scene.sc.currentVehicle);
        Assert.Equal(scene.lm.playerSpawns[1].VehiclesSpawns[0].transform.position, Vehicle(scene, 0).transform.position);
    }

    [Fact]
    public void WeightAndFreezeRulesFollowTheVehicleNameAndStage()
    {
        var scene = Stage(4, 1);
        // The tuples compare mass and drag together, for a light vehicle at index 0 and a heavy
        // one at index 2 on stage 4.
        Assert.Equal((1500f, 0.5f), (Vehicle(scene, 0).GetComponent<Rigidbody>().mass, Vehicle(scene, 0).GetComponent<Rigidbody>().drag));
        Assert.Equal((7500f, 1f), (Vehicle(scene, 2).GetComponent<Rigidbody>().mass, Vehicle(scene, 2).GetComponent<Rigidbody>().drag));

        scene = Stage(1);
        // Vehicle 1 is frozen on stage 1, but on stage 10 the vehicle named Loader truck is left
        // free.
        Assert.Equal(RigidbodyConstraints.FreezeAll, Vehicle(scene, 1).GetComponent<Rigidbody>().constraints);
        scene = Stage(10);
        Assert.Equal("Loader truck", Vehicle(scene, 1).name);
        Assert.Equal(RigidbodyConstraints.None, Vehicle(scene, 1).GetComponent<Rigidbody>().constraints);
    }

    [Fact]
    public void ATriggerWithAnotherTagOnlyLogs()
    {
        var scene = Stage(2, 1);
        // A trigger with any other tag only logs Enter plus the tag; no pause, panel or vehicle
        // switch follows.
        string printed = Printed(() => StageScene.Contact(scene.Find<BackAttachScript>("Hitch"), "OnTriggerEnter", "Road"));
        Host.RunFrames(3);
        Assert.Contains("EnterRoad", printed);
        Assert.Equal(1, Time.timeScale);
        Assert.False(scene.gm.BackParking.activeSelf);
        Assert.Equal(2, scene.sc.currentVehicle);
    }

    [Fact]
    public void WhilePausedAnInvokeWaitsButTheUnscaledFillRuns()
    {
        var scene = Stage(8, 19);
        StageScene.Contact(scene.Find<BackAttachScript>("Hitch"), "OnTriggerEnter", "BackAttachCollider");
        Host.RunFrames(1.5f);
        // At 1.5 s of unscaled time the bar is about 0.75, matching the rate seen on stage 2.
        Assert.InRange(scene.gm.backParkingFilledImage.fillAmount, 0.7f, 0.8f);
        // Stage 8's Invoke at 20 s of game time has not come yet: 1.5 s of it were paused.
        Assert.True(scene.lm.arrowM[7].arrows[0].activeSelf);
        // Two more unpaused seconds pass the 20 s mark in game time, so the arrow is hidden.
        Host.RunFrames(2);
        Assert.False(scene.lm.arrowM[7].arrows[0].activeSelf);
    }
}
