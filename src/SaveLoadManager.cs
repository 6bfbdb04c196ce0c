/*
 * Stores GameData as XML in gamedata.xml under Application.persistentDataPath. SaveData overwrites
 * the file with the given data, and LoadData, when the file exists, puts a new object read from it
 * in SingltonClass.Instance.data. The path is rebuilt on every call.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public static class SaveLoadManager
{
    static readonly XmlSerializer serializer = new XmlSerializer(typeof(GameData));

    static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "gamedata.xml"); }
    }
    public static void SaveData(GameData data)
    {
        using (FileStream stream = File.Create(FilePath))
        {
            serializer.Serialize(stream, data);
        }
    }
    public static void LoadData()
    {
        // With no save yet, the data stays as it is.
        if (File.Exists(FilePath))
        {
            using (FileStream stream = File.OpenRead(FilePath))
            {
                SingltonClass.Instance.data = (GameData)serializer.Deserialize(stream);
            }
        }
    }
}
