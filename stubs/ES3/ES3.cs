// Replacement for Easy Save 3 (ES3), doing the real work: every key is kept in one JSON file,
// SaveFile.es3 under Application.persistentDataPath (Newtonsoft.Json writes int[,] too).
// Load gives the default when the file or the key is missing.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class ES3
{
    public static string FilePath => Path.Combine(Application.persistentDataPath, "SaveFile.es3");

    static JObject Read() => File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();

    public static void Save<T>(string key, T value)
    {
        var all = Read();
        all[key] = JToken.FromObject(value);
        File.WriteAllText(FilePath, all.ToString(Formatting.Indented));
    }

    public static T Load<T>(string key, T defaultValue)
    {
        var all = Read();
        return all.TryGetValue(key, out var token) ? token.ToObject<T>() : defaultValue;
    }
}
