using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// The player's saved tables. Each is written to its own file under Application.persistentDataPath
/// with BinaryFormatter; LoadData reads the four back, with an empty list for a missing file.
/// </summary>
public static class GLManager
{
	public static List<Hashtable> saveDataTableList = new List<Hashtable>();
	public static List<Hashtable> costumeDataTableList = new List<Hashtable>();
	public static List<Hashtable> itemDataTableList = new List<Hashtable>();
	public static List<Hashtable> achievemantTableList = new List<Hashtable>();

	/// <summary>
	/// The lists are replaced, not refilled, so references taken before this still point at the old
	/// ones.
	/// </summary>
	public static void LoadData()
	{
		saveDataTableList = LoadTable("SaveData");
		costumeDataTableList = LoadTable("CostumeData");
		itemDataTableList = LoadTable("ItemData");
		achievemantTableList = LoadTable("AchieveData");
	}

	public static void SaveData()
	{
		SaveTable("SaveData", saveDataTableList);
	}

	public static void SaveCostumeData()
	{
		SaveTable("CostumeData", costumeDataTableList);
	}

	public static void SaveItemData()
	{
		SaveTable("ItemData", itemDataTableList);
	}

	public static void SaveAchieveData()
	{
		SaveTable("AchieveData", achievemantTableList);
	}

	static string TablePath(string name)
	{
		return Path.Combine(Application.persistentDataPath, name + ".dat");
	}

	static List<Hashtable> LoadTable(string name)
	{
		string path = TablePath(name);
		if(!File.Exists(path))
			return new List<Hashtable>();

		using(FileStream stream = File.OpenRead(path))
		{
			// A file holding anything but a List<Hashtable> throws on the cast.
			return (List<Hashtable>)new BinaryFormatter().Deserialize(stream);
		}
	}

	static void SaveTable(string name, List<Hashtable> table)
	{
		using(FileStream stream = File.Create(TablePath(name)))
		{
			// File.Create overwrites the previous file. Every value stored in the tables must be
			// serializable, or Serialize throws.
			new BinaryFormatter().Serialize(stream, table);
		}
	}
}
