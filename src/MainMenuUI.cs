/*
 * Plays the click clip through an AudioSource added at Start, so PlaySound needs Start first.
 */
using UnityEngine;

public class MainMenuUI : MonoBehaviour
{
    public AudioClip BtnClickClip;
    private AudioSource srcBtnClick;

    void Start()
    {
        srcBtnClick = gameObject.AddComponent<AudioSource>();
    }

    public void PlaySound()
    {
        srcBtnClick.PlayOneShot(BtnClickClip);
    }
}
