/*
 * Loads the English texts once from a Resources text file of key=value lines and looks them up by
 * key, returning the key itself when there is no entry. The Translate* methods pass each Text
 * component's current contents through GetText, so labels written as keys in a prefab are replaced
 * in place.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Translation
{
    private const string TEXT_FILE = "Translations/en_EN";

    /// <summary>
    /// Stays null until the Texts getter first runs; after that it is filled once and only read.
    /// </summary>
    private static Dictionary<string, string> texts;
    private static readonly object textsLock = new object();

    private static Dictionary<string, string> Texts
    {
        get
        {
            // The null check and the load happen under the lock, so concurrent first calls load
            // the file only once.
            lock (textsLock)
            {
                if (texts == null)
                {
                    texts = Load();
                }
                return texts;
            }
        }
    }

    /// <summary>
    /// Splits the file into lines, removes a trailing carriage return, and splits each line at its
    /// first '='. Only the key is trimmed: the line "next = Next" gives the key "next" and the
    /// value " Next". A later duplicate key overwrites the earlier one. A missing asset yields an
    /// empty dictionary, so every lookup then returns its key.
    /// </summary>
    private static Dictionary<string, string> Load()
    {
        Dictionary<string, string> loaded = new Dictionary<string, string>();
        TextAsset asset = Resources.Load<TextAsset>(TEXT_FILE);
        if (asset == null)
        {
            return loaded;
        }

        string[] lines = asset.text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i].TrimEnd('\r');
            int separator = line.IndexOf('=');
            // Lines with no '=' or with '=' as the first character have no key and are skipped.
            if (separator <= 0)
            {
                continue;
            }
            loaded[line.Substring(0, separator).Trim()] = line.Substring(separator + 1);
        }
        return loaded;
    }

    public static string GetText(string key)
    {
        if (key == null)
        {
            return string.Empty;
        }

        string text;
        if (Texts.TryGetValue(key, out text))
        {
            return text;
        }
        // An unknown key is returned unchanged, so untranslated labels still show their key.
        return key;
    }

    /// <summary>
    /// Replaces every {key} placeholder with its value, one pair at a time in dictionary order; for
    /// example "{name} signed" with name=Smith gives "Smith signed".
    /// </summary>
    public static string TemplateReplace(string template, Dictionary<string, string> values)
    {
        if (template == null)
        {
            return string.Empty;
        }

        string result = template;
        foreach (KeyValuePair<string, string> pair in values)
        {
            result = result.Replace("{" + pair.Key + "}", pair.Value);
        }
        return result;
    }

    public static bool TranslateScreenName(GameObject pageName, int screenID)
    {
        string key;
        // A screen ID without a name entry leaves the label untouched and returns false.
        if (!Constants.ScreenNames.TryGetValue(screenID, out key))
        {
            return false;
        }

        pageName.GetComponent<Text>().text = GetText(key);
        return true;
    }

    public static void TranslateTopBar(GameObject topBar)
    {
        TranslateTexts(topBar);
    }

    public static void TranslateSideBar(GameObject sideBar)
    {
        TranslateTexts(sideBar);
    }

    public static void TranslateTacticsScreen(GameObject tacticsScreen)
    {
        TranslateTexts(tacticsScreen);
    }

    private static void TranslateTexts(GameObject root)
    {
        // Passing true includes inactive children. A text that has already been translated is
        // looked up again as a key and comes back unchanged when it is not one.
        foreach (Text text in root.GetComponentsInChildren<Text>(true))
        {
            text.text = GetText(text.text);
        }
    }
}
