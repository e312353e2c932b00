/*
 * Toggles sound on and off and saves the choice in PlayerPrefs "SoundActive", which defaults to 1,
 * so sound starts on. It applies the state to this object's AudioSource, the main camera's
 * AudioSource and the button sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundController : MonoBehaviour
{
    public GameObject SoundButton;
    public Sprite SoundOn, SoundOff;

    private void Start()
    {
        SetVolumeState();
    }

    public void SwitchSoundState()
    {
        if (PlayerPrefs.GetInt("SoundActive", 1) == 1) PlayerPrefs.SetInt("SoundActive", 0);
        else PlayerPrefs.SetInt("SoundActive", 1);

        SetVolumeState();
    }

    private void SetVolumeState()
    {
        bool isActive = PlayerPrefs.GetInt("SoundActive", 1) == 1;

        if(!isActive)
        {
            GetComponent<AudioSource>().volume = 0;
            Camera.main.GetComponent<AudioSource>().volume = 0;
            SoundButton.GetComponent<Image>().sprite = SoundOff;
        }
        else
        {
            GetComponent<AudioSource>().volume = 1.0f;
            // The camera's source is restored to 0.7 rather than full volume.
            Camera.main.GetComponent<AudioSource>().volume = 0.7f;
            SoundButton.GetComponent<Image>().sprite = SoundOn;
        }
    }
}
