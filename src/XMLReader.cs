/*
 * Loads key and text pairs into the static entries list at startup, using the Vietnamese asset
 * when the system language is Vietnamese. The static lookups search that list. Awake also builds
 * the mission list from it, so lookups made before Awake find nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class XMLReader : MonoBehaviour
{
    public TextAsset txtLanguage;
    public TextAsset txtLanguageVi;
    private XMLInStream inStream;

    public static List<TxtLanguage> entries = new List<TxtLanguage>();
    public class TxtLanguage
    {
        public string key, name;
        public TxtLanguage(string mkey, string mname)
        {
            key = mkey;
            name = mname;

        }
    }

    void Awake()
    {
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            inStream = new XMLInStream(txtLanguageVi.text);
        }
        else
        {
            inStream = new XMLInStream(txtLanguage.text);
        }
        // entries is static, so a second load of this scene starts it afresh.
        DontDestroyOnLoad(gameObject);
        entries.Clear();
        inStream.List("text", delegate (XMLInStream entryStream)
            {
                string mText = string.Empty;
                string mKey = string.Empty;

                // A text element without a cn attribute is still added under its key, with empty
                // text.
                if (entryStream.Attribute("key", out mKey).HasAttribute("cn"))
                    entryStream.Attribute("key", out mKey).Attribute("cn", out mText);

                entries.Add(new TxtLanguage(mKey, mText));
            });
        SaveLocalGame.arrContentMission = GetContentMission();
    }

    public static string GetContentText(string key)
    {
        string text = string.Empty;

        // The loop never stops early, so with a duplicate key the last entry wins; an unknown key
        // returns an empty string.
        for (int i = 0; i < entries.Count; i++)
        {
            if (entries[i].key == key)
                text = entries[i].name;
        }
        return text;
    }

    public static List<string> GetContentMission()
    {
        string text = string.Empty;
        List<string> lstContent = new List<string>();

        for (int i = 0; i < entries.Count; i++)
        {
            // Missions keep the file order of keys that start with text_achieve_.
            if (entries[i].key.StartsWith("text_achieve_"))
            {
                text = entries[i].name;
                lstContent.Add(text);
            }
        }

        return lstContent;
    }
}
