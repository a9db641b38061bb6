using System.Collections.Generic;
using UnityEngine;

public class GameManager
{
	private static int gold;
	/// <summary>
	/// Kept like PlayerManager's maps: "level:flag" pairs, where flag 1 means the level was
	/// completed.
	/// </summary>
	private static string completedLevels = "1:0, 2:0, 3:0, 4:0, 5:0, 6:0, 7:0, 8:0, 9:0, 10:0, 11:0, 12:0, 13:0, 14:0, 15:0, 16:0, 17:0, 18:0, 19:0, 20:0";
	private static int language;
	private static int sound = 1;

	/// <summary>
	/// Price in gold of each upgrade, by upgrade id.
	/// </summary>
	public static readonly Dictionary<byte,int> upgradeCost = new Dictionary<byte,int> {
		{ 1, 100 }, { 2, 150 }, { 3, 200 }, { 4, 200 }, { 5, 300 }, { 6, 300 },
		{ 7, 300 }, { 8, 400 }, { 9, 400 }, { 10, 500 }, { 11, 500 }, { 12, 500 }
	};

	public static void InitGameManager()
	{
		// Loaded values bypass the setters; defaults go through the setters so they are also
		// written to PlayerPrefs.
		if (PlayerPrefs.HasKey("gold")) {
			gold = PlayerPrefs.GetInt("gold");
		}
		else {
			GOLD = 0;
		}

		if (PlayerPrefs.HasKey("completedLevels")) {
			completedLevels = PlayerPrefs.GetString("completedLevels");
		}
		else {
			COMPLETEDLEVELS = PlayerManager.convertToDictionary("1:0, 2:0, 3:0, 4:0, 5:0, 6:0, 7:0, 8:0, 9:0, 10:0, 11:0, 12:0, 13:0, 14:0, 15:0, 16:0, 17:0, 18:0, 19:0, 20:0");
		}

		language = PlayerPrefs.HasKey("language") ? PlayerPrefs.GetInt("language") : 0;
		sound = PlayerPrefs.HasKey("sound") ? PlayerPrefs.GetInt("sound") : 1;
	}

	/// <summary>
	/// Saves the language and sound choices; gold and completed levels save when they are set.
	/// </summary>
	public static void SavePreferences()
	{
		PlayerPrefs.SetInt("language", language);
		PlayerPrefs.SetInt("sound", sound);
		PlayerPrefs.Save();
	}

	public static int GOLD
	{
		get {
			return gold;
		}
		set {
			gold = value;
			PlayerPrefs.SetInt("gold", gold);
			PlayerPrefs.Save();
		}
	}

	public static Dictionary<byte,byte> COMPLETEDLEVELS
	{
		get {
			return PlayerManager.convertToDictionary(completedLevels);
		}
		set {
			completedLevels = PlayerManager.convertToString(value);
			PlayerPrefs.SetString("completedLevels", completedLevels);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// 0 English, 1 Dutch, 2 Chinese.
	/// </summary>
	public static int LANGUAGE
	{
		get {
			return language;
		}
		set {
			language = value;
		}
	}

	/// <summary>
	/// 1 plays the music, any other value mutes it.
	/// </summary>
	public static int SOUND
	{
		get {
			return sound;
		}
		set {
			sound = value;
		}
	}
}
