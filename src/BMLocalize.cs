/*
 * Looks up display text by key in the Data/Localize resource, which is read once on first use.
 * Each line holds the key, a comma, then the text; an unknown key returns the key itself.
 */
using System.Collections.Generic;
using UnityEngine;

public static class BMLocalize
{
    static Dictionary<string, string> texts;

    public static string GetText(string key)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string>();
            foreach (string line in Resources.Load<TextAsset>("Data/Localize").text.Split('\n'))
            {
                int comma = line.IndexOf(',');
                if (comma > 0)
                {
                    // Only the first comma splits, so the text may contain commas. A later line
                    // with the same key replaces an earlier one.
                    texts[line.Substring(0, comma)] = line.Substring(comma + 1).TrimEnd('\r');
                }
            }
        }
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
