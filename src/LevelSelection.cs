using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelSelection : MonoBehaviour {
    public AudioClip BtnClickClip;
    private AudioSource srcBtnClick;
    private static int LevelIdentifier = 0;
    public ScrollSnapRect scrollRect;
    public GameObject pleaseWait;

    public GameObject mainMenu;
    public GameObject levelSelection;
    public GameObject[] levels;
	public GameObject[] locks;
	
	// Inspector Variables
    public Sprite lockSprite;
    [Header("Multiple lock sprites")]
    public bool multipleLocks;
    public Sprite[] multipleLockSprite;

    void Start()
    {
		srcBtnClick = gameObject.AddComponent<AudioSource>();
        Time.timeScale = 1f;
		  for (int i = 0; i < levels.Length; i++)
		  {
			if (i <= Preferences.Instance.LevelUnlock-1)
		     {
				locks[i].SetActive(false);
			 }
			   else
				{
				if(multipleLocks)
				{
				levels[i].transform.FindChild("lock").GetComponent<Image>().sprite = multipleLockSprite[i];
				}
				else
				{
				locks[i].SetActive(true);
				}
			 }
		  }
    }

    public void btn_back()
    {
         PlaySound();
         mainMenu.SetActive(true);
         levelSelection.SetActive(false);
    }

    public void btnSelectLevel(int levelNum)
    {
        PlaySound();
        startDialog();
        Preferences.Instance.Level = scrollRect.GetComponent<ScrollSnapRect>()._currentPage+1;
        Application.LoadLevel("LoadingScene");
    }

    public void nextLevel()
    {
        PlaySound();

    }

    public void PreLevel()
    {
        PlaySound();
    }
	
	public static void startDialog()
            {
#if UNITY_ANDROID
                   Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
                   Handheld.StartActivityIndicator();
#endif
            }

    public void PlaySound()
    {
        FindObjectOfType<MainMenuUI>().PlaySound();
    }
}
