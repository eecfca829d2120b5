// Stand-in for Easy Save 2's file format: a file holds one JSON document of tag -> {type, value} entries.
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

internal static class ES2Data
{
    // Values saved without a "?tag=" go under this entry.
    private const string UntaggedEntry = "";

    private static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
    {
        ContractResolver = new ES2ContractResolver(),
        PreserveReferencesHandling = PreserveReferencesHandling.Objects,
        ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
        TypeNameHandling = TypeNameHandling.Auto,
        ObjectCreationHandling = ObjectCreationHandling.Replace,
        ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
        DateParseHandling = DateParseHandling.None,
        FloatParseHandling = FloatParseHandling.Double
    });

    // "name?tag=x&..." -> the file (under the persistent data folder unless absolute) and the tag.
    internal static void ParsePath(string identifier, out string file, out string tag)
    {
        string name = identifier;
        tag = null;
        int query = identifier.IndexOf('?');
        if (query >= 0)
        {
            name = identifier.Substring(0, query);
            foreach (string pair in identifier.Substring(query + 1).Split('&'))
            {
                // Only the tag parameter is read: other Easy Save 2 path parameters, such as
                // encrypt and password, are ignored here, so nothing gets encrypted.
                if (pair.StartsWith("tag=", StringComparison.Ordinal))
                {
                    tag = Uri.UnescapeDataString(pair.Substring(4));
                }
            }
        }
        file = Path.IsPathRooted(name) ? name : Path.Combine(Application.persistentDataPath, name);
    }

    internal static JObject ReadDocument(byte[] bytes)
    {
        using (JsonTextReader reader = new JsonTextReader(new StreamReader(new MemoryStream(bytes), Encoding.UTF8)))
        {
            reader.DateParseHandling = DateParseHandling.None;
            reader.FloatParseHandling = FloatParseHandling.Double;
            return JObject.Load(reader);
        }
    }

    internal static JObject ReadFile(string file)
    {
        return ReadDocument(File.ReadAllBytes(file));
    }

    internal static void WriteFile(string file, JObject document)
    {
        string folder = Path.GetDirectoryName(file);
        if (!string.IsNullOrEmpty(folder))
        {
            Directory.CreateDirectory(folder);
        }
        string temp = file + ".writing";
        File.WriteAllText(temp, document.ToString(Formatting.None), new UTF8Encoding(false));
        File.Move(temp, file, true);
    }

    internal static bool HasEntry(JObject document, string tag)
    {
        return document[tag ?? UntaggedEntry] != null;
    }

    internal static bool RemoveEntry(JObject document, string tag)
    {
        return document.Remove(tag ?? UntaggedEntry);
    }

    internal static void SetEntry(JObject document, string tag, object value, Type declaredType)
    {
        Type type = value != null ? value.GetType() : declaredType;
        JObject entry = new JObject();
        entry["type"] = type.AssemblyQualifiedName;
        entry["value"] = value == null ? JValue.CreateNull() : JToken.FromObject(value, serializer);
        document[tag ?? UntaggedEntry] = entry;
    }

    internal static JObject GetEntry(JObject document, string tag, string identifier)
    {
        JObject entry = document[tag ?? UntaggedEntry] as JObject;
        if (entry == null)
        {
            throw new Exception("ES2: no data is saved under '" + identifier + "'.");
        }
        return entry;
    }

    internal static Type StoredType(JObject entry)
    {
        return FindType((string)entry["type"]);
    }

    internal static Type FindType(string name)
    {
        Type type = Type.GetType(name, false);
        if (type != null)
        {
            return type;
        }
        string fullName = name.Split(',')[0].Trim();
        foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            type = assembly.GetType(fullName, false);
            if (type != null)
            {
                return type;
            }
        }
        throw new Exception("ES2: the saved type '" + name + "' is unknown.");
    }

    // Components are never made with new: the existing one is filled, or else one is added to a
    // new inactive game object, which keeps the loaded data out of the player loop.
    internal static object ReadValue(JObject entry, Type type, UnityEngine.Object existing)
    {
        JToken value = entry["value"];
        if (typeof(Component).IsAssignableFrom(type))
        {
            Component component = existing as Component;
            if (component == null)
            {
                GameObject holder = new GameObject(type.Name);
                holder.SetActive(false);
                component = holder.AddComponent(type);
            }
            if (value != null && value.Type == JTokenType.Object)
            {
                using (JsonReader reader = value.CreateReader())
                {
                    serializer.Populate(reader, component);
                }
            }
            return component;
        }
        if (value == null || value.Type == JTokenType.Null)
        {
            return null;
        }
        return value.ToObject(type, serializer);
    }
}
