/*
 * Looks up a text and an audio name by language and entry index; Get returns null for an index
 * outside the chosen language's values, while HasText and HasAudio look across all languages.
 */
using UnityEngine;
using System;

namespace I18N
{
	/// <summary>
	/// The texts and audio names of each language, in EI18n order. A language the config lacks
	/// reads the first one.
	/// </summary>
	public class I18nConfig : ScriptableObject
	{
		[Serializable]
		public class I18nValue
		{
			public string text;
			public string audio;

			public AudioClip GetAudioClip()
			{
				// An empty name gives null without a Resources lookup.
				return string.IsNullOrEmpty(audio) ? null : Resources.Load<AudioClip>(audio);
			}
		}

		[Serializable]
		public class I18nLanguage
		{
			public SystemLanguage language;
			public I18nValue[] values;
		}

		public I18nLanguage[] languages;

		public I18nValue Get(SystemLanguage a_language, int a_index)
		{
			I18nLanguage found = Array.Find(languages, l => l.language == a_language) ?? languages[0];
			// The bounds come from the chosen language alone, so a shorter language gives null for
			// an index another language has.
			if (a_index < 0 || a_index >= found.values.Length)
			{
				return null;
			}
			return found.values[a_index];
		}

		public bool HasText(int a_index)
		{
			return Array.Exists(languages, l => a_index >= 0 && a_index < l.values.Length && !string.IsNullOrEmpty(l.values[a_index].text));
		}

		public bool HasAudio(int a_index)
		{
			return Array.Exists(languages, l => a_index >= 0 && a_index < l.values.Length && !string.IsNullOrEmpty(l.values[a_index].audio));
		}
	}
}
