/*
 * Runs the back-parking handoff. When a collider tagged BackAttachCollider enters this trigger,
 * the game freezes, HUD elements are hidden and a fill image animates. When the fill completes,
 * play resumes with the next vehicle from SwitchControl. The completion callback restores the HUD,
 * covers the view with the black screen and applies setup for levels 2, 7 and 8: vehicle parts,
 * camera, timer, arrows and dialog. Delayed Invoke calls to the small methods at the end then hide
 * the panel and step dialog text on and off. Per-level arrays on GameManager and LevelManager are
 * indexed by level minus one.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class BackAttachScript : MonoBehaviour
{
    /// <summary>
    /// Scene objects found once in Start; the handlers below use them directly, so each type must
    /// exist in the scene before the trigger fires.
    /// </summary>
    GameManager gm;
    SwitchControl sc;
    SwitchVehicle sv;
    CheckpointManager cm;
    LevelManager lm;


    // Use this for initialization
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        sc = FindObjectOfType<SwitchControl>();
        sv = FindObjectOfType<SwitchVehicle>();
        cm = FindObjectOfType<CheckpointManager>();
        lm = FindObjectOfType<LevelManager>();
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Tags other than BackAttachCollider only produce the log line.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        Debug.Log("Enter" +other.tag);

        if (other.tag == "BackAttachCollider")

        {
            gm.BackParking.SetActive(true);
            // Freezing time stops physics and scaled-time tweens; the fill below progresses only
            // because of SetUpdate(true).
            Time.timeScale = 0;
            gm.helpBtn.SetActive(false);
            gm.GenericDialog.SetActive(false);
            gm.cameraChange.SetActive(false);
            // Levels 7 and 8 have a village map, which is hidden during the handoff and shown
            // again in their branches below.
            if(Preferences.Instance.Level == 8 || Preferences.Instance.Level == 7)
            { gm.villageMap.SetActive(false); }
            gm.PausedBtn.SetActive(false);
			StartCoroutine(gm.RCCDialogOnOff(false,0));
            // Fills the image from its current amount to 1 over 2 seconds at a constant rate.
            // SetUpdate(true) makes DOTween use unscaled time, so it runs while timeScale is 0.
            gm.backParkingFilledImage.DOFillAmount(1, 2f).SetEase(Ease.Linear).OnComplete(()=>
            {
                // Time must resume before the Invoke calls below, because Invoke counts scaled
                // time and would not advance at timeScale 0.
                Time.timeScale =1;
                // Advances SwitchControl to its next vehicle index, which LevelManager then
                // spawns.
                sc.SwitchVehicle();
                gm.ReverseCamera.SetActive(false);
                gm.farwardCamera.SetActive(true);
                gm.RCCBtns[0].GetComponent<Image>().enabled = true;
                gm.RCCBtns[1].GetComponent<Image>().enabled = true;
                gm.RCCBtns[2].GetComponent<Image>().enabled = true;
                gm.RCCBtns[3].GetComponent<Image>().enabled = true;
	            // The black screen shows fully opaque at once; LateBlackScreenOff hides the
	            // parking panel behind it 3 seconds later.
	            gm.BlackScreen.gameObject.SetActive(true);
	            gm.BlackScreen.DOFade(1, 0);
                Invoke("LateBlackScreenOff", 3f);
                gm.helpBtn.SetActive(true);
                gm.GenericDialog.SetActive(true);
                Debug.Log("RCC");
                gm.cameraChange.SetActive(true);
                gm.PausedBtn.SetActive(true);
                // Level 2 shows the fourth vehicle, sets visible parts and the first checkpoint,
                // moves the camera to distance 12 and height 8, and gives 180 seconds.
                if(Preferences.Instance.Level == 2)
                {
                    sc.vehicles[1].SetActive(false);
                    sc.vehicles[2].SetActive(false);
                    sc.vehicles[3].SetActive(true);

                    sv.VehiclesParts[0].SetActive(true);
                    cm.checkpoints[0].SetActive(true);
                    sv.VehiclesParts[2].SetActive(true);
                    sv.VehiclesParts[3].SetActive(true);
                    sv.VehiclesParts[4].SetActive(true);
                    sv.VehiclesParts[5].SetActive(false);

                    sv.VehiclesParts[6].SetActive(true);
                    sv.VehiclesParts[8].SetActive(true);
                    sv.VehiclesParts[9].SetActive(true);
                    sv.VehiclesParts[10].SetActive(false);
                    gm.RCCCamera.GetComponent<RCC_Camera>().distance = 12;
                    gm.RCCCamera.GetComponent<RCC_Camera>().height = 8;
                    gm.Map.SetActive(false);
                    gm.Map.SetActive(true);
                    gm.timer = 180;
                    // The dialog appears after 3 seconds, and Level2DialogLate hides it 5 seconds
                    // later, 8 seconds after the fill completes.
                    Invoke("Level2DialogLate",3f);

                    // Returns arrows of set 1 to their spawn markers from index 2, so the first
                    // two arrows keep their positions.
                    for (int i = 2; i < lm.arrowM[1].arrows.Length; i++)
                    {
                        lm.arrowM[1].arrows[i].transform.position = lm.arrowLocationSpawn[1].arrows[i].transform.position;
                        lm.arrowM[1].arrows[i].transform.rotation = lm.arrowLocationSpawn[1].arrows[i].transform.rotation;
                    }
                }

                if(Preferences.Instance.Level == 7)
                {
                    lm.playervehicles[6].Vehicles[0].SetActive(false);
                    lm.playervehicles[6].Vehicles[1].SetActive(false);
                    sv.VehiclesParts[5].SetActive(true);
                    sv.VehiclesParts[2].SetActive(true);
                    sv.VehiclesParts[6].SetActive(true);
                    lm.playervehicles[6].Vehicles[2].GetComponent<Rigidbody>().drag = 1f;
                    gm.RCCCamera.GetComponent<RCC_Camera>().distance = 12;
                    gm.RCCCamera.GetComponent<RCC_Camera>().height = 8;
                    gm.villageMap.SetActive(true);
                    
                     Invoke("DialogOffLevel7", 3f);                    
                     gm.timer = 120;
                    gm.villageMap.SetActive(true);
                    // This reset starts at index 3, so arrows 0 to 2 of set 6 stay where they are.
                    for (int i = 3; i < lm.arrowM[6].arrows.Length; i++)
                    {
                        lm.arrowM[6].arrows[i].transform.position = lm.arrowLocationSpawn[6].arrows[i].transform.position;
                        lm.arrowM[6].arrows[i].transform.rotation = lm.arrowLocationSpawn[6].arrows[i].transform.rotation;
                    }
                }

                if (Preferences.Instance.Level == 8)
                {
                    gm.RCCCamera.GetComponent<RCC_Camera>().distance = 15;
                    StartCoroutine(lm.CameraSetting(15, 8, 2));
                    sv.VehiclesParts[7].SetActive(true);
                    sv.VehiclesParts[8].SetActive(true);
                    lm.playervehicles[7].Vehicles[2].SetActive(false);
                    lm.playervehicles[7].Vehicles[3].SetActive(false);
                    sv.VehiclesParts[17].SetActive(true);
                    gm.RCCBtns[0].GetComponent<Image>().enabled = true;
                    gm.RCCBtns[1].GetComponent<Image>().enabled = true;
                    gm.RCCBtns[2].GetComponent<Image>().enabled = true;
                    gm.RCCBtns[3].GetComponent<Image>().enabled = true;
                    gm.villageMap.SetActive(true);
                    gm.timer = 180;
                    gm.GenericText.text = gm.DialogsText[7].DialogsText[0];
                    Invoke("lateLevel8TextOff",5f);
                    // Fixed bounds reset only arrows 2 and 3, so set 7 and its spawn set each need
                    // at least four entries.
                    for (int i = 2; i < 4; i++)
                    {
                        lm.arrowM[7].arrows[i].transform.position = lm.arrowLocationSpawn[7].arrows[i].transform.position;
                        lm.arrowM[7].arrows[i].transform.rotation = lm.arrowLocationSpawn[7].arrows[i].transform.rotation;
                    }
                }

                // Fades toward alpha 1 over 2 seconds and then deactivates the black screen, so
                // the cover lasts about 2 seconds.
                gm.BlackScreen.DOFade(1, 2f).SetEase(Ease.Linear).OnComplete(()=>{gm.BlackScreen.DOFade(1,0); gm.BlackScreen.gameObject.SetActive(false);});
                
            }).SetUpdate(true);

        }
    }

    /// <summary>
    /// Clearing the text first makes DOText type the level 7 line from empty over 4 seconds.
    /// </summary>
    void DialogOffLevel7()
    {
        gm.GenericDialog.SetActive(true);
        gm.GenericText.text = string.Empty;
        gm.GenericText.DOText(gm.DialogsText[6].DialogsText[1], 4f);
    }

    void Level2DialogLate()
    {
        gm.GenericText.DOText(string.Empty, 0f).OnComplete(()=>
        {
            gm.GenericDialog.SetActive(true);
            gm.GenericText.DOText(gm.DialogsText[Preferences.Instance.Level - 1].DialogsText[1], 4f);
            Invoke("Level2DialogLateOff", 5f);
        });
    }

    void lateLevel8TextOff()
    {
        gm.GenericDialog.SetActive(false);
    }

    void Level2DialogLateOff()
    {
		gm.GenericDialog.SetActive(false);
	}
    /// <summary>
    /// Runs 3 seconds after the fill completes and hides the panel shown when the trigger fired.
    /// </summary>
    void LateBlackScreenOff()
    {
        gm.BackParking.SetActive(false);
    }
}
