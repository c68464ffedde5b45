using UnityEngine;
using System;

/// <summary>
/// Finds the EI18n entry of a key; on first use it gives I18nManager its config and language.
/// </summary>
public static class I18nFinder
{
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
			I18nManager.SetDefaultConfig(I18nManager.LoadConfig());
			I18nManager.SetDefaultLanguage(Application.systemLanguage);
		}
	}
}
