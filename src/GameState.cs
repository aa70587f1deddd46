using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Game-wide state shared by every scene: the player's stats, the pause flag and the save file.
/// </summary>
public static class GameState {

	/// <summary>
	/// The one PlayerStats all scenes share. The title screen's New Game/Continue set its defaults.
	/// </summary>
	public static PlayerStats playerStats = new PlayerStats();
	public static bool isPaused;
	public static int gameVersion = 1;		//1 - full release. Only 1 for now

	static string SavePath {
		get {
			return Path.Combine(Application.persistentDataPath, "playerSave.xml");
		}
	}

	public static bool SaveAvailable {
		get {
			return File.Exists(SavePath);
		}
	}

	public static void SaveState(Action onDone) {
		File.WriteAllBytes(SavePath, SerializationHelper.Serialize(playerStats.GetPlayerSaveState()));
		onDone();
	}

	/// <summary>
	/// Fills playerStats in place from the save. A save that can't be read leaves DeSerialize with
	/// null, and the load throws.
	/// </summary>
	public static void LoadState(Action onDone) {
		using (FileStream file = File.OpenRead(SavePath)) {
			SerializationHelper.DeSerialize<PlayerSaveState>(file).LoadPlayerSaveState(playerStats);
		}
		GameObject.FindGameObjectWithTag("MusicThing").GetComponent<SongSwitcher>().ApplyMusicVolume();
		onDone();
	}
}
