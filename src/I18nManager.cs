/*
 * Keeps one localization config and a default language in static fields, and answers text,
 * audio-path and AudioClip lookups by integer index. A config must be passed to SetDefaultConfig
 * before any lookup, for example the asset that LoadConfig returns. Every getter goes through Get
 * and passes on its null result.
 */
using UnityEngine;
using I18N;

public static class I18nManager
{
    public static readonly string s_I18nConfigFileName = "I18n";

    /// <summary>
    /// Thai is both the starting value and the language Get rejects, so index-only lookups return
    /// null and log an error until SetDefaultLanguage picks another language.
    /// </summary>
    static private SystemLanguage s_Language = SystemLanguage.Thai;
    static I18nConfig s_Config = null;

    // Public API
    static public void SetDefaultLanguage(SystemLanguage lang)
    {
        s_Language = lang;
    }

    static public void SetDefaultConfig(I18nConfig config)
    {
        s_Config = config;
    }

    static public bool HasConfig()
    {
        return s_Config != null;
    }

    static public I18nConfig.I18nValue Get(SystemLanguage language, int index)
    {
        // Example: with a config set, Get(English, 5) returns the config entry, while Get(Thai, 5)
        // logs an error and returns null whatever the config holds.
        if (s_Config != null && language != SystemLanguage.Thai)
        {
            return s_Config.Get(language, index);
        }
        else
        {
            Debug.LogError("I18nManager : No Default language defined, please use SetDefaultLanguage");
            return null;
        }
    }

    static public string GetText(SystemLanguage language, int index)
    {
        I18nConfig.I18nValue value = Get(language, index);
        if (value != null)
        {
            return value.text;
        }
        return null;
    }

    static public string GetText(int index) { return GetText(s_Language, index); }

    static public string GetAudio(SystemLanguage language, int index)
    {
        I18nConfig.I18nValue value = Get(language, index);
        if (value != null)
        {
            return value.audio;
        }
        return null;
    }

    static public string GetAudio(int index) { return GetAudio(s_Language, index); }
    
    /// <summary>
    /// Unlike Get, HasText and HasAudio read s_Config without a null check, so they need a config
    /// to be set first.
    /// </summary>
    static public bool HasText(int index)
    {
        return s_Config.HasText(index);
    }

    static public bool HasAudio(int index)
    {
        return s_Config.HasAudio(index);
    }

    static public AudioClip GetAudioClip(SystemLanguage language, int index)
    {
        I18nConfig.I18nValue value = Get(language, index);
        if (value == null)
        {
            return null;
        }
        return value.GetAudioClip();
    }

    static public AudioClip GetAudioClip(int index) { return GetAudioClip(s_Language, index); }

    /// <summary>
    /// Resources.Load takes a path relative to a Resources folder, with no extension.
    /// </summary>
    static public I18nConfig LoadConfig()
    {
        return Resources.Load<I18nConfig>(s_I18nConfigFileName);
    }  
}
