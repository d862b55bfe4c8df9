/*
 * Plays a click clip through the shared SFX source when clicked, unless sound is muted or the
 * UIButton is disabled.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour
{
    private AudioSource audio;
    public AudioClip sound;
    public float volume;

    void Start()
    {
        if(audio == null)
        {
            audio = Global.SFX;
        }

        // A volume of 0 counts as unset and becomes 1.
        if(volume == 0)
        {
            volume = 1; 
        }
    }

    public void OnClick()
    {
        if(!Global.bMute && GetComponent<UIButton>().enabled == true)
        audio.PlayOneShot(sound, volume);
    }
}
