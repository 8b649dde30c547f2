/*
 * Starts the level chosen from saved preferences, or from a test override, and switches on that
 * level's root object. It then runs that level's setup in SwitchLevel one deferred call later.
 * Setup turns vehicle parts on and off, cycles vehicles through SwitchControl, moves guide arrows
 * to their spawn poses and sets up the map cameras. Levels 6 and 8 go on into scripted sequences
 * chained by Invoke, delayed coroutines and DOTween completion callbacks, so their fixed delays
 * add up across methods. curLevel and level are set once in Start and used as one-based indexes
 * into every per-level array.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// One root object per level; level n is at index n - 1, so the array needs at least as many
    /// entries as the highest level in use.
    /// </summary>
    public GameObject[] Levels;
    public GameObject Player; //assign in inspector
    public bool respawnPlayer; //assign in inspector
    /// <summary>
    /// Per-level spawn poses; entry n - 1 belongs to level n, and its VehiclesSpawns lines up index
    /// for index with the matching playervehicles entry.
    /// </summary>
    public Spawns[] playerSpawns; //assign in inspector
    /// <summary>
    /// Target poses that arrowM arrows are copied to at level setup, matched by level and arrow
    /// index.
    /// </summary>
    public arrowSpawn[] arrowLocationSpawn; // assign in inspector
    public arrowMaterial[] arrowM; // assign in inspector
    /// <summary>
    /// Per-level vehicle objects; SetVehicleSpawn, SwitchLevel and the level 6 and 8 sequences pick
    /// vehicles by fixed index in here.
    /// </summary>
    public playerVehicles[] playervehicles; // assign in inspector
    /// <summary>
    /// One-based level used for indexing; it ends up equal to level once Start has run.
    /// </summary>
    int curLevel;
    [Header("Only for Testing Levels")]
    public bool testLevel;
    /// <summary>
    /// Used instead of the saved level only when testLevel is set; it is also written back to
    /// Preferences so later checks of Preferences.Instance.Level agree.
    /// </summary>
    public int testLevelNum = 1;
    SwitchControl sc;
    public SwitchVehicle sv;
    GameManager gm;
    //Level 6
    public GameObject Farmar;
    public GameObject Dealer;
    public GameObject idle;
    public GameObject talking1;
    public GameObject talking2;

    /// <summary>
    /// Copy of Preferences.Instance.Level taken in Start; VehicleWeight, CameraSetting and case 4
    /// index with it instead of curLevel.
    /// </summary>
    int level;

    // Start is called before the first frame update
    void Start()
    {
        // Components are looked up before SwitchLevel is scheduled, so sc, sv and gm are set
        // before any level setup reads them.
        print("Level:" + Preferences.Instance.Level);
        sc = FindObjectOfType<SwitchControl>();
        if (testLevel)
        {
            curLevel = testLevelNum;
            Preferences.Instance.Level = testLevelNum;
        }
        else
        {
            curLevel = Preferences.Instance.Level;
        }
        // Read after the test override, so level matches curLevel in both branches.
        level = Preferences.Instance.Level;
        // A saved level of 0 or one above Levels.Length makes this index out of range, and Start
        // stops here before SwitchLevel is scheduled.
        Levels[curLevel - 1].SetActive(true);
        Debug.Log("level " + Preferences.Instance.Level);
        sv = FindObjectOfType<SwitchVehicle>();
        gm = FindObjectOfType<GameManager>();
        // Invoke with a zero delay defers SwitchLevel to a later update instead of running it
        // inside Start.
        Invoke("SwitchLevel", 0f);
    }
    /// <summary>
    /// Coroutine that plays a named clip on obj's legacy Animation component after time seconds;
    /// the cutscenes stagger these calls to line up with dialog changes.
    /// </summary>
    public IEnumerator animation(GameObject obj, string name, float time)
    {
        yield return new WaitForSeconds(time);
        obj.GetComponent<Animation>().Play(name);
    }
    /// <summary>
    /// Locks every position and rotation axis of obj's Rigidbody after a delay, so the vehicle can
    /// no longer move under physics.
    /// </summary>
    IEnumerator freezVehicle(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);
        obj.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
    }
    /// <summary>
    /// Places vehicle currentVehcile of the current level on the spawn point with the same index
    /// and hands it to the RCC camera. Mass, drag and some camera distances are set later by
    /// coroutines. Both per-level arrays must have an entry at that index.
    /// </summary>
    public void SetVehicleSpawn(int currentVehcile)
    {
        Debug.Log("Enter spawn" + level);
        Debug.Log("currentVehcile" + currentVehcile);
        playervehicles[curLevel - 1].Vehicles[currentVehcile].SetActive(true);
        playervehicles[curLevel - 1].Vehicles[currentVehcile].transform.position = playerSpawns[curLevel - 1].VehiclesSpawns[currentVehcile].transform.position;
        playervehicles[curLevel - 1].Vehicles[currentVehcile].transform.rotation = playerSpawns[curLevel - 1].VehiclesSpawns[currentVehcile].transform.rotation;
        // These four names count as heavy vehicles and get mass 7500; every other vehicle gets
        // 1500. Both set drag 0.5 after half a second.
        if (playervehicles[curLevel - 1].Vehicles[currentVehcile].name == "New Tractor 2 With Back" || playervehicles[curLevel - 1].Vehicles[currentVehcile].name == "Cargo Model_Truck" || playervehicles[curLevel - 1].Vehicles[currentVehcile].name == "TructorWithTrailer(Tructor)" || playervehicles[curLevel - 1].Vehicles[currentVehcile].name == "Tructor 3")
        {
            StartCoroutine(VehicleWeight(0.5f, 7500, 0, playervehicles[curLevel - 1].Vehicles[currentVehcile]));
        }
        else
        {
            StartCoroutine(VehicleWeight(0.5f, 1500, 0, playervehicles[curLevel - 1].Vehicles[currentVehcile]));
        }
        // On levels 1 and 2 a vehicle named "Loader truck" is frozen right after spawning, so it
        // stays where it was placed.
        if (Preferences.Instance.Level == 1 || Preferences.Instance.Level == 2)
        {
            if (playervehicles[curLevel - 1].Vehicles[currentVehcile].name == "Loader truck")
            {
                playervehicles[curLevel - 1].Vehicles[currentVehcile].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

            }
        }
        // Cargo Model_Truck also gets a farther SmoothFollow view on the main camera: distance 30,
        // height 20.
        if (playervehicles[curLevel - 1].Vehicles[currentVehcile].name == "Cargo Model_Truck")
        {
            gm.MainCamera.GetComponent<SmoothFollow>().distance = 30;
            gm.MainCamera.GetComponent<SmoothFollow>().height = 20;
        }
        gm.RCCCamera.GetComponent<RCC_Camera>().SetPlayerCar(playervehicles[curLevel - 1].Vehicles[currentVehcile]);
        // Each name gets its own RCC camera distance and height, applied after a delay. For
        // example, "Tractor" gets distance 10 and height 6 two seconds after the spawn.
        if (playervehicles[curLevel - 1].Vehicles[currentVehcile].name == "Tractor")
        {
            StartCoroutine(CameraSetting(10, 6, 2));
        }
        if (playervehicles[curLevel - 1].Vehicles[currentVehcile].name == "Tractor 2")
        {
            StartCoroutine(CameraSetting(10, 8, 2));
        }
        if (playervehicles[curLevel - 1].Vehicles[currentVehcile].name == "New Tractor 2 With Back")
        {
            StartCoroutine(CameraSetting(12, 8, 4));
        }
        // Both weight coroutines for this vehicle wait zero seconds; this one sets drag 1 where
        // the one above set 0.5, with the same mass 7500.
        if (Preferences.Instance.Level == 4 && playervehicles[curLevel - 1].Vehicles[currentVehcile].name == "New Tractor 2 With Back")//to stop tractor on slope
        {
            StartCoroutine(VehicleWeight(1, 7500, 0f, playervehicles[curLevel - 1].Vehicles[currentVehcile]));
        }
        if (playervehicles[curLevel - 1].Vehicles[currentVehcile].name == "tractor back")//to stop tractor on slope
        {
            playervehicles[curLevel - 1].Vehicles[currentVehcile].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }
        if (playervehicles[curLevel - 1].Vehicles[currentVehcile].name == "Cargo Model_Truck")
        {
            StartCoroutine(CameraSetting(30, 10, 2));
        }
    }
    /// <summary>
    /// After time seconds, sets obj's Rigidbody drag and mass. Assignments happen only while the
    /// current level's spawn array has entries; with zero spawn points nothing is applied.
    /// </summary>
    IEnumerator VehicleWeight(float drag, float mass, float time, GameObject obj)
    {
        yield return new WaitForSeconds(time);
        for (int i = 0; i < playerSpawns[level - 1].VehiclesSpawns.Length; i++)
        {
            obj.GetComponent<Rigidbody>().drag = drag;
            obj.GetComponent<Rigidbody>().mass = mass;
        }
    }
    /// <summary>
    /// After time seconds, sets the RCC camera's distance and height. As in VehicleWeight, nothing
    /// changes if the current level has no spawn points.
    /// </summary>
    public IEnumerator CameraSetting(float distance, float height, float time)
    {
        yield return new WaitForSeconds(time);

        for (int i = 0; i < playerSpawns[level - 1].VehiclesSpawns.Length; i++)
        {
            gm.RCCCamera.GetComponent<RCC_Camera>().distance = distance;
            gm.RCCCamera.GetComponent<RCC_Camera>().height = height;
        }
    }
    /// <summary>
    /// Points the main camera's SmoothFollow at obj after a delay; case 4 uses it to follow vehicle
    /// 1 two seconds in.
    /// </summary>
    public IEnumerator cameraLateSet(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);
        gm.MainCamera.GetComponent<SmoothFollow>().target = obj.transform;
    }
    /// <summary>
    /// Second step of the level 6 cutscene, invoked 8 s after setup. It starts the next dialog with
    /// the farmer idle and the dealer talking, then runs Proc 3 s later.
    /// </summary>
    public void DialogCameraProc()
    {
        StartCoroutine(gm.genericDialogOnOff(5, 1, 0, gm.GenericDialog2, gm.GenericText2));
        StartCoroutine(animation(Farmar, "idle", 0f));
        StartCoroutine(animation(Dealer, "talk1", 0f));
        Invoke("Proc", 3);
    }
    /// <summary>
    /// Fades a black screen from alpha 0 to 1 over 2 s. On completion it hides the overlay and the
    /// dialog, snaps the dialog camera to a fixed pose and schedules nextProc 6 s later. That is 11
    /// s after DialogCameraProc starts.
    /// </summary>
    public void Proc()
    {
        gm.BlackScreen.gameObject.SetActive(true);
        // A zero-length fade resets the overlay to fully clear, so the next fade always starts
        // from alpha 0.
        gm.BlackScreen.DOFade(0, 0);
        gm.BlackScreen.DOFade(1, 2).SetEase(Ease.Linear).OnComplete(() =>
        {
            gm.BlackScreen.gameObject.SetActive(false);
            gm.GenericDialog2.SetActive(false);
            StartCoroutine(animation(Dealer, "idle", 0f));
            // A duration of 0 makes the move and the turn below take effect immediately, so the
            // cut happens while the overlay is dark.
            gm.DialogCamera.transform.DOMove(new Vector3(-822.83f, 17.64f, 410.94f), 0, false);
            gm.DialogCamera.transform.DORotate(new Vector3(16.935f, -90f, 0f), 0);
            Invoke("nextProc", 6);
        });
    }
    /// <summary>
    /// Glides the dialog camera over 1 s and waits on a 2 s tween. It then snaps the camera again
    /// after 5 s while the overlay fades in over the same 5 s, and calls finalConvoLevel6 half a
    /// second after that fade ends.
    /// </summary>
    public void nextProc()
    {
        gm.DialogCamera.transform.DOMove(new Vector3(-835.31f, 16.84f, 410.94f), 1, false);
        gm.DialogCamera.transform.DORotate(new Vector3(17.995f, -90f, 0f), 1);
        gm.BlackScreen.gameObject.SetActive(true);
        gm.BlackScreen.DOFade(0, 0);
        // Fading from 0 to 0 keeps the overlay clear and acts only as a 2 s timer for the
        // callback.
        gm.BlackScreen.DOFade(0, 2).SetEase(Ease.Linear).OnComplete(() =>
        {
            // Its 5 s delay matches the 5 s fade below, so the camera cut and the end of the fade
            // land together.
            StartCoroutine(LateCameraChangeSetting(-830.67f, 11.904f, 382.088f, 4.772f, 34.956f, 0f, 5f, 0f));
            gm.BlackScreen.DOFade(1, 5).SetEase(Ease.Linear).OnComplete(() =>
            {
                gm.BlackScreen.gameObject.SetActive(false);
                gm.GenericDialog2.SetActive(false);
                gm.GenericDialog.SetActive(false);
                Invoke("finalConvoLevel6", 0.5f);
            });
        });
    }
    /// <summary>
    /// Moves and turns the dialog camera after time seconds, taking duration seconds to get there;
    /// zero snaps it.
    /// </summary>
    public IEnumerator LateCameraChangeSetting(float x, float y, float z, float rx, float ry, float rz, float time, float duration)
    {
        yield return new WaitForSeconds(time);
        gm.DialogCamera.transform.DOMove(new Vector3(x, y, z), duration, false);
        gm.DialogCamera.transform.DORotate(new Vector3(rx, ry, rz), duration);
    }
    /// <summary>
    /// Last level 6 dialog, timed from this call. Farmer and dealer alternate between talk and idle
    /// every 4 s through 16 s. At 20 s the dialog closes, and at 20.5 s control passes to vehicle 1
    /// with the RCC camera and a 180 s timer. The third genericDialogOnOff argument steps 0, 4, 8,
    /// 12 and 16 in time with these animation delays.
    /// </summary>
    public void finalConvoLevel6()
    {
        StartCoroutine(animation(Farmar, "talk2", 0f));
        StartCoroutine(animation(Dealer, "idle", 0f));
        StartCoroutine(gm.genericDialogOnOff(5, 4, 0, gm.GenericDialog2, gm.GenericText2));
        StartCoroutine(gm.genericDialogOnOff(5, 5, 4, gm.GenericDialog2, gm.GenericText2));

        StartCoroutine(animation(Farmar, "idle", 4f));
        StartCoroutine(animation(Dealer, "talk1", 4f));
        StartCoroutine(gm.genericDialogOnOff(5, 6, 8, gm.GenericDialog2, gm.GenericText2));
        StartCoroutine(animation(Farmar, "talk2", 8f));
        StartCoroutine(animation(Dealer, "idle", 8f));
        StartCoroutine(gm.genericDialogOnOff(5, 7, 12, gm.GenericDialog2, gm.GenericText2));
        StartCoroutine(animation(Farmar, "idle", 12f));
        StartCoroutine(animation(Dealer, "talk1", 12f));
        StartCoroutine(gm.genericDialogOnOff(5, 8, 16, gm.GenericDialog2, gm.GenericText2));
        StartCoroutine(animation(Dealer, "idle", 16f));
        StartCoroutine(gm.DialogOnOff(gm.GenericDialog2, false, 20f));
        // These controller changes run at once, not at 20.5 s, so vehicle 1's controller is
        // already enabled while the dialog still plays.
        playervehicles[5].Vehicles[2].GetComponent<RCC_CarControllerV3>().enabled = false;
        playervehicles[5].Vehicles[1].GetComponent<RCC_CarControllerV3>().enabled = true;
        StartCoroutine(gm.DialogOnOff(gm.DialogCamera, false, 20.5f));
        StartCoroutine(LateRCCcameraSet(playervehicles[5].Vehicles[1], 20.5f));
        StartCoroutine(gm.RCCDialogOnOff(true, 20.5f));
        StartCoroutine(gm.DialogOnOff(gm.cameraChange, true, 20.5f));
        Invoke("timerLate", 20.5f);
        sv.VehiclesParts[20].SetActive(true);
        StartCoroutine(gm.DialogOnOff(gm.GenericDialog2, false, 20.6f));
        // At 20.6 s a message moves to GenericDialog and closes again at 24 s, alongside the help
        // button.
        StartCoroutine(gm.genericDialogOnOff(5, 9, 20.6f, gm.GenericDialog, gm.GenericText));
        StartCoroutine(gm.DialogOnOff(gm.GenericDialog, false, 24f));
        StartCoroutine(gm.DialogOnOff(gm.helpBtn, true, 20.6f));

    }
    /// <summary>
    /// Invoked 20.5 s into finalConvoLevel6, when control returns to the player.
    /// </summary>
    void timerLate()
    {
        sv.VehiclesParts[19].SetActive(true);
        gm.timer = 180;
        gm.TimeFormat();
    }
    /// <summary>
    /// Calls SwitchVehicle once; a public entry point that needs sc from Start.
    /// </summary>
    public void LateSwitchControl()
    {
        sc.SwitchVehicle();
    }
    /// <summary>
    /// After a delay, turns the RCC camera on and attaches it to obj. On level 6 it also removes
    /// the cutscene characters, sets camera distance and height to 10 right away, shows the village
    /// map and sets obj's drag to 1.
    /// </summary>
    IEnumerator LateRCCcameraSet(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);
        gm.RCCCamera.SetActive(true);
        gm.RCCCamera.GetComponent<RCC_Camera>().SetPlayerCar(obj);
        if (Preferences.Instance.Level == 6)
        {
            Farmar.SetActive(false);
            Dealer.SetActive(false);
            StartCoroutine(CameraSetting(10, 10, 0));
            sv.VehiclesParts[11].SetActive(true);
            gm.villageMap.SetActive(true);
            sv.VehiclesParts[13].SetActive(true);
            obj.transform.GetComponent<Rigidbody>().drag = 1;

        }
    }
    /// <summary>
    /// Level 8 breakdown sequence, invoked 20 s after setup. It pauses the game behind a 3 s fade,
    /// swaps vehicle parts during the fade, and runs a dialog whose last step calls nextProcLevel8
    /// after 11 s.
    /// </summary>
    public void OutofOrderTructorProcLevel8()
    {
        arrowM[7].arrows[0].SetActive(false);
        // Runs only for i = 1: arrow 0 is hidden above and only arrow 1 is moved back to its spawn
        // pose.
        for (int i = 1; i < 2; i++)
        {
            arrowM[7].arrows[i].transform.position = arrowLocationSpawn[7].arrows[i].transform.position;
            arrowM[7].arrows[i].transform.rotation = arrowLocationSpawn[7].arrows[i].transform.rotation;
        }
        StartCoroutine(gm.DialogOnOff(sv.VehiclesParts[15], true, 0));
        sv.VehiclesParts[23].SetActive(false);
        // The four RCC control button images are hidden but their objects stay active; LateRCC
        // shows them again.
        gm.RCCBtns[0].GetComponent<Image>().enabled = false;
        gm.RCCBtns[1].GetComponent<Image>().enabled = false;
        gm.RCCBtns[2].GetComponent<Image>().enabled = false;
        gm.RCCBtns[3].GetComponent<Image>().enabled = false;
        gm.cameraChange.SetActive(false);
        gm.BlackScreen.gameObject.SetActive(true);
        gm.BlackScreen.DOFade(0, 0);
        // Time.timeScale 0 stops scaled time, so physics and WaitForSeconds coroutines pause until
        // the callback restores it.
        Time.timeScale = 0;
        // SetUpdate(true) at the end of the chain makes this tween run on unscaled time; without
        // it the fade could not advance while timeScale is 0, and the callback would never fire.
        gm.BlackScreen.DOFade(1, 3).SetEase(Ease.Linear).OnComplete(() =>
        {
            // Time is restored first, so the delayed coroutines and the Invoke started below run
            // on normal scaled time.
            Time.timeScale = 1;
            sv.VehiclesParts[18].SetActive(true);
            sv.VehiclesParts[20].SetActive(true);
            // Parts 18 and 20 take the poses of parts 19 and 21, which serve as placement markers
            // here.
            sv.VehiclesParts[18].transform.position = sv.VehiclesParts[19].transform.position;
            sv.VehiclesParts[18].transform.rotation = sv.VehiclesParts[19].transform.rotation;
            sv.VehiclesParts[20].transform.position = sv.VehiclesParts[21].transform.position;
            sv.VehiclesParts[20].transform.rotation = sv.VehiclesParts[21].transform.rotation;
            playervehicles[7].Vehicles[0].SetActive(false);
            sv.VehiclesParts[1].SetActive(true);
            sv.VehiclesParts[2].SetActive(true);
            gm.BlackScreen.gameObject.SetActive(false);
            gm.helpBtn.SetActive(false);
            gm.GenericDialog.SetActive(false);

            StartCoroutine(gm.genericDialogOnOff(7, 1, 0, gm.GenericDialog2, gm.GenericText2));
            StartCoroutine(gm.genericDialogOnOff(7, 2, 5, gm.GenericDialog2, gm.GenericText2));
            StartCoroutine(gm.DialogOnOff(sv.VehiclesParts[22], true, 5f));
            StartCoroutine(gm.DialogOnOff(gm.GenericDialog2, false, 10));
            StartCoroutine(gm.DialogOnOff(sv.VehiclesParts[15], false, 10));
            StartCoroutine(gm.DialogOnOff(sv.VehiclesParts[22], false, 12));
            StartCoroutine(gm.DialogOnOff(sv.VehiclesParts[1], false, 10));
            Invoke("nextProcLevel8", 11);
        }).SetUpdate(true);
    }
    /// <summary>
    /// Second half of the level 8 breakdown. It shows help and a dialog from 3 s to 9 s, swaps
    /// parts, cycles SwitchControl three times, freezes vehicle 2 and after 1 s restores the camera
    /// and RCC buttons through CameraSetting and LateRCC.
    /// </summary>
    void nextProcLevel8()
    {
        StartCoroutine(gm.DialogOnOff(gm.helpBtn, true, 3));
        StartCoroutine(gm.genericDialogOnOff(7, 3, 3, gm.GenericDialog, gm.GenericText));
        StartCoroutine(gm.DialogOnOff(gm.GenericDialog, false, 9));
        sv.VehiclesParts[18].SetActive(false);
        sv.VehiclesParts[1].SetActive(false);
        sv.VehiclesParts[8].SetActive(false);
        sv.VehiclesParts[9].SetActive(true);
        sc.SwitchVehicle();
        sc.SwitchVehicle();
        sc.SwitchVehicle();
        // The Animator on part 10 is disabled so it no longer drives that object from here on.
        sv.VehiclesParts[10].GetComponent<Animator>().enabled = false;
        playervehicles[7].Vehicles[2].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        sv.VehiclesParts[11].SetActive(true);
        sv.VehiclesParts[12].SetActive(true);
        sv.VehiclesParts[13].SetActive(false);
        StartCoroutine(CameraSetting(10, 8, 1));
        Invoke("LateRCC", 1);
        gm.cameraChange.SetActive(true);
    }
    /// <summary>
    /// Undoes the button hiding from OutofOrderTructorProcLevel8 and sets a 60 s timer.
    /// </summary>
    void LateRCC()
    {
        gm.RCCBtns[0].GetComponent<Image>().enabled = true;
        gm.RCCBtns[1].GetComponent<Image>().enabled = true;
        gm.RCCBtns[2].GetComponent<Image>().enabled = true;
        gm.RCCBtns[3].GetComponent<Image>().enabled = true;
        sv.VehiclesParts[23].SetActive(true);
        gm.timer = 60;
    }
    /// <summary>
    /// Runs the setup for curLevel; a value outside 1 to 10 matches no case and does nothing. Each
    /// case calls sc.SwitchVehicle one to three times in a row, and most copy arrow poses from
    /// arrowLocationSpawn to arrowM for that level's entry.
    /// </summary>
    void SwitchLevel()
    {
        switch (curLevel)
        {
             case 1:
                sv.VehiclesParts[0].SetActive(true);
                sv.VehiclesParts[1].SetActive(true);
                sc.SwitchVehicle();
                sc.SwitchVehicle();
                gm.Map.GetComponent<Camera>().orthographicSize = 123;
                // Loops over every arrow in arrowM[0], so arrowLocationSpawn[0] needs at least as
                // many arrows. Levels 2 and 5 to 10 use fixed counts instead.
                for (int i = 0; i < arrowM[0].arrows.Length; i++)
                {
                    arrowM[0].arrows[i].transform.position = arrowLocationSpawn[0].arrows[i].transform.position;
                    arrowM[0].arrows[i].transform.rotation = arrowLocationSpawn[0].arrows[i].transform.rotation;
                }
                break;
            case 2:
                print("Enterr");
                sc.SwitchVehicle();
                sc.SwitchVehicle();
                sc.SwitchVehicle();
                sv.VehiclesParts[1].SetActive(true);
                sv.VehiclesParts[9].SetActive(true);
                sv.VehiclesParts[8].SetActive(true);
                sv.VehiclesParts[10].SetActive(false);
                gm.Map.GetComponent<Camera>().orthographicSize = 123;
                for (int i = 0; i < 2; i++)
                {
                    arrowM[1].arrows[i].transform.position = arrowLocationSpawn[1].arrows[i].transform.position;
                    arrowM[1].arrows[i].transform.rotation = arrowLocationSpawn[1].arrows[i].transform.rotation;
                }
                break;
            case 3:
                gm.Map.GetComponent<Camera>().orthographicSize = 123;
                sc.SwitchVehicle();
                sv.VehiclesParts[0].SetActive(true);
                sv.VehiclesParts[1].SetActive(true);
                for (int i = 0; i < arrowM[2].arrows.Length; i++)
                {
                    arrowM[2].arrows[i].transform.position = arrowLocationSpawn[2].arrows[i].transform.position;
                    arrowM[2].arrows[i].transform.rotation = arrowLocationSpawn[2].arrows[i].transform.rotation;
                }
                break;
            case 4:
                gm.Map.GetComponent<Camera>().orthographicSize = 123;
                sc.SwitchVehicle();
                sc.SwitchVehicle();
                sc.SwitchVehicle();
                // Only vehicle 1 keeps an enabled controller. Vehicles 0 and 2 are frozen after
                // 0.5 s, and the main camera follows vehicle 1 from 2 s.
                playervehicles[level - 1].Vehicles[1].GetComponent<RCC_CarControllerV3>().enabled = true;
                playervehicles[level - 1].Vehicles[0].GetComponent<RCC_CarControllerV3>().enabled = false;
                playervehicles[level - 1].Vehicles[2].GetComponent<RCC_CarControllerV3>().enabled = false;
                StartCoroutine(freezVehicle(playervehicles[level - 1].Vehicles[0], 0.5f));
                StartCoroutine(freezVehicle(playervehicles[level - 1].Vehicles[2], 0.5f));
                StartCoroutine(cameraLateSet(playervehicles[level - 1].Vehicles[1], 2f));
                sv.VehiclesParts[4].SetActive(true);
                sv.VehiclesParts[5].SetActive(true);
                gm.RCCCamera.GetComponent<RCC_Camera>().SetPlayerCar(playervehicles[level - 1].Vehicles[1]);
                break;
            case 5:
                sc.SwitchVehicle();
                // Level 5 starts with the RCC camera, the map and the control button images off
                // and a 240 s timer. Parts 3 to 5 appear after 4 s.
                gm.RCCCamera.SetActive(false);
                gm.Map.SetActive(false);
                gm.timer = 240;
                gm.RCCBtns[0].GetComponent<Image>().enabled = false;
                gm.RCCBtns[1].GetComponent<Image>().enabled = false;
                gm.RCCBtns[2].GetComponent<Image>().enabled = false;
                gm.RCCBtns[3].GetComponent<Image>().enabled = false;
                sv.VehiclesParts[1].SetActive(true);
                sv.VehiclesParts[2].SetActive(true);
                StartCoroutine(gm.DialogOnOff(sv.VehiclesParts[3], true, 4f));
                StartCoroutine(gm.DialogOnOff(sv.VehiclesParts[4], true, 4f));
                StartCoroutine(gm.DialogOnOff(sv.VehiclesParts[5], true, 4f));
                for (int i = 0; i < arrowM[4].arrows.Length; i++)
                {
                    arrowM[4].arrows[i].transform.position = arrowLocationSpawn[4].arrows[i].transform.position;
                    arrowM[4].arrows[i].transform.rotation = arrowLocationSpawn[4].arrows[i].transform.rotation;
                }
                sv.VehiclesParts[6].SetActive(true);
                break;
            // Starts the level 6 cutscene chain: a dialog at 4.5 s, then DialogCameraProc at 8 s,
            // Proc 3 s later, nextProc 6 s after Proc's 2 s fade, then finalConvoLevel6.
            case 6:
                sv.VehiclesParts[19].SetActive(false);
                gm.RCCCamera.SetActive(false);
                gm.DialogCamera.SetActive(true);
                sc.SwitchVehicle();
                sc.SwitchVehicle();
                sc.SwitchVehicle();
                StartCoroutine(gm.genericDialogOnOff(5, 0, 4.5f, gm.GenericDialog2, gm.GenericText2));
                Invoke("DialogCameraProc", 8);
                StartCoroutine(animation(Farmar, "talk1", 4.5f));
                sv.VehiclesParts[16].SetActive(true);
                // The RCC controls are switched off for the cutscene; finalConvoLevel6 turns them
                // back on at 20.5 s.
                StartCoroutine(gm.RCCDialogOnOff(false, 0));
                gm.cameraChange.SetActive(false);
                sv.VehiclesParts[17].SetActive(true);
                sv.VehiclesParts[18].SetActive(true);
                for (int i = 0; i < 2; i++)
                {
                    arrowM[5].arrows[i].transform.position = arrowLocationSpawn[5].arrows[i].transform.position;
                    arrowM[5].arrows[i].transform.rotation = arrowLocationSpawn[5].arrows[i].transform.rotation;
                }
                break;
            case 7:
                gm.villageMap.SetActive(true);
                // Village map zoom for level 7; level 7 also freezes vehicle 0 and moves three
                // arrows.
                gm.villageMap.GetComponent<Camera>().orthographicSize = 79.5f;
                playervehicles[6].Vehicles[0].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                sv.VehiclesParts[1].SetActive(true);
                sv.VehiclesParts[3].SetActive(true);
                sv.VehiclesParts[4].SetActive(true);
                sc.SwitchVehicle();
                sc.SwitchVehicle();
                gm.Map.SetActive(false);
                gm.seaMap.SetActive(false);
                for (int i = 0; i < 3; i++)
                {
                    arrowM[6].arrows[i].transform.position = arrowLocationSpawn[6].arrows[i].transform.position;
                    arrowM[6].arrows[i].transform.rotation = arrowLocationSpawn[6].arrows[i].transform.rotation;
                }
                break;
            case 8:
                sc.SwitchVehicle();
                sv.VehiclesParts[0].SetActive(true);
                // Part 14 is shown from 10 s to 20 s, when the breakdown sequence starts.
                StartCoroutine(gm.DialogOnOff(sv.VehiclesParts[14], true, 10));
                StartCoroutine(gm.DialogOnOff(sv.VehiclesParts[14], false, 20));
                Invoke("OutofOrderTructorProcLevel8", 20);
                gm.villageMap.SetActive(true);
                gm.Map.SetActive(false);
                gm.seaMap.SetActive(false);
                sv.VehiclesParts[3].SetActive(true);
                StartCoroutine(CameraSetting(12, 8, 2));
                for (int i = 0; i < 1; i++)
                {
                    arrowM[7].arrows[i].transform.position = arrowLocationSpawn[7].arrows[i].transform.position;
                    arrowM[7].arrows[i].transform.rotation = arrowLocationSpawn[7].arrows[i].transform.rotation;
                }
                break;
            case 9:
                sc.SwitchVehicle();
                gm.RCCCamera.SetActive(false);
                sv.VehiclesParts[4].SetActive(true);
                StartCoroutine(gm.DialogOnOff(sv.VehiclesParts[1], true, 4));
                StartCoroutine(gm.DialogOnOff(sv.VehiclesParts[2], true, 4));
                StartCoroutine(gm.DialogOnOff(sv.VehiclesParts[3], true, 4));
                sv.VehiclesParts[5].SetActive(true);
                sv.VehiclesParts[10].SetActive(true);
                // Level 9 uses the sea map alone; the village and main maps are turned off.
                gm.seaMap.SetActive(true);
                gm.villageMap.SetActive(false);
                gm.Map.SetActive(false);
                for (int i = 0; i < 2; i++)
                {
                    arrowM[8].arrows[i].transform.position = arrowLocationSpawn[8].arrows[i].transform.position;
                    arrowM[8].arrows[i].transform.rotation = arrowLocationSpawn[8].arrows[i].transform.rotation;
                }
                sv.VehiclesParts[13].SetActive(true);
                sv.VehiclesParts[14].SetActive(true);
                break;
            case 10:
                // The Animator is disabled before the local rotation is zeroed, so the animator no
                // longer drives that rotation.
                sv.VehiclesParts[7].GetComponent<Animator>().enabled = false;
                sv.VehiclesParts[7].transform.localEulerAngles = new Vector3(0, 0, 0);
                sv.VehiclesParts[1].SetActive(true);
                sv.VehiclesParts[2].SetActive(true);
                sc.SwitchVehicle();
                sc.SwitchVehicle();
                gm.Map.SetActive(true);
                StartCoroutine(CameraSetting(8, 6, 2));
                // Level 10 uses a wider main map view, size 158 against 123 on levels 1 to 4, and
                // moves four arrows.
                gm.Map.GetComponent<Camera>().orthographicSize = 158;
                for (int i = 0; i < 4; i++)
                {
                    arrowM[9].arrows[i].transform.position = arrowLocationSpawn[9].arrows[i].transform.position;
                    arrowM[9].arrows[i].transform.rotation = arrowLocationSpawn[9].arrows[i].transform.rotation;
                }
                print("reached");
                break;
        }
    }
    /// <summary>
    /// Serializable so the per-level arrays can be filled in the inspector; VehiclesSpawns lines up
    /// index for index with playerVehicles.Vehicles.
    /// </summary>
    [System.Serializable]
    public struct Spawns
    {
        public GameObject[] VehiclesSpawns;
    }
    /// <summary>
    /// Arrows moved at level setup; entry order must match arrowSpawn for the same level.
    /// </summary>
    [System.Serializable]
    public struct arrowMaterial
    {
        public GameObject[] arrows;
    }
    [System.Serializable]
    public struct arrowSpawn
    {
        public GameObject[] arrows;
    }
    /// <summary>
    /// Vehicles for one level, picked by fixed index in SetVehicleSpawn, SwitchLevel and the level
    /// 6 and 8 sequences.
    /// </summary>
    [System.Serializable]
    public struct playerVehicles
    {
        public GameObject[] Vehicles;
    }
}
