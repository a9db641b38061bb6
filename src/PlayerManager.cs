/*
 * Keeps player health, upgrades, outfit, unlocked outfits and unlocked skills in static fields
 * mirrored to PlayerPrefs. The maps are stored as text such as "1:0, 2:0" and parsed on every
 * read. A caller that changes a returned dictionary must assign it back through the property for
 * the change to be kept and saved. InitPlayerManager loads each saved value, or writes the default
 * through its setter when the key is absent.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

public class PlayerManager
{
	private static int health = 100;
	private static string playerUpgrades = "1:0, 2:0, 3:0, 4:0, 5:0, 6:0, 7:0, 8:0, 9:0, 10:0, 11:0, 12:0";
	private static byte playerOutfit;
	private static string playerUnlockedOutfits = "0:1, 1:1, 2:0, 3:0, 4:0";
	private static string playerUnlockedSkills = "1:1, 2:1, 3:0, 4:0, 5:0";

	// Upgrade ids, as the upgrade buttons are numbered
	public const byte UPGRADE1 = 1;
	public const byte UPGRADE2 = 2;
	public const byte UPGRADE3 = 3;
	public const byte UPGRADE4 = 4;
	public const byte UPGRADE5 = 5;
	public const byte UPGRADE6 = 6;
	public const byte UPGRADE7 = 7;

	public static void InitPlayerManager()
	{
		if (PlayerPrefs.HasKey("health")) {
			// A saved value is copied straight into the field; only missing keys go through a
			// setter and get saved.
			health = PlayerPrefs.GetInt("health");
		}
		else {
			HEALTH = 100;
		}

		if (PlayerPrefs.HasKey("playerUpgrades")) {
			playerUpgrades = PlayerPrefs.GetString("playerUpgrades");
		}
		else { 
			PLAYERUPGRADES = convertToDictionary("1:0, 2:0, 3:0, 4:0, 5:0, 6:0, 7:0, 8:0, 9:0, 10:0, 11:0, 12:0");
		}

		if (PlayerPrefs.HasKey("playerOutfit")) {
			playerOutfit = (byte)PlayerPrefs.GetInt("playerOutfit");
		}
		else {
			PLAYEROUTFIT = 0;
		}

		if (PlayerPrefs.HasKey("playerUnlockedOutfits")) {
			playerUnlockedOutfits = PlayerPrefs.GetString("playerUnlockedOutfits");
		}
		else {
			PLAYERUNLOCKEDOUTFITS = convertToDictionary("0:1, 1:1, 2:0, 3:0, 4:0");
		}
		
		if (PlayerPrefs.HasKey("playerUnlockedSkills")) {
			playerUnlockedSkills = PlayerPrefs.GetString("playerUnlockedSkills");
		}
		else {
			PLAYERUNLOCKEDSKILLS = convertToDictionary("1:1, 2:1, 3:0, 4:0, 5:0");
		}
	}

	/// <summary>
	/// Every setter calls PlayerPrefs.Save at once, so each assignment is persisted immediately.
	/// </summary>
	public static int HEALTH
	{
		get {
			return health;
		}
		set {
			health = value;
			PlayerPrefs.SetInt("health", health);
			PlayerPrefs.Save();
		}
	}

	public static Dictionary<byte,byte> PLAYERUPGRADES
	{
		get {
			return convertToDictionary(playerUpgrades);
		}
		set {
			playerUpgrades = convertToString(value);
			PlayerPrefs.SetString("playerUpgrades", playerUpgrades);
			PlayerPrefs.Save();
		}
	}

	public static byte PLAYEROUTFIT
	{
		get {
			return playerOutfit;
		}
		set {
			playerOutfit = value;
			PlayerPrefs.SetInt("playerOutfit", playerOutfit);
			PlayerPrefs.Save();
		}
	}

	public static Dictionary<byte,byte> PLAYERUNLOCKEDOUTFITS
	{
		get {
			return convertToDictionary(playerUnlockedOutfits);
		}
		set {
			playerUnlockedOutfits = convertToString(value);
			PlayerPrefs.SetString("playerUnlockedOutfits", playerUnlockedOutfits);
			PlayerPrefs.Save();
		}
	}

	public static Dictionary<byte,byte> PLAYERUNLOCKEDSKILLS
	{
		get {
			return convertToDictionary(playerUnlockedSkills);
		}
		set {
			playerUnlockedSkills = convertToString(value);
			PlayerPrefs.SetString("playerUnlockedSkills", playerUnlockedSkills);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Example: keys 1 and 2 with values 1 and 0 give "1:1, 2:0", in the dictionary's enumeration
	/// order.
	/// </summary>
	internal static string convertToString(Dictionary<byte,byte> value) {
		return String.Join(", ", value.Select(m => m.Key + ":" + m.Value).ToArray());
	}

	/// <summary>
	/// Splits on commas, trims each pair and splits it on the colon, so "1:1, 2:0" gives 1→1 and
	/// 2→0. A number above 255 throws OverflowException, and a repeated key throws
	/// ArgumentException.
	/// </summary>
	internal static Dictionary<byte,byte> convertToDictionary(String value) {
		return value.Split(new[] { ',' }).Select(p => p.Trim().Split(new[] { ':' })).ToDictionary(p => Convert.ToByte(p[0]), p => Convert.ToByte(p[1]));
	}
}
