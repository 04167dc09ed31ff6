/*
 * Controls the AudioSource on the same object, switching clips with a fade-out then fade-in, or
 * ramping the volume to a target. The four-argument Fade stores the next clip and sets a fade
 * state that Update steps each frame, while the three-argument Fade switches at once. The
 * volume-only Fade runs a coroutine that also writes the volume, alongside Update.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class FadingAudioSource : MonoBehaviour {
    private AudioSource audioSource;
    private FadeState fadeState;
    private AudioClip nextClip;
    private bool nextClipLoop;
    /// <summary>
    /// Target volume for the fade-in; it stays 0 until a four-argument Fade sets it, so the Play
    /// from OnEnable ends its fade-in at once.
    /// </summary>
    private float nextClipVolume;

    public float FadeOutThreshold = .05f;
    /// <summary>
    /// Volume units per second for both fade directions; at .05, fading from 1 down to the .05
    /// threshold takes 19 seconds.
    /// </summary>
    public float FadeSpeed = .05f;

    public AudioClip Clip {
        get { return audioSource.clip; }
    }

    public AudioSource Source {
        get { return this.audioSource; }
    }


    public bool IsPlaying {
        get { return audioSource.isPlaying; }
    }

    public bool Loop {
        get { return audioSource.loop; }
    }

    public float Volume {
        get { return audioSource.volume; }
    }

    public void Fade(AudioClip clip, float volume, bool loop, bool doFade) {
        // A null clip or the clip already loaded is ignored, so repeating the same request does
        // not restart it.
        if (clip == null || clip == this.audioSource.clip)
            return;

        this.nextClip = clip;
        this.nextClipVolume = volume;
        this.nextClipLoop = loop;

        if (this.audioSource.enabled) {
            // A silent source switches straight away; a playing one fades out first, and Update
            // swaps the clip at the threshold.
            if (this.IsPlaying)
                this.fadeState = FadeState.FadingOut;
            else
                this.FadeToNextClip();
        } else
            this.FadeToNextClip();
    }

    public void Fade(AudioClip clip, float volume, bool loop) {
        if (clip == null || clip == this.audioSource.clip)
            return;

        this.audioSource.clip = clip;
        this.audioSource.loop = loop;
        this.audioSource.volume = volume;
        this.audioSource.Play();
    }

    public void Play() {
        this.fadeState = FadeState.FadingIn;
        this.audioSource.Play();
    }

    public void Stop() {
        this.audioSource.Stop();
        this.fadeState = FadeState.None;
    }

    public void Fade(float volumeLevel, bool doFade) {
        StopAllCoroutines();
        StartCoroutine(StartFading(volumeLevel, doFade));
    }
    System.Collections.IEnumerator StartFading(float volume, bool isFadeOut) {
        while (true) {
            // Moves the volume by Time.deltaTime, one unit per second, clamped at the target; for
            // example 0.2 to 1 takes about 0.8 seconds. The loop exits once the target is reached
            // or already passed in the chosen direction.
            if (isFadeOut && audioSource.volume > volume) {
                audioSource.volume = Mathf.Max(volume, audioSource.volume - Time.deltaTime);
            } else if (!isFadeOut && audioSource.volume < volume) {
                audioSource.volume = Mathf.Min(volume, audioSource.volume + Time.deltaTime);
            } else {
                yield break;
            }
            yield return null;
        }
    }

    private void Awake() {
        this.audioSource = this.GetComponent<AudioSource>();
        // Starting silent lets the first fade-in rise from 0.
        this.audioSource.volume = 0;
    }

    private void FadeToNextClip() {
        this.audioSource.clip = nextClip;
        this.audioSource.loop = this.nextClipLoop;
        this.fadeState = FadeState.FadingIn;

        if (this.audioSource.enabled)
            this.audioSource.Play();
    }

    private void OnDisable() {
        this.audioSource.enabled = false;
        this.Stop();
    }

    private void OnEnable() {
        this.audioSource.enabled = true;
        this.Play();
    }

    private void Update() {
        if (!this.audioSource.enabled)
            return;

        if (this.fadeState == FadeState.FadingOut) {
            if (this.audioSource.volume > this.FadeOutThreshold)
                this.audioSource.volume -= this.FadeSpeed * Time.deltaTime;
            else
                this.FadeToNextClip();
        } else if (this.fadeState == FadeState.FadingIn) {
            if (this.audioSource.volume < this.nextClipVolume)
                this.audioSource.volume += this.FadeSpeed * Time.deltaTime;
            else
                this.fadeState = FadeState.None;
        }
    }

    public enum FadeState {
        None,
        FadingOut,
        FadingIn
    }
}
