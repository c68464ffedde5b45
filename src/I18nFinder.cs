using UnityEngine;
using System;
using I18N;

/// <summary>
/// Finds the EI18n entry of a key; on first use it gives I18nManager its config and language.
/// </summary>
public static class I18nFinder
{
	private static readonly string s_ConfigResourcePath = "I18n";

	public static bool Find(string a_key, ref EI18n a_index)
	{
		Initialize();
		EI18n found;
		if (a_key != null && Enum.TryParse(a_key, false, out found) && Enum.IsDefined(typeof(EI18n), found))
		{
			a_index = found;
			return true;
		}
		return false;
	}

	/// <summary>
	/// An unknown key gives the text of NULL.
	/// </summary>
	public static string GetLocalizedString(string a_key)
	{
		EI18n index = EI18n.NULL;
		Find(a_key, ref index);
		return I18nManager.GetText((int)index);
	}

	static void Initialize()
	{
		if (!I18nManager.HasConfig())
		{
			I18nManager.SetDefaultConfig(Resources.Load<I18nConfig>(s_ConfigResourcePath));
			I18nManager.SetDefaultLanguage(Application.systemLanguage);
		}
	}
}
