/*
 * Converts PlayerStats into a plain PlayerSaveState and back, and turns any object into XML bytes
 * or reads one back from a stream. Inventory is stored by item name and reloaded from Resources
 * under Items/, but only when the saved version equals GameState.gameVersion. Otherwise the
 * version is updated and saved items become skill points. When anything throws, Serialize yields
 * null and DeSerialize yields default(T), and both log an error.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlayerSaveState
{
    public int GameVersion;
	public int SkillPoints;
	public int PlayerLevel;
	public int TotalBeans;

	public int CellsTilSkillPoint;
	public List<string> LevelsBeaten;
	public List<string> Inventory;

	public float musicVolume;
	public float sfxVolume;
}


public static class PlayerSaveStateExtensions
{
    public static PlayerSaveState GetPlayerSaveState(this PlayerStats input)
    {
        PlayerSaveState save = new PlayerSaveState();
        save.GameVersion = input.gameVersion;
		save.TotalBeans = input.totalBeans;
		save.SkillPoints = input.skillPoints;
		save.PlayerLevel = input.playerLevel;
		save.CellsTilSkillPoint = input.cellsTilSkillPoint;
		// New lists are filled by copying, so later changes to the stats lists do not alter the
		// save object.
		save.LevelsBeaten = new List<string>();
		
		foreach (string levelName in input.LevelsBeaten)
		{
			save.LevelsBeaten.Add(levelName);
		}

		save.Inventory = new List<string>();

		foreach (InventoryItem item in input.Inventory)
		{
			save.Inventory.Add(item.name);
		}

		//save audio options
		save.musicVolume = input.masterMusicVol;
		save.sfxVolume =  input.masterSFXVol;
		
		return save;
    }

    /// <summary>
    /// Writes into the given PlayerStats and returns that same object.
    /// </summary>
    public static PlayerStats LoadPlayerSaveState(this PlayerSaveState input, PlayerStats playerStat)
	{
		
		playerStat.gameVersion = input.GameVersion;
		playerStat.skillPoints = input.SkillPoints;
		playerStat.playerLevel = input.PlayerLevel;
		playerStat.totalBeans = input.TotalBeans;
		playerStat.cellsTilSkillPoint = input.CellsTilSkillPoint;
		playerStat.masterMusicVol = input.musicVolume;
		playerStat.masterSFXVol = input.sfxVolume;

		playerStat.LevelsBeaten = new List<string>();
        foreach (string levelName in input.LevelsBeaten)
        {
            playerStat.LevelsBeaten.Add(levelName);
        }

		//clear inventory of the sample we made earlier, if the game version number matches
		//load in new inventory, pull from resources file
		if(playerStat.gameVersion == GameState.gameVersion)
		{
			playerStat.Inventory = new List<InventoryItem>();

			// Items are added between ResetStats and SetStats, so every saved item is in the
			// inventory before SetStats runs.
			playerStat.ResetStats();

			foreach (string itemName in input.Inventory)
			{
				// An item name with no matching resource is logged and skipped; the rest still
				// load.
				if(((InventoryItem)Resources.Load("Items/" + itemName)) != null)
					playerStat.AddinventoryItem((InventoryItem)Resources.Load("Items/" + itemName));
				else
					Debug.LogError("Tried to load: (" + itemName + ") but it doesn't exist!");

				
			}

			playerStat.SetStats();
		}
		else
		{
			playerStat.gameVersion = GameState.gameVersion;
			// On a version change items are not reloaded. Each saved item but one becomes a skill
			// point, so 4 items give +3 and an empty list gives −1.
			playerStat.skillPoints += input.Inventory.Count - 1;
		}
		





		return playerStat;
    }
}


public class SerializationHelper {

    public static byte[] Serialize<T>(T input)
    {
        byte[] asBytes = null;
		
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        try
        {
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(stream, input);
                // GetBuffer returns the whole backing array, cut here to the length of the written XML.
                asBytes = stream.GetBuffer();
                Array.Resize(ref asBytes, (int)stream.Length);
            }
        }
        catch
        {
            Debug.LogError("Serializer Failed.");
        }

        return asBytes;

    }

    public static T DeSerialize<T>(Stream input)
    {
        T toReturn = default(T);
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        try
        {
            XmlTextReader reader = new XmlTextReader(input);
            // A null resolver keeps the reader from fetching external DTDs or entities.
            reader.XmlResolver = null;
            reader.WhitespaceHandling = WhitespaceHandling.Significant;
            reader.Normalization = true;
            toReturn = (T)serializer.Deserialize(reader);
        }
        catch
        {
            // Any failure, including malformed XML, returns default(T), which is null for
            // PlayerSaveState.
            Debug.LogError("Deserializer Failed.");
        }
        return toReturn;
    }
}
