using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the stage scene's HUD and cameras, shows dialog lines and counts the stage timer down.
/// </summary>
public class GameManager : MonoBehaviour
{
    public GameObject BackParking;
    public GameObject helpBtn;
    public GameObject GenericDialog;
    public GameObject GenericDialog2;
    public GameObject cameraChange;
    public GameObject villageMap;
    public GameObject seaMap;
    public GameObject Map;
    public GameObject PausedBtn;
    public GameObject ReverseCamera;
    public GameObject farwardCamera;
    public GameObject RCCCamera;
    public GameObject MainCamera;
    public GameObject DialogCamera;
    public GameObject[] RCCBtns; // driving buttons, each with an Image
    public Image backParkingFilledImage;
    public Image BlackScreen;
    public Text GenericText;
    public Text GenericText2;
    public Text timerText;
    public float timer;
    public Dialogs[] DialogsText; // one entry per stage, indexed by stage minus one

    void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            TimeFormat();
        }
    }

    /// <summary>Shows the timer as minutes and seconds, mm:ss.</summary>
    public void TimeFormat()
    {
        int minutes = (int)timer / 60;
        int seconds = (int)timer % 60;
        timerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    public IEnumerator DialogOnOff(GameObject obj, bool on, float delay)
    {
        yield return new WaitForSeconds(delay);
        obj.SetActive(on);
    }

    /// <summary>
    /// After delay, shows the dialog and types the stage's line into its text. Typing takes 3 s, so
    /// a line is whole before the next one comes 4 s later.
    /// </summary>
    public IEnumerator genericDialogOnOff(int stage, int line, float delay, GameObject dialog, Text text)
    {
        yield return new WaitForSeconds(delay);
        dialog.SetActive(true);
        text.DOText(DialogsText[stage].DialogsText[line], 3f);
    }

    /// <summary>After delay, shows or hides the driving buttons' images.</summary>
    public IEnumerator RCCDialogOnOff(bool on, float delay)
    {
        yield return new WaitForSeconds(delay);
        for (int i = 0; i < RCCBtns.Length; i++)
        {
            RCCBtns[i].GetComponent<Image>().enabled = on;
        }
    }

    [System.Serializable]
    public struct Dialogs
    {
        public string[] DialogsText;
    }
}
