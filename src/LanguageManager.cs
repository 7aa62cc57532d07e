/*
 * Keeps one shared table of localized strings, read from a JSON text resource chosen by the
 * current language id, and answers lookups from it. The instance is created on first access to
 * Instance. Setting LANGUAGE_ID reloads the table through that instance, so later lookups use the
 * new file.
 */
using UnityEngine;
using System.Collections.Generic;
using org.json;
using System;

public class LanguageManager
{

    private static LanguageManager _Instance;
    public static LanguageManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new LanguageManager();
                _Instance.LoadLanguage();
            }
            return _Instance;
        }
    }

    /// <summary>
    /// The id forms the resource path, so "vi" loads language/language_vi.
    /// </summary>
    private static string _languageId = "vi";
    public static string LANGUAGE_ID
    {
        get {
            return _languageId;
        }
        set {
            _languageId = value;
            LanguageManager.Instance.LoadLanguage();
        }
    }

    private LanguageManager()
    {
        LoadLanguage();
    }

    private Dictionary<string, string> languages = new Dictionary<string, string>();

    public void LoadLanguage()
    {
        string pathResource  = String.Format("language/language_{0}", LanguageManager.LANGUAGE_ID);
        TextAsset data = Resources.Load<TextAsset>(pathResource);
        // If the resource is missing or the JSON fails to parse, the exception is logged and the
        // previous table stays, because it is only replaced after parsing succeeds.
        try
        {
            OrgJSONObject json = new OrgJSONObject(data.text);
            languages = new Dictionary<string, string>();
            foreach (string key in OrgJSONObject.getNames(json))
            {
                if (!languages.ContainsKey(key))
                {
                    languages.Add(key, json.getString(key));
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }

    }

    public string GetText(string textId)
    {
        if (languages.ContainsKey(textId))
        {
            return languages[textId];
        }
        return string.Empty;
    }
}
