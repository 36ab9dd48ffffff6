/*
 * Runs the settings panel. It applies the saved sound setting on start and toggles it on click,
 * and opens the tutorial, rating and contact actions. Sound on means MasterVolume at 0, the
 * listener enabled and sprite 1; sound off means MasterVolume at -80, the listener disabled and
 * sprite 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class SettingsManager : MonoBehaviour
{
    public GameObject panel;
    public AudioListener audioListener;
    public AudioMixer audioMixer;

    public Image soundBtnImg;
    public Sprite[] soundBtnSprites;

    void Start()
    {
        panel.SetActive(false);
        if (SaveManager.Instance.state.soundOn)
        {
            soundBtnImg.sprite = soundBtnSprites[1];
            // Mixer volumes are in decibels, so 0 is full level and -80 is the bottom of the
            // mixer's range, giving on and off.
            audioMixer.SetFloat("MasterVolume", 0);
        }
        else
        {
            soundBtnImg.sprite = soundBtnSprites[0];
            audioMixer.SetFloat("MasterVolume", -80);
        }

        // Muting is applied in two places: the mixer volume and the listener.
        audioListener.enabled = SaveManager.Instance.state.soundOn;
    }

    public void OnOpen()
    {
        panel.SetActive(true);
        AudioManager.instance.buttonClickSound.Play();
    }

    public void OnClickSound()
    {
        // Flips the flag and saves it first, so the saved value drives the sprite, listener and
        // mixer below.
        SaveManager.Instance.state.soundOn = !SaveManager.Instance.state.soundOn;
        SaveManager.Instance.UpdateState();
        audioListener.enabled = SaveManager.Instance.state.soundOn;
        if (SaveManager.Instance.state.soundOn)
        {
            soundBtnImg.sprite = soundBtnSprites[1];
            // The click plays only when turning sound on, after the listener is enabled; turning
            // sound off plays no click.
            AudioManager.instance.buttonClickSound.Play();
            audioMixer.SetFloat("MasterVolume", 0);
        }
        else
        {
            soundBtnImg.sprite = soundBtnSprites[0];
            audioMixer.SetFloat("MasterVolume", -80);
        }
    }

    public void OnClickTutorial()
    {
        TutorialManager.instance.OnTutorialOpen();
        AudioManager.instance.buttonClickSound.Play();
    }

    public void OnClickRateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.parafoxers");
        AudioManager.instance.buttonClickSound.Play();
    }

    public void OnClickContactUs()
    {
        Application.OpenURL("mailto:info@gamestudio.example");
        AudioManager.instance.buttonClickSound.Play();
    }

    public void OnClose()
    {
        panel.SetActive(false);
        AudioManager.instance.buttonClickSound.Play();
    }
}
