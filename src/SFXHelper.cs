using UnityEngine;

public static class SFXHelper {

	/// <summary>
	/// Plays the clip once at the given volume, scaled by the SFX volume set in Options.
	/// </summary>
	public static void PlaySFX(AudioClip clip, float volume) {
		AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position, volume * GameState.playerStats.masterSFXVol);
	}
}
