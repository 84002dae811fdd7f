/*
 * Toggles game sound on and off from a button.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSet : MonoBehaviour {
    
    public Sprite noSoundSprite;
    public Sprite hasSoundSprite;
    /// <summary>
    /// Static, so every SoundSet shares one on/off state across scenes; a new instance's sprite is
    /// not synced with it at start.
    /// </summary>
    static bool hasSound = true;

    /// <summary>
    /// Each call flips the state, swaps the sprite, sets gameSound to 0 or 1, and sets every
    /// AudioSource on the manager to volume 0 or 1, including the music source;
    /// SoundsManager.instance must exist.
    /// </summary>
    public void SetSound() {
        if (hasSound) {
            hasSound = false;
            GetComponent<Image>().sprite = noSoundSprite;
            SoundsManager.instance.gameSound = 0;
            AudioSource[] audios;
            audios = SoundsManager.instance.GetComponents<AudioSource>();
            foreach (AudioSource a  in audios) {
                a.volume = 0;
            }
        }else {
            hasSound = true;
            GetComponent<Image>().sprite = hasSoundSprite;
            SoundsManager.instance.gameSound = 1;
            AudioSource[] audios;
            audios = SoundsManager.instance.GetComponents<AudioSource>();
            foreach (AudioSource a in audios) {
                a.volume = 1;
            }
        }
    }
}
