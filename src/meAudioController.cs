using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's audio: UI and in-game clips, the stations' clip pairs, the saved mute settings and
/// the level music, which plays its start track slow, then a middle track, then the rush track.
/// </summary>
public class meAudioController : MonoBehaviour
{
	private static meAudioController instance;
	public static meAudioController Instance {
		get{ return instance; }
	}

	public AudioClip uiButtonTap, uiButtonTapAlt, uiPopupIn, uiPopupOut, uiCoinReward, uiScoreCounter;
	public AudioClip uiGameEnd, uiGameLose, uiGameinWelcome, uiRewardShow, uiMarketItemUpgrade;
	public AudioClip uiObjectiveComplete, uiLevelFlash, uiBackgroundMusic, burnFoodCLip;
	public AudioClip[] uiStarsWon = new AudioClip[3];
	public AudioClip[] uiStarsWonLevelSelect = new AudioClip[3];

	public AudioClip inGameBackgroundMusicStart, inGameMiddleMusic, inGameRushMusic;
	public float SlowTrackSeconds = 60f;
	public enum MusicPhase { None, Slow, Middle, Rush }
	public MusicPhase musicPhase;

	/// <summary>Clip pairs of the stations, each named as its station's object.</summary>
	public List<AudioInGame> stationsAudio = new List<AudioInGame>();

	void Awake () {
		instance = this;
	}

	public void PlayLocationAudio(AudioSource Lsource, AudioClip clip, bool loop = false)
	{
		UIRoot.root.PlayLocationAudio(Lsource, clip, loop);
	}

	/// <summary>A station without its own pair gets an empty one, so it plays nothing.</summary>
	public AudioInGame getAudioData(string stationName)
	{
		AudioInGame data = stationsAudio.Find(a => a.name == stationName);
		return data ?? new AudioInGame { name = stationName };
	}

	public void AudioUpdate()
	{
		UIRoot.root.MuteBackgroundAudio(meGameController.playerDaya.isMusicDisabled);
		MuteInGameSFX(meGameController.playerDaya.isSFXDisabled);
	}

	/// <summary>Mutes the UI source and the kitchen's in-game sources.</summary>
	public void MuteInGameSFX(bool mute)
	{
		if (UIRoot.root.UiAudioSource != null)
			UIRoot.root.UiAudioSource.mute = mute;
		meKitchenControllerBase kitchen = meKitchenControllerBase.instance;
		if (kitchen != null && kitchen.ingameAudioSources != null)
			foreach (AudioSource source in kitchen.ingameAudioSources)
				source.mute = mute;
	}

	/// <summary>The start track, already playing, is the slow phase.</summary>
	public void TrackInGameSlow()
	{
		musicPhase = MusicPhase.Slow;
	}

	public void StartInGameMiddle()
	{
		musicPhase = MusicPhase.Middle;
		UIRoot.root.PlayOneShot(inGameMiddleMusic);
	}

	public void StartInGameRush()
	{
		musicPhase = MusicPhase.Rush;
		UIRoot.root.PlayOneShot(inGameRushMusic);
	}
}

[Serializable]
public class AudioInGame
{
	public string name;
	public AudioClip processingClip;
	public AudioClip postProcessingClip;
}

[Serializable]
public class CustomerAudioClips
{
	public AudioClip orderClip, drinkClip, exitClip, sadClip, angryClip, eatingClip, payClip;
}
