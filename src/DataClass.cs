/*
 * Serializable save snapshot. It holds four Hashtable lists mirrored from GLManager's static
 * tables, plus five daily slots and a tutorial flag kept in PlayerPrefs. The constructor allocates
 * the daily arrays and then loads. SaveDataToGLManager copies everything back and calls
 * GLManager's four save methods. ToByteArray and FromByteArray convert instances through
 * BinaryFormatter, and reading runs through a binder that limits which types may appear in the
 * data.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
[Serializable]
public class DataClass
{
    /// <summary>
    /// These lists are assigned by reference in both directions, so GLManager and this object share
    /// the same list instances.
    /// </summary>
    public List<Hashtable> PlayerBasic;
    public List<Hashtable> PlayerCostume;
    public List<Hashtable> PlayerWeapon;
    public List<Hashtable> PlayerAchieve;

    /// <summary>
    /// Each array has five entries. Index i pairs with the PlayerPrefs keys Daily{i}, Daily{i}Value
    /// and Daily{i}Reward; for i = 2 these are "Daily2", "Daily2Value" and "Daily2Reward".
    /// </summary>
    public int[] dailyRandomIndex;
    public int[] dailyValue;
    public int[] dailyReward;

    public int Tutorial;

    /// <summary>
    /// BinaryFormatter doesn't run constructors when deserializing. A deserialized instance's
    /// arrays and lists therefore come only from the stream, not from this load.
    /// </summary>
    public DataClass()
    {
       
        dailyRandomIndex = new int[5];
        dailyValue = new int[5];
        dailyReward = new int[5];

        LoadDataFromGLManager();
    }

    public void LoadDataFromGLManager()
    {
        for (int i = 0; i < 5; i++)
        {
            // Keys that don't exist read as 0.
            dailyRandomIndex[i] = PlayerPrefs.GetInt(string.Format("Daily{0}",i), 0);
            dailyValue[i] = PlayerPrefs.GetInt(string.Format("Daily{0}Value", i), 0);
            dailyReward[i] = PlayerPrefs.GetInt(string.Format("Daily{0}Reward", i), 0);
        }
        Tutorial = PlayerPrefs.GetInt("Tutorial", 0);

        PlayerBasic = GLManager.saveDataTableList;
        PlayerCostume = GLManager.costumeDataTableList;
        PlayerWeapon = GLManager.itemDataTableList;
        PlayerAchieve = GLManager.achievemantTableList;
    }

    public void SaveDataToGLManager()
    {
        // GLManager's static tables are replaced before the four Save calls below run.
        GLManager.saveDataTableList = PlayerBasic;
        GLManager.costumeDataTableList = PlayerCostume;
        GLManager.itemDataTableList = PlayerWeapon;
        GLManager.achievemantTableList = PlayerAchieve;
        PlayerPrefs.SetInt("Tutorial", Tutorial);

        for (int i = 0; i < 5; i++)
        {
            PlayerPrefs.SetInt(string.Format("Daily{0}", i), dailyRandomIndex[i]);
            PlayerPrefs.SetInt(string.Format("Daily{0}Value", i), dailyValue[i]);
            PlayerPrefs.SetInt(string.Format("Daily{0}Reward", i), dailyReward[i]);
        }

        GLManager.SaveData();
        GLManager.SaveCostumeData();
        GLManager.SaveItemData();
        GLManager.SaveAchieveData();
    }

    public static DataClass FromByteArray(byte[] array)
    {
        // Null or empty input, and any error during deserialization, both return null, so callers
        // must check the result.
        if (array == null || array.Length == 0)
        {
            Debug.LogWarning("Serialization of zero sized array!");
            return null;
        }

        using (MemoryStream stream = new MemoryStream(array))
        {
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                // The binder has to be set before Deserialize so every type it resolves is
                // checked.
                formatter.Binder = new SaveDataBinder();
                return (DataClass)formatter.Deserialize(stream);
            }
            catch (Exception ex)
            {
                Debug.LogError("Error when reading stream: " + ex.Message);
            }
        }
        return null;
    }


    /// <summary>
    /// No try here: an exception from Serialize, such as a SerializationException for a
    /// non-serializable value in a Hashtable, reaches the caller.
    /// </summary>
    public static byte[] ToByteArray(DataClass bundle)
    {
        BinaryFormatter formatter = new BinaryFormatter();

        using (MemoryStream stream = new MemoryStream())
        {
            formatter.Serialize(stream, bundle);
            return stream.ToArray();
        }
    }

    // 저장 데이터에 들어갈 수 있는 타입만 역직렬화를 허용한다.
    private sealed class SaveDataBinder : SerializationBinder
    {
        /// <summary>
        /// Every type name the formatter resolves comes here. A name that doesn't load, or that
        /// fails IsAllowed, throws and stops deserialization.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
            if (type == null || !IsAllowed(type))
                throw new SerializationException("Unexpected type in save data: " + typeName);
            return type;
        }

        /// <summary>
        /// Checks a type recursively, and judges an array by its element type. Example:
        /// List&lt;Hashtable&gt; is in the core library under System.Collections.Generic, and its
        /// argument Hashtable is under System.Collections, so it passes; int[] passes through int;
        /// a type from another assembly, such as UnityEngine.Vector3, fails.
        /// </summary>
        private static bool IsAllowed(Type type)
        {
            if (type.IsArray)
                return IsAllowed(type.GetElementType());
            if (type == typeof(DataClass) || type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime))
                return true;
            // typeof(object).Assembly is the core library, which holds List<T> and Hashtable.
            if (type.Assembly != typeof(object).Assembly)
                return false;
            // Inside the core library, only the two collection namespaces are accepted; a type
            // under System.IO, for example, is rejected.
            if (type.Namespace != "System.Collections" && type.Namespace != "System.Collections.Generic")
                return false;
            // Every generic argument must also pass, so Dictionary<string, List<int>> is accepted.
            if (type.IsGenericType)
            {
                foreach (Type argument in type.GetGenericArguments())
                {
                    if (!IsAllowed(argument))
                        return false;
                }
            }
            return true;
        }
    }
}
