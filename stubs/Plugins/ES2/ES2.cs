// Stand-in for Easy Save 2's static save/load API (files under Application.persistentDataPath).
using System;
using System.IO;
using Newtonsoft.Json.Linq;

public static class ES2
{
    public static void Init()
    {
        Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
    }

    public static void Save<T>(T param, string identifier)
    {
        string file, tag;
        ES2Data.ParsePath(identifier, out file, out tag);
        JObject document = null;
        if (File.Exists(file))
        {
            try
            {
                document = ES2Data.ReadFile(file);
            }
            catch (Exception)
            {
                document = null;
            }
        }
        if (document == null)
        {
            document = new JObject();
        }
        // Each file is kept as a single JSON document with one entry per tag, while Easy Save 2
        // writes its own binary format, so files from one cannot be read by the other.
        ES2Data.SetEntry(document, tag, param, typeof(T));
        ES2Data.WriteFile(file, document);
    }

    public static void SaveRaw(byte[] bytes, string identifier)
    {
        string file, tag;
        ES2Data.ParsePath(identifier, out file, out tag);
        string folder = Path.GetDirectoryName(file);
        if (!string.IsNullOrEmpty(folder))
        {
            Directory.CreateDirectory(folder);
        }
        File.WriteAllBytes(file, bytes);
    }

    public static T Load<T>(string identifier)
    {
        JObject entry = ReadEntry(identifier);
        return (T)ES2Data.ReadValue(entry, typeof(T), FindExisting(typeof(T)));
    }

    // The saved object's own type decides what is made; a component type that the scene already
    // holds is loaded into that component (e.g. the game's Game singleton).
    public static object LoadObject(string identifier)
    {
        JObject entry = ReadEntry(identifier);
        Type type = ES2Data.StoredType(entry);
        return ES2Data.ReadValue(entry, type, FindExisting(type));
    }

    public static bool Exists(string identifier)
    {
        string file, tag;
        ES2Data.ParsePath(identifier, out file, out tag);
        if (!File.Exists(file))
        {
            return false;
        }
        if (tag == null)
        {
            return true;
        }
        try
        {
            return ES2Data.HasEntry(ES2Data.ReadFile(file), tag);
        }
        catch (Exception)
        {
            return false;
        }
    }

    public static void Delete(string identifier)
    {
        string file, tag;
        ES2Data.ParsePath(identifier, out file, out tag);
        if (!File.Exists(file))
        {
            return;
        }
        if (tag == null)
        {
            File.Delete(file);
            return;
        }
        JObject document = ES2Data.ReadFile(file);
        if (ES2Data.RemoveEntry(document, tag))
        {
            ES2Data.WriteFile(file, document);
        }
    }

    public static void Rename(string identifier, string newName)
    {
        string file, tag, newFile, newTag;
        ES2Data.ParsePath(identifier, out file, out tag);
        ES2Data.ParsePath(newName, out newFile, out newTag);
        File.Move(file, newFile, true);
    }

    private static JObject ReadEntry(string identifier)
    {
        string file, tag;
        ES2Data.ParsePath(identifier, out file, out tag);
        if (!File.Exists(file))
        {
            throw new FileNotFoundException("ES2: no file for '" + identifier + "'.", file);
        }
        return ES2Data.GetEntry(ES2Data.ReadFile(file), tag, identifier);
    }

    private static UnityEngine.Object FindExisting(Type type)
    {
        if (!typeof(UnityEngine.Component).IsAssignableFrom(type))
        {
            return null;
        }
        return UnityEngine.Object.FindObjectOfType(type);
    }
}
