/*
 * Plays the star clip through crAudio unless the player's data disables sound effects.
 */
using UnityEngine;

public class starSFX : MonoBehaviour {
    public AudioSource crAudio;
    public AudioClip starSFXClip;

    public void playStarSFX()
    {
        if (meGameController.playerDaya.isSFXDisabled)
        {
            return;
        }
        crAudio.clip = starSFXClip;
        crAudio.Play();
    }
}
