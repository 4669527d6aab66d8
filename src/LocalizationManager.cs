/*
 * Loads a key-to-text table from a JSON TextAsset in Resources and answers lookups, falling back
 * to a fixed "not found" string. Awake keeps the first instance as the static locman and then
 * picks a language in layers: English first, then the system language if it is English, Turkish or
 * Spanish, then any choice saved in PlayerPrefs. The saved choice wins because it is applied last.
 * switchLanguage rebuilds the whole dictionary and saves the language name, so the choice carries
 * over to later runs. LoadLocalizedText is a separate loader that picks its file by system
 * language and platform.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

/// <summary>
/// Mirrors the JSON shape {"items":[{"key":...,"value":...}]} that JsonUtility reads.
/// </summary>
[Serializable]
public class LocalizationData
{
    public LocalizationItem[] items;
    
}

[Serializable]
public class LocalizationItem
{
    public string key;
    public string value;

}
public class LocalizationManager : MonoBehaviour {

    public static LocalizationManager locman;
    
    Dictionary<string, string> localizedText;
    bool isReady = false;

    string missingTextString = "Localized text not found";

    /// <summary>
    /// 0 after switchenglish, 1 after switchturkish; switchspanish leaves it unchanged. MenuScript
    /// uses it to choose the parrot clip.
    /// </summary>
    public int whichlanguage;
    private void Awake()
    {
        if(locman == null)
        {
            locman = this;
        } else if(locman != this)
        {
            Destroy(gameObject);
        }

        // The saved choice is read before the switches below, which save their own language.
        string lang = PlayerPrefs.GetString("language");
        // Loads English first, so a table exists even when neither the system language nor the
        // saved choice matches. For example, a French system with nothing saved stays English.
        switchenglish();
        if(Application.systemLanguage == SystemLanguage.English)
        {
            switchenglish();
        }
        else if (Application.systemLanguage == SystemLanguage.Turkish)
        {
            switchturkish();
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            switchspanish();
        }
        // Example: on a Turkish system with "spanish" saved, Turkish loads first and Spanish then
        // replaces it.
        if(lang == "spanish")
        {
            switchspanish();
        }
        if (lang == "english")
        {
            switchenglish();
        }
        if (lang == "turkish")
        {
            switchturkish();
        }
        DontDestroyOnLoad(gameObject);
    }

    public void switchLanguage(string lang)
    {
        // Uses the asset name without its extension, so "english" loads the TextAsset named
        // english.
        TextAsset file = Resources.Load(lang) as TextAsset;
        string result = file.ToString();
        localizedText = new Dictionary<string, string>();
        LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(result);

        for (int i = 0; i < loadedData.items.Length; i++)
        {
            Debug.Log(loadedData.items[i].key + " " + loadedData.items[i].value);
            // Entries without a key are skipped; a repeated key makes Dictionary.Add throw and
            // stops the load.
            if (loadedData.items[i].key != null)
            {
                localizedText.Add(loadedData.items[i].key, loadedData.items[i].value);
            }
        }
        
        isReady = true;
        PlayerPrefs.SetString("language", lang);
    }

    public void switchspanish()
    {
        switchLanguage("spanish");
    }

    public void switchturkish()
    {
        switchLanguage("turkish");
        whichlanguage = 1;
    }

    public void switchenglish()
    {
        switchLanguage("english");
        whichlanguage = 0;
    }

    /// <summary>
    /// Chooses English or Turkish by system language only, with English as the default. Android
    /// reads the file from streamingAssetsPath through File, and WebGL reads the same Resources
    /// assets as switchLanguage. Other platforms only build a path, leaving the dictionary empty.
    /// </summary>
    public void LoadLocalizedText()
    {
        string langFile;
        if (Application.systemLanguage == SystemLanguage.English)
        {
            langFile = "english.json";
        }
        else if (Application.systemLanguage == SystemLanguage.Turkish)
        {
            langFile = "turkish.json";
        }
        else
        {
            langFile = "english.json";
        }
            localizedText = new Dictionary<string, string>();

        string filePath = "";
        if (Application.platform == RuntimePlatform.Android)
        {
            filePath = System.IO.Path.Combine(Application.streamingAssetsPath, langFile);
        }
        else if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            TextAsset file;

            if (Application.systemLanguage == SystemLanguage.English)
            {
                
                file = Resources.Load("english") as TextAsset;
                string result = file.ToString();
                LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(result);

                for (int i = 0; i < loadedData.items.Length; i++)
                {
                    localizedText.Add(loadedData.items[i].key, loadedData.items[i].value);
                }
            }
            else if (Application.systemLanguage == SystemLanguage.Turkish)
            {
                file = Resources.Load("turkish") as TextAsset;
                string result = file.ToString();
                LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(result);

                for (int i = 0; i < loadedData.items.Length; i++)
                {
                    localizedText.Add(loadedData.items[i].key, loadedData.items[i].value);
                }
            }
            else
            {
                file = Resources.Load("english") as TextAsset;
                string result = file.ToString();
                LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(result);

                for (int i = 0; i < loadedData.items.Length; i++)
                {
                    localizedText.Add(loadedData.items[i].key, loadedData.items[i].value);
                }
            }
            filePath = System.IO.Path.Combine("jar:file://"+Application.dataPath+"!assets/", langFile);
            
        }
        else
        {
            filePath = Application.dataPath + "/Raw";
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            if (File.Exists(filePath))
            {
                string dataAsJson = File.ReadAllText(filePath);
                LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(dataAsJson);

                for (int i = 0; i < loadedData.items.Length; i++)
                {
                    localizedText.Add(loadedData.items[i].key, loadedData.items[i].value);
                }

                Debug.Log("Data loaded, dictionary contains: " + localizedText.Count + " entries");
            }
            else
            {
                Debug.LogError("Cannot find file!");
            }
        }
        else
        {
            
        }

        isReady = true;
    }

    public string GetLocalizedValue(string key)
    {
        Debug.Log(key);
        string result = missingTextString;
        // Keys missing from the current table return missingTextString rather than throwing.
        if (localizedText.ContainsKey(key))
        {
            result = localizedText[key];
        }

        return result;
    }

    /// <summary>
    /// True after any load has finished, including one that added no entries.
    /// </summary>
    public bool GetIsReady()
    {
        return isReady;
    }
}
