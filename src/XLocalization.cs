/*
 * Fills a static dictionary on the first Get from the asset named XLocalization in Resources;
 * later calls only look up. If the asset is absent, the dictionary stays empty, so every key reads
 * as itself, and the load is not retried.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// English strings by key, loaded once from Resources. A missing key reads as the key itself.
/// </summary>
public class XLocalization : ScriptableObject
{
    private static Dictionary<string, string> _texts;

    [SerializeField]
    private Entry[] _strings = new Entry[0];

    public static string Get(string key)
    {
        if (_texts == null)
        {
            _texts = new Dictionary<string, string>();
            XLocalization asset = Resources.Load<XLocalization>("XLocalization");
            if (asset != null)
            {
                foreach (Entry entry in asset._strings)
                {
                    // Indexer assignment lets a later entry with a duplicate key overwrite an
                    // earlier one instead of throwing.
                    _texts[entry.Key] = entry.Text;
                }
            }
        }

        string text;
        if (key != null && _texts.TryGetValue(key, out text))
        {
            return text;
        }
        return key;
    }

    [Serializable]
    public struct Entry
    {
        [SerializeField]
        private string _key;

        [SerializeField]
        private string _text;

        public string Key
        {
            get { return _key; }
        }

        public string Text
        {
            get { return _text; }
        }
    }
}
