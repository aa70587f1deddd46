using System.Collections;
using UnityEngine;

/// <summary>
/// Sits on the MusicThing object next to the music AudioSource and swaps the song it plays, fading
/// the old one out and the new one in.
/// </summary>
public class SongSwitcher : MonoBehaviour {

	AudioSource music;
	AudioClip defaultSong;
	float defaultVolume;

	void Awake() {
		music = GetComponent<AudioSource>();
		defaultSong = music.clip;
		defaultVolume = music.volume;
	}

	void OnEnable() {
		UIManager.WinMusic += BackToDefaultSong;
	}

	void OnDisable() {
		UIManager.WinMusic -= BackToDefaultSong;
	}

	/// <summary>
	/// Sets the music to the volume from Options, as OptionsUI does (GameState.LoadState).
	/// </summary>
	public void ApplyMusicVolume() {
		music.volume = defaultVolume * GameState.playerStats.masterMusicVol;
	}

	public static AudioClip CreateMusicClip(AudioClip clip) {
		return clip;
	}

	/// <summary>
	/// volume is the song's own level; the music volume from Options scales it.
	/// </summary>
	public void ChangeSong(AudioClip song, bool skipFadeOut, bool skipFadeIn, float volume, float fadeOutTime, float fadeInTime) {
		StopAllCoroutines();
		StartCoroutine(SwitchSong(song, skipFadeOut, skipFadeIn, volume * GameState.playerStats.masterMusicVol, fadeOutTime, fadeInTime));
	}

	IEnumerator SwitchSong(AudioClip song, bool skipFadeOut, bool skipFadeIn, float goalVolume, float fadeOutTime, float fadeInTime) {
		float startVolume = music.volume;
		float t = 0f;
		while (!skipFadeOut && t < fadeOutTime) {
			t += Time.deltaTime;
			music.volume = Mathf.Lerp(startVolume, 0f, t / fadeOutTime);
			yield return null;
		}

		music.Stop();
		music.clip = song;
		music.loop = true;
		music.Play();

		t = 0f;
		while (!skipFadeIn && t < fadeInTime) {
			t += Time.deltaTime;
			music.volume = Mathf.Lerp(0f, goalVolume, t / fadeInTime);
			yield return null;
		}
		music.volume = goalVolume;
	}

	//A win after the last boss brings the usual song back
	void BackToDefaultSong() {
		if (music.clip != defaultSong) {
			ChangeSong(defaultSong, false, false, defaultVolume, 2f, 2f);
		}
	}
}
